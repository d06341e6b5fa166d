/*
 * Fills one row of an alliance power ranking reward list: a rank or rank-range label, optional
 * alliance details, and a grid of reward items. Grid children are created only when there are more
 * rewards than existing children. Extra children are hidden rather than destroyed, so the row can
 * be reused with a shorter reward list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class AlliancePowerRankItem : MonoBehaviour
{
    public UILabel lblTextRank;
    public UIGrid gridItems;
    public UILabel lblName;
    public UISprite sprRankBg;
    public UILabel lblTextLevel;
    public UILabel lblLevel;
    public UILabel lblTag;
    public AllianceBanner allianceBanner;

    public GameObject objPlayerInfo;
    public DropItem rewardItemTemplate;

    public void SetData(new_realm_tournament rewardList, AllianceRkAc info = null)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        // Equal bounds give a single-rank label; for example, start 4 and end 10 use the range
        // text with min 4 and max 10.
        if (rewardList.start_rank.Equals(rewardList.end_rank))
        {
            param.Add("number", rewardList.start_rank);
            lblTextRank.text = DI18n.T("dialog.new_tournament.rank", param);
        }
        else
        {
            param.Add("min", rewardList.start_rank);
            param.Add("max", rewardList.end_rank);
            lblTextRank.text = DI18n.T("dialog.new_tournament.rank_between", param);
        }
        // Without alliance info the details block is hidden and only the rank text and rewards
        // show.
        if (info != null)
        {
            Utils.SetActive(objPlayerInfo, true);
            lblLevel.text = info.info.ToString();
            lblTextLevel.text = DI18n.T("common.power");
            lblTag.text = "[" + info.allianceTag + "]";
            lblName.text = info.name;
            allianceBanner.SetFlagStr(info.flag);
            // The sprite name is built from the rank, so rank 2 gives "icon_rank2".
            sprRankBg.spriteName = "icon_rank" + info.rank;
        }
        else
        {
            Utils.SetActive(objPlayerInfo, false);
        }

        // Creates only the shortfall: 5 rewards and 3 existing children create 2 more.
        for (int i = rewardList.rewards.Length - gridItems.transform.childCount; i > 0; i--)
        {
            GameObject go = GameObject.Instantiate(this.rewardItemTemplate.gameObject);
            Utils.AddChildAndReset(gridItems.gameObject, go);
        }

        for (int i = 0; i < gridItems.transform.childCount; i++)
        {
            DropItem item = gridItems.transform.GetChild(i).GetComponent<DropItem>();

            // Children past the end of the reward array are hidden and skipped.
            bool hasData = i < rewardList.rewards.Length;
            Utils.SetActive(item.gameObject, hasData);
            if (!hasData)
                continue;

            DropItemVO vo = DropItemVO.CreatDropItemVO((ItemType)rewardList.rewards[i].type, rewardList.rewards[i].id, rewardList.rewards[i].number);
            item.SetData(vo);
        }
        // Repositions after toggling children so the grid lays out only the active items.
        gridItems.Reposition();

    }
}
