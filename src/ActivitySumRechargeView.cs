/*
 * Shows the cumulative-recharge tier list and its countdown. UpdateData loads the row and
 * drop-item templates asynchronously and calls InitList once both have arrived. InitList wires the
 * ListView handlers, reusing hidden rows from a queue. MoveToReward reloads the list and scrolls
 * to the first claimable tier. UpdateTime refreshes the remaining-time label from the proxy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivitySumRechargeView : GUIView
{
	public UILabel lblRemainTime;
	public ListView listRewardItem;

	private GameObject rewardItemTemplate;
	private GameObject dropItemTemplate;
	/// <summary>
	/// Rows handed back by the list; they are reused before new instances are made.
	/// </summary>
	private Queue<GameObject> mItemPool = new Queue<GameObject>();

	public float ITEM_HEIGHT = 100f;

	public void InitList()
	{
		listRewardItem.getItemCountHandler = delegate()
		{
			return App.ProxyMgr.ActivitySumRechargeProxy.GetRewardListRankCount();
		};
		
		listRewardItem.getItemHandler = delegate(int index) {
			GameObject newItem = null;
			if(mItemPool.Count > 0)
			{
				newItem = mItemPool.Dequeue();
			}
			else
			{
				newItem = GameObject.Instantiate(rewardItemTemplate) as GameObject;
			}
			newItem.SetActive(true);
			
			return newItem;
		};
		
		listRewardItem.getItemHeightHandler = delegate(int index) {
			return ITEM_HEIGHT;
		};
		
		listRewardItem.returnItemHandler = delegate(GameObject item, int index) {
			item.SetActive(false);
			mItemPool.Enqueue(item);
		};
		
		// The list index is used directly as the tier rank.
		listRewardItem.updateItemDataHandler = delegate(GameObject item, int index) {
			ActivitySumRechargeRewardItem TopUpRewardItem = item.GetComponent<ActivitySumRechargeRewardItem>();
			TopUpRewardItem.UpdataData(dropItemTemplate, index);
		};
		
		listRewardItem.ReloadData();
	}

	public void UpdateData()
	{
		// Countdown of pending template loads; InitList runs only from the callback that brings it
		// to zero. Load errors are ignored.
		int needLoadCount = 2;
		if(rewardItemTemplate == null)
		{
			App.ResMgr.LoadAsync<GameObject>(this, "ActivitySumRechargeRewardItem", (GameObject obj) =>{
				rewardItemTemplate = obj;
				needLoadCount--;
				if(needLoadCount == 0)
				{
					InitList();
				}
			}, (string error) => {});
		}
		
		if(dropItemTemplate == null)
		{
			App.ResMgr.LoadAsync<GameObject>(this, "DropItem", (GameObject obj) =>{
				dropItemTemplate = obj;
				needLoadCount--;
				if(needLoadCount == 0)
				{
					InitList();
				}
			}, (string error) => {});
		}

		MoveToReward();
	}

	public void UpdateTime()
	{
		lblRemainTime.text = DI18n.T("dialog.timeleft") + App.ProxyMgr.ActivitySumRechargeProxy.GetRemainTimeText();
	}

	/// <summary>
	/// When no tier is claimable the list is reloaded but not scrolled.
	/// </summary>
	private void MoveToReward()
	{
		listRewardItem.ReloadData();
		int rankCount = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardListRankCount();
		for(int rank = 0; rank < rankCount; rank++)
		{
			ActivitySumRechargeProxy.RewardState state = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardStateByRank(rank);
			if(state == ActivitySumRechargeProxy.RewardState.CanClaim)
			{
				listRewardItem.MoveToItemPos(rank);
				break;
			}
		}
	}
}
