/*
 * Shows the details of an incoming march: a localised title, a time label and a team panel.
 * SetData stores the march and alarm-level info, fills the time label, and passes the same data to
 * a SpyMarchTeam. That SpyMarchTeam is created once from a template under teamAnchor and then
 * reused. RefreshTime redraws only the time from the stored fields, so it is meant to run after
 * SetData.
 */
using UnityEngine;
using proto_structs;

public class AttackersDetailDialog : GUIDialog
{
    public GameObject teamAnchor;
    public SpyMarchTeam spyMarchTeamTemplate;
    SpyMarchTeam spyMarchTeam;

    public UILabel lblTime;
    public UILabel lblTitle;

    MarchInfo _marchInfo;
    MarchProxy.AttackersAlarmLevelInfo _levelInfo;

    /// <summary>
    /// Unity calls Start once before the first frame update, so the title is set even if SetData
    /// has not run yet.
    /// </summary>
    void Start()
    {
        InitString();
    }

    public void InitString()
    {
        lblTitle.text = DI18n.T("warning.detail.title");
    }

    public void RefreshTime()
    {
        // Statuses other than battle, waiting and marching fall through the switch and keep
        // whatever text the label already had.
        if (_levelInfo.showTime)
        {
            switch (_marchInfo.marchStatus)
            {
                case MarchStatus.MARCH_STATUS_BATTLE:
                    lblTime.text = DI18n.T("dialog.march.battling");
                    break;
                case MarchStatus.MARCH_STATUS_WAITING:
                    lblTime.text = DI18n.T("dialog.march.waiting");
                    break;
                case MarchStatus.MARCH_STATUS_MARCHING:
                    // Remaining seconds are the end time minus the current server time, truncated
                    // to int. With endAt 1000 and server time 925, FormatH2M2S2Trim formats 75
                    // seconds; zero or less shows a dash.
                    var remaining = (int)(_marchInfo.jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
                    if (remaining > 0)
                    {
                        lblTime.text = TimeFormatter.FormatH2M2S2Trim(remaining);
                    }
                    else
                    {
                        lblTime.text = "-";
                    }
                    break;                
            }
        }
    }

    /// <summary>
    /// The time part repeats RefreshTime's logic on the passed arguments. When the alarm level
    /// hides the time, the label gets question-mark placeholders beside the localised day, hour and
    /// minute words instead of numbers.
    /// </summary>
    public void SetData(MarchDetailInfo detailInfo, MarchInfo marchInfo, MarchProxy.AttackersAlarmLevelInfo levelInfo)
    {
        _marchInfo = marchInfo;
        _levelInfo = levelInfo;
        if (levelInfo.showTime)
        {
            switch (marchInfo.marchStatus)
            {
                case MarchStatus.MARCH_STATUS_BATTLE:
                    lblTime.text = DI18n.T("dialog.march.battling");
                    break;
                case MarchStatus.MARCH_STATUS_WAITING:
                    lblTime.text = DI18n.T("dialog.march.waiting");
                    break;
                case MarchStatus.MARCH_STATUS_MARCHING:
                    var remaining = (int)(marchInfo.jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
                    if (remaining > 0)
                    {
                        lblTime.text = TimeFormatter.FormatH2M2S2Trim(remaining);
                    }
                    else
                    {
                        lblTime.text = "-";
                    }
                    break;

            }
        }
        else
        {
            lblTime.text = string.Format("?{0} ?{1} ?{2}"
                , DI18n.T("common.day")
                , DI18n.T("common.hour")
                , DI18n.T("common.minute")
                );
        }

        // The team panel is instantiated and its click handler wired only on the first call; later
        // calls reuse it and push the new data.
        if (spyMarchTeam == null)
        {
            var spyMarchTeamGo = Utils.AddPrefab(spyMarchTeamTemplate.gameObject, teamAnchor, Vector3.zero);
            spyMarchTeam = spyMarchTeamGo.GetComponent<SpyMarchTeam>();
            spyMarchTeam.hdlOnPlayerIconClicked = OnPlayerIconClicked;
        }
        spyMarchTeam.SetData(marchInfo, detailInfo, levelInfo);
    }

    /// <summary>
    /// Opens the player operation dialog with the clicked player's id as its argument.
    /// </summary>
    void OnPlayerIconClicked(string playerId)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId);
    }
}
