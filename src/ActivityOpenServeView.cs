/*
 * Shows the open-server level ranking: a recycled list of reward tiers, each paired by index with
 * the ranked player at that position, plus the player's own rank and a countdown. Init installs
 * the list callbacks and localized labels. SetData stores the rank entries, loads the reward tiers
 * once and reloads the list. Rows leaving view are deactivated and queued for reuse by later rows.
 */
using GDSKit;
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityOpenServeView : GUIView
{
    public UILabel lblDetail;//活动详情
    public UILabel lblTextRank;//我的排名文本
    public UILabel lblRank;//我的排名
    public UILabel lblRemainTime;//剩余时间

    public UILabel lblRankBtnText;//查看排行榜文本
    public UIButton btnCheckRank;//查看排行榜按钮

    public ListView rankLevelList;//排行榜列表
    public OpenServeItem openServeTemp;//排行榜模板

    /// <summary>
    /// Hidden rows wait here and are reused before any new row is created from the template.
    /// </summary>
    private Queue<GameObject> mPool = new Queue<GameObject>();
    public float ITEM_HEIGHT = 256;
    [HideInInspector]
    public List<PlayerLvRkAc> rankList;//排行榜数据
    [HideInInspector]
    public List<new_realm_tournament> rewardList = new List<new_realm_tournament>();//排行榜奖励数据

    [HideInInspector]
    public int selfRank;//自己达到预期目标的排名
    string remainTimeStr;

    public void Init()
    {
        lblDetail.text = DI18n.T("dialog.new_tournament.player_level.desc");
        lblTextRank.text = DI18n.T("dialog.new_tournament.my_rank");
        lblRankBtnText.text = DI18n.T("button.new_tournament.go_rank");
        // NGUI color tags come before the label text and before the countdown text that
        // OnHeartBeat appends.
        remainTimeStr = "[C4B596FF]" + DI18n.T("dialog.new_tournament.last_time") + "[FABB30FF]";

        rankLevelList.getItemHandler = (int index) =>
        {
            GameObject go = null;
            if (mPool.Count > 0)
            {
                go = mPool.Dequeue() as GameObject;
            }
            else
            {
                go = GameObject.Instantiate(openServeTemp.gameObject) as GameObject;
            }
            go.SetActive(true);
            return go;
        };

        // The row count follows the reward tiers, not the rank entries, and stays zero until
        // SetData has loaded the tiers.
        rankLevelList.getItemCountHandler = () =>
        {
            if (rewardList == null)
                return 0;
            else
                return rewardList.Count;
        };

        rankLevelList.getItemHeightHandler = (int index) =>
        {
            return ITEM_HEIGHT;
        };

        rankLevelList.updateItemDataHandler = (GameObject item, int index) =>
        {
            OpenServeItem script = item.GetComponent<OpenServeItem>();
            // Tiers beyond the ranked players get null player data. Example: 10 tiers and 4 ranked
            // players give rows 4 to 9 with no player.
            if (index < rankList.Count)
            {
                script.SetData(rewardList[index], rankList[index]);
            }
            else
            {
                script.SetData(rewardList[index], null);
            }
        };

        rankLevelList.returnItemHandler = (GameObject item, int index) =>
        {
            item.SetActive(false);
            mPool.Enqueue(item);
        };
    }

    public void SetData(List<PlayerLvRkAc> list)
    {
        rankList = list;
        // rankList is stored before the reload so the row callback can index it.
        GetRewardList();
        rankLevelList.ReloadData();
        OnHeartBeat(null);
    }

    //刷新剩余时间
    public void OnHeartBeat(object param)
    {
        lblRemainTime.text = remainTimeStr + App.ProxyMgr.ActivityOpenServerLevelProxy.GetRemainTimeText();
    }

    void GetRewardList()
    {
        // Tiers load only while the list is empty, so repeated SetData calls keep the first load.
        if (rewardList.Count.Equals(0))
        {
            new_realm_tournament.Find(obj =>
            {
                // Keeps only entries with tournament_type 1; the callback returns false for every
                // entry. The kept tiers are then sorted by ascending start_rank.
                if (obj.tournament_type.Equals(1)) rewardList.Add(obj);
                return false;
            });
            //排序
            rewardList.Sort((x, y) => { return x.start_rank - y.start_rank; });
        }
    }
}
