using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the next building level unlocks, one row per tip (icon when it has one, title and
/// detail), in the pattern of the requirement list beside it.
/// </summary>
public class UnlockTipView : MonoBehaviour
{
    public UILabel lblTitle;
    public GameObject itemRoot;
    public UnlockTipItem itemTemplate;
    public float ItemHeight = 50.0f;

    public void SetData(List<UnlockTipVO> tips)
    {
        lblTitle.text = DI18n.T("common.unlock") + ":";
        Utils.DestroyAllChildren(itemRoot);
        if (tips != null)
        {
            for (int i = 0; i < tips.Count; i++)
            {
                var item = GameObject.Instantiate(itemTemplate) as UnlockTipItem;
                Utils.SetActive(item.gameObject, true);
                Utils.AddChildAndReset(itemRoot, item.gameObject, true, true);
                item.transform.localPosition = new Vector3(0, -ItemHeight * i, 0);
                item.SetData(tips[i]);
            }
        }
        itemTemplate.gameObject.SetActive(false);
    }
}
