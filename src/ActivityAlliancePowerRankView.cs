/*
 * Shows the alliance power rank activity: its description, the remaining time and a recycled list
 * with one row per reward tier. Init installs list callbacks that reuse pooled row objects.
 * SetData stores the rank list, loads the reward tiers the first time, reloads the list and
 * refreshes the timer. Row i pairs reward tier i with the i-th ranked alliance if there is one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class ActivityAlliancePowerRankView : GUIView
{
	public UILabel lblDetail;
    public UILabel lblTextRank;
	public UILabel lblRank;
	
	public UILabel lblRemainTime;
	/// <summary>
	/// Built once in Init with colour markup and reused on each heartbeat, with the time text
	/// appended after it.
	/// </summary>
	private string remainTimeStr;
	
    public UIButton btnCheckRank;
    public UILabel lblRankBtnText;
	
	public ListView rankLevelList;
    public AlliancePowerRankItem alliancePowerRankTemp;

	[HideInInspector]
	public List<AllianceRkAc> rankList;
	[HideInInspector]
	public List<new_realm_tournament> rewardList = new List<new_realm_tournament>();
	
    [HideInInspector]
    public int selfRank;
    public float ITEM_HEIGHT = 256;

    /// <summary>
    /// Holds hidden rows handed back by the list, so scrolling reuses them instead of creating new
    /// objects.
    /// </summary>
    private Queue<GameObject> mPool = new Queue<GameObject>();

    public void Init()
    {
		lblDetail.text = DI18n.T("dialog.new_tournament.alliance_power.desc");
        lblRankBtnText.text = DI18n.T("button.new_tournament.go_rank");
		remainTimeStr = "[C4B596FF]" + DI18n.T("dialog.new_tournament.last_time") + "[FABB30FF]";

        rankLevelList.getItemHandler = (index) =>
        {
            GameObject item = null;

            if (mPool.Count > 0)
            {
                item = mPool.Dequeue();
            }
            else
            {
                // A new row is cloned from the template only when the pool is empty.
                item = GameObject.Instantiate(alliancePowerRankTemp.gameObject) as GameObject;
            }

            item.SetActive(true);


            return item;
        };

        // The row count follows the reward tiers, not the rank list, so every tier shows even when
        // few alliances are ranked.
        rankLevelList.getItemCountHandler = () => {
            if (rewardList != null)
            {
                return rewardList.Count;
            }
            else
            {
                return 0;
            }
        }; 

        rankLevelList.getItemHeightHandler = (index) =>
        {
            return ITEM_HEIGHT;
        };

        rankLevelList.updateItemDataHandler = (item, index) =>
        {
            AlliancePowerRankItem rankItem = item.GetComponent<AlliancePowerRankItem>();

            // When there are fewer ranked alliances than tiers, the extra rows get null rank data.
            if (index <rankList.Count)
            {
                rankItem.SetData(rewardList[index], rankList[index]);
            }
            else
            {
                rankItem.SetData(rewardList[index], null);
            }
        };

        rankLevelList.returnItemHandler = (item, index) =>
        {
            // Returned rows are hidden and queued for the next request.
            item.SetActive(false);
            mPool.Enqueue(item);
        };
    }

	public void SetData(List<AllianceRkAc> list)
	{
		this.rankList = list;
        GetRewardList();
        rankLevelList.ReloadData();
        // Refreshes the timer at once, rather than waiting for the next heartbeat.
        OnHeartBeat(null);
	}
	
	public void OnHeartBeat(object param)
	{
		lblRemainTime.text = remainTimeStr + App.ProxyMgr.ActivityAlliancePowerRankProxy.GetRemainTimeText();
	}

    private void GetRewardList()
    {
        // Tiers load only while the list is empty, so repeated updates don't add duplicates.
        if (rewardList.Count.Equals(0))
        {
            new_realm_tournament.Find(new new_realm_tournament.new_realm_tournamentFilter(delegate(new_realm_tournament obj)
            {
                if (obj.tournament_type.Equals(3))
                {
                    rewardList.Add(obj);
                }
                // The callback returns false for every record, so Find's own result goes unused.
                // Matching records of type 3 are collected into rewardList as they are visited.
                return false;
            }));

            rewardList.Sort((new_realm_tournament x, new_realm_tournament y) =>
            {
                // Sorts ascending by start_rank, so tiers are listed from the lowest starting rank
                // upward.
                return x.start_rank - y.start_rank;
            });
        }
        
    }
}
