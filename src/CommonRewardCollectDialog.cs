using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common reward dialog: the rewards as drop items in a grid and a collect button, enabled only
/// when they can be claimed; the mediator assigns the click handler.
/// </summary>
public class CommonRewardCollectDialog : GUIDialog
{
    public UILabel lblTitle;
    public UIGrid itemGrid;
    public UIButton btnCollect;
    public UILabel lblBtnCollect;

    public Action hdlCollectClicked;

    void Awake()
    {
        UIEventListener.Get(btnCollect.gameObject).onClick = go =>
        {
            if (hdlCollectClicked != null)
                hdlCollectClicked();
        };
    }

    public void SetData(List<DropItemVO> items, string claimState)
    {
        lblTitle.text = DI18n.T("common.rewards");
        Utils.DestroyAllChildren(itemGrid.gameObject);
        GameObject template = App.ResMgr.LoadSync<GameObject>("DropItem");
        if (template != null)
        {
            foreach (DropItemVO vo in items)
            {
                GameObject go = GameObject.Instantiate(template) as GameObject;
                Utils.AddChildAndReset(itemGrid.gameObject, go);
                go.GetComponentInChildren<DropItem>().SetData(vo);
            }
        }
        itemGrid.repositionNow = true;

        btnCollect.isEnabled = claimState == "CanClaim";
        lblBtnCollect.text = DI18n.T(claimState == "Claimed" ? "button.claimed" : "button.claim");
    }
}
