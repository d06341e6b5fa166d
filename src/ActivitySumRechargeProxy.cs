/*
 * Holds the last cumulative-recharge activity list pushed by the server and answers every query
 * about it: open state, reward tiers, recharge progress, claim state and remaining time. DoInit
 * registers the proxy with ActivityDataManager and listens for SUM_RECHARGE_ACTIVITY_LIST.
 * OnRpSumRechargeActivityInfo replaces the stored list and posts ActivitySumRechargeUpdate. Each
 * query first calls GetNowActivity to pick the current entry from that list, so results follow the
 * latest response without any cached selection. Claims are sent by tier index through
 * RequestClaimReward.
 */
using proto_structs;
using UnityEngine;
using System.Collections.Generic;

public class ActivitySumRechargeProxy : Proxy, IActivityProxy
{
	/// <summary>
	/// Null until the first list response arrives; while it is null, every query returns its empty
	/// default (0, false, empty list or CannotClaim).
	/// </summary>
	private RpSumRechargeActivityInfoList sumRecharegeActivityInfoList;

	public ActivitySumRechargeProxy()
	{
	}

	/// <summary>
	/// Per-tier state computed by GetRewardStateByRank, which drives which button a reward row
	/// shows.
	/// </summary>
	public enum RewardState
	{
		CannotClaim = 1,
		CanClaim = 2,
		Claimed = 3,
	};

