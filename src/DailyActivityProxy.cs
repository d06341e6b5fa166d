/*
 * Holds the daily activity quest list, the claimed reward keys and the update time received from
 * the server, and reports whether anything can be claimed. OnRpActivityQuest replaces all three
 * fields from each ACTIVITY_QUESTS response and stores the score on the DailyActivityData
 * singleton. Only after that does it sort and post DailyActivityQuestUpdate, so listeners always
 * see the new data.
 */
using System;
using System.Collections.Generic;
using common;
using proto_structs;
using GDSKit;

public class DailyActivityProxy : Proxy
{
	public List<ActivityQuest> allquests = new List<ActivityQuest>();
	public List<string> claimedreward = new List<string>();
	public long lastUpdateAt;

	public DailyActivityProxy() {
	}

	public override void DoInit() =>
		RegisterNetworkHandlers();

	public override void DoDestroy() =>
		UnRegisterNetworkHandlers();


	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(ResponseId.ACTIVITY_QUESTS, OnRpActivityQuest);
	}

	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(ResponseId.ACTIVITY_QUESTS, OnRpActivityQuest);
	}

	/// <summary>
	/// Returns true when any dailyactivity_reward row is in FINISH state according to
	/// DailyActivityData, or when any quest in the proxy's list has CanClaim status. Reward rows
	/// are checked first.
	/// </summary>
	public bool CanClaimReward() {
		var rewardList = dailyactivity_reward.Find((obj) => {
			return true;
		});

		foreach (var reward in rewardList) {
			var rewardState = DailyActivityData.GetInstance().GetRewardState(reward.dailyactivity_reward_name);

			if (rewardState == DailyActivityData.RewardState.FINISH) {
				return true;
			}
		}

		var questList = App.ProxyMgr.DailyActivityProxy.allquests;

		foreach (var quest in questList) {
			if (quest.claimState == ClaimButtonStatus.CanClaim) {
				return true;
			}
		}

		return false;
	}

	public void RequestClaimReward(string rewardKey, SocketMgr.SuccessCallback successcb)
	{
		var rq = RequestVO.Create<RqClaimActivityQuest>();
		rq.rewardId = rewardKey;
		App.SocketMgr.SendProto(RequestId.H_PUT_CLAIM_ACTIVITY_QUEST, rq.rqData.seqNum, rq, true, successcb, null);
	}

	public void RequestActivityQuestList()
	{
		var rq = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_GET_ACTIVITY_QUEST_LIST, rq.seqNum, rq, true, null, null);
	}

	private void OnRpActivityQuest(System.Object vo)
	{
		RpActivityQuests rp = vo as RpActivityQuests;
		DailyActivityData model = DailyActivityData.GetInstance();
		// The score lives on DailyActivityData, not on this proxy. The quest and claimed lists are
		// replaced whole rather than merged.
		model.CurrentScore = (int)rp.score;
		this.allquests = rp.quests;
		this.claimedreward = rp.claimed;
		this.lastUpdateAt = rp.updatedAt;
		model.SortQuestList();

		App.EventMgr.Post(EventId.DailyActivityQuestUpdate);
	}
}
