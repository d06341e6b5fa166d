/*
 * Renders one reward tier of the realm tournament: a rank or rank-range caption, an optional
 * player panel and a grid of reward icons. Grid children are created only when there are too few,
 * and any surplus is hidden. Each reward entry is turned into a DropItemVO with its count shown
 * below the icon. The grid is then laid out again.
 */
using UnityEngine;
using proto_structs;
using GDSKit;
using System.Collections.Generic;
using System;

public class OpenServeItem : MonoBehaviour
{
    public UILabel lblTextRank;
    public UIGrid gridItems;

    // for player info
    public UISprite sprHead;
    public UILabel lblName;
    public UISprite sprRankBg;
    public UILabel lblTextLevel;
    public UILabel lblLevel;
    public GameObject objPlayerInfo;

    public DropItem rewardItemTemplate;

    /// <summary>
    /// A null info hides the player panel and shows only the rank caption and rewards.
    /// </summary>
    public void SetData(new_realm_tournament rewardList, PlayerLvRkAc info = null)
    {
        var args = new Dictionary<string, object>();
        // Equal ends pick the single-rank text, so 1 to 1 reads as one rank and 2 to 5 as a range.
        if (rewardList.start_rank.Equals(rewardList.end_rank))
        {
            args.Add("number", rewardList.start_rank);
            lblTextRank.text = DI18n.T("dialog.new_tournament.rank", args);
        }
        else
        {
            args.Add("min", rewardList.start_rank);
            args.Add("max", rewardList.end_rank);
            lblTextRank.text = DI18n.T("dialog.new_tournament.rank_between", args);
        }

        if (info != null)
        {
            Utils.SetActive(objPlayerInfo, true);
            lblLevel.text = info.level.ToString();
            lblTextLevel.text = DI18n.T("common.level");
            if (!string.IsNullOrEmpty(info.allianceTag))
            {
                lblName.text = "[" + info.allianceTag + "]" + info.name;
            }
            else
            {
                lblName.text = info.name;
            }
            sprHead.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, info.icon);
            sprRankBg.spriteName = "icon_rank" + info.rank.ToString();
        }
        else
        {
            Utils.SetActive(objPlayerInfo, false);
        }

        // This is zero or negative when enough children exist, which leaves the loop empty.
        var itemNeedToInstantiate = rewardList.rewards.Length - gridItems.transform.childCount;
        for (int i = itemNeedToInstantiate; i > 0; --i)
        {
            var newItem = GameObject.Instantiate(rewardItemTemplate.gameObject) as GameObject;
            Utils.AddChildAndReset(gridItems.gameObject, newItem, true, true);
        }

        // Children beyond the reward count are hidden and skipped. For 2 rewards and 4 children,
        // indexes 2 and 3 are hidden.
        for (int i = 0; i < gridItems.transform.childCount; i++)
        {
            var item = gridItems.transform.GetChild(i).GetComponent<DropItem>();
            var have = i < rewardList.rewards.Length;
            Utils.SetActive(item.gameObject, have);

            if (!have)
                continue;

            // The raw type is cast to ItemType. The id and number are passed through, with the
            // count shown below the icon.
            var vo = DropItemVO.CreatDropItemVO((ItemType)rewardList.rewards[i].type, rewardList.rewards[i].id, rewardList.rewards[i].number, DropItemVO.DropStyle.CountBelowIcon, true, false);
            item.SetData(vo);
        }
        // The layout is redone after visibility changes, so visible icons stay packed together.
        gridItems.Reposition();
    }
}