	public override void DoInit()
	{
		ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.SumRecharge, this);
		App.SocketMgr.AddListener(common.ResponseId.SUM_RECHARGE_ACTIVITY_LIST, OnRpSumRechargeActivityInfo);
	}
	public override void DoDestroy()
	{
		// Removes the same handler that DoInit added.
		App.SocketMgr.RmListener(common.ResponseId.SUM_RECHARGE_ACTIVITY_LIST, OnRpSumRechargeActivityInfo);
	}

	//IActivityProxy
	public bool IsOpen()
	{
		return IsActivityShow();
	}
	public bool HasNotify()
	{
		return HasCanClaimReward();
	}
	public ActivityData GetActivityData()
	{
		return new ActivityData(ActivityType.SumRecharge)
		{
			icon = "icon_activity_sumrecharge",
			name = DI18n.T("dialog.addup_recharge.title"),
			subViewID = GUIViewId.ActivitySumRechargeView,
			checkNew = true
		};
	}
	public ulong GetStartTime()
	{
		var activity = GetNowActivity();
		// Returns 0 when there is no current activity.
		return (ulong)(activity != null ? activity.start : 0);
	}
	public bool IsShowCountDown()
	{
		return true;
	}

	public int GetRemainingTime()
	{
		var activity = GetNowActivity();
		if (activity == null)
		{
			return 0;
		}
		
		// Measured to the end time even when GetNowActivity returned an activity that has not
		// started yet.
		return System.Convert.ToInt32((ulong)activity.tEnd - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
	}

	/// <summary>
	/// rank is the zero-based tier index into rewardsInfoList and is sent as pos with the current
	/// activity id; nothing is sent when there is no current activity, so sc and fc are then never
	/// called.
	/// </summary>
	public void RequestClaimReward(int rank, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
	{
		if(GetNowActivity() == null){
			return;
		}
		RqClaimSumRecharge rqClaimReward = RequestVO.Create<RqClaimSumRecharge>();
		rqClaimReward.pos = (uint)rank;
		rqClaimReward.id = GetNowActivity().id;
		App.SocketMgr.SendProto(common.RequestId.H_PUT_CLAIM_SUMRECHARGE, rqClaimReward.rqData.seqNum, rqClaimReward, true, sc, fc);
	}

	public void OnRpSumRechargeActivityInfo(object rp)
	{
		if (rp != null)
		{
			// A response of another type is stored as null, which makes all queries behave as
			// before any data arrived.
			this.sumRecharegeActivityInfoList = rp as RpSumRechargeActivityInfoList;
			App.EventMgr.Post(EventId.ActivitySumRechargeUpdate, null);
		}
	}

	/// <summary>
	/// Re-sorts the stored list in place by start on every call, then returns the first type 0
	/// entry whose start or end is not before the server time. Example: entries (start 100, end
	/// 150) and (start 200, end 300) at server time 160 skip the first, because 160 is past both
	/// its times, and return the second.
	/// </summary>
	private SumRechargeActivityInfo GetNowActivity()
	{
		if(sumRecharegeActivityInfoList == null){
			return null;
		}

		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		Utils.StableSort<SumRechargeActivityInfo>(sumRecharegeActivityInfoList.sumRechargeActivityInfoList,
			(SumRechargeActivityInfo a, SumRechargeActivityInfo b) => {
				// The sort is stable, so entries with equal start keep the order the server sent.
				return (int)(a.start - b.start);
			});
		foreach(SumRechargeActivityInfo acfo in sumRecharegeActivityInfoList.sumRechargeActivityInfoList){
			if(acfo.type == 0)
			{
				if(serverTime <= acfo.start || serverTime <= acfo.tEnd)
				{
					return acfo;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// True only while the server time lies within start and tEnd, both inclusive; an upcoming
	/// activity chosen by GetNowActivity gives false.
	/// </summary>
	public bool IsActivityShow()
	{
		var sumRechargeActivityInfo = GetNowActivity();
		if (sumRechargeActivityInfo == null) {
			return false;
		}
		var serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		return serverTime >= sumRechargeActivityInfo.start && serverTime <= sumRechargeActivityInfo.tEnd;
	}

	public int GetRewardListRankCount()
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return 0;
		}
		return sumRechargeActivityInfo.rewardsInfoList.Count;
	}

	public List<Reward> GetRewardsByRank(int rank)
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return new List<Reward>();
		}
		// rank is not bounds-checked; it must be below GetRewardListRankCount.
		return sumRechargeActivityInfo.rewardsInfoList[rank].rewards;
	}

	public int GetRewardListNeedRechargeByRank(int rank)
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return 0;
		}

		return (int)sumRechargeActivityInfo.rewardsInfoList[rank].amount;
	}

	public int GetCurrentRechargeGold()
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return 0;
		}
		return (int)sumRechargeActivityInfo.currentAmount;
	}

	/// <summary>
	/// A reached tier is drawn in one colour, otherwise current and needed amounts get separate
	/// colours. Example: 300 of 500 gives "[fff8ca]300[f0c067]/500".
	/// </summary>
	public string GetProgressTextByRank(int rank)
	{
		int recharge = GetCurrentRechargeGold();
		int need = GetRewardListNeedRechargeByRank(rank);
		if(recharge >= need)
		{
			return string.Format("[15d740]{0}/{1}", GetCurrentRechargeGold(), GetRewardListNeedRechargeByRank(rank));
		}
		return string.Format("[fff8ca]{0}[f0c067]/{1}", GetCurrentRechargeGold(), GetRewardListNeedRechargeByRank(rank));
	}

	/// <summary>
	/// Checks run in order: a tier not yet reached is CannotClaim whatever claimStatus says; a
	/// reached tier is CanClaim while claimStatus[rank] is 0, otherwise Claimed.
	/// </summary>
	public RewardState GetRewardStateByRank(int rank)
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return RewardState.CannotClaim;
		}
		
		int need = GetRewardListNeedRechargeByRank(rank);
		int current = GetCurrentRechargeGold();
		if(current < need)
		{
			return RewardState.CannotClaim;
		}
		
		if(sumRechargeActivityInfo.claimStatus[rank] == 0)
		{
			return RewardState.CanClaim;
		}
		
		return RewardState.Claimed;
	}

	public string GetRemainTimeText()
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return string.Empty;
		}
		
		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		long endTime = sumRechargeActivityInfo.tEnd;
		int remainTime = (int)(endTime - serverTime);
		// Clamped so an ended activity shows zero rather than a negative time.
		remainTime = Mathf.Max(remainTime, 0);
		return TimeFormatter.FormatH2M2S2Trim(remainTime, 2);
	}

	/// <summary>
	/// Title and Banner assume a current activity exists and do no null check.
	/// </summary>
	public string Title
	{
		get
		{
			return GetNowActivity().title;
		}
	}
	
	public string Banner
	{
		get
		{
			return GetNowActivity().bgImg;
		}
	}

	/// <summary>
	/// Stops at the first claimable tier; each check re-runs GetNowActivity and its sort.
	/// </summary>
	public bool HasCanClaimReward()
	{
		SumRechargeActivityInfo sumRechargeActivityInfo = GetNowActivity();
		if(sumRechargeActivityInfo == null){
			return false;
		}
		int rankCount = GetRewardListRankCount();
		for(int rank = 0; rank < rankCount; rank++)
		{
			if(GetRewardStateByRank(rank) == RewardState.CanClaim)
			{
				return true;
			}
		}

		return false;
	}
}
