using UnityEngine;

/// <summary>
/// One row of the alliance activity log (AllianceInfoView): how long ago the diary entry was made.
/// </summary>
public class AllianceReportItem : MonoBehaviour
{
    public UILabel      lblTimeText;                // 时间

    public void SetData(proto_structs.AllianceDiary diary)
    {
        lblTimeText.text = TimeFormatter.FormatForMailDisplay(App.ProxyMgr.ApplicationProxy.SecondsSince(diary.CreatedAt));
    }
}
