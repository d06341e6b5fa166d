/*
 * Caches the latest daily kingdom quest list from the server in questInfo and answers star, slot,
 * refresh and reward questions from it. It combines that cache with daily_quest_stars, vip and
 * function_unlock data. Refresh, accept and claim requests go through App.SocketMgr. Each
 * DAILY_KINGDOM_QUEST_LIST response replaces questInfo and posts the same DailyActivityQuestUpdate
 * event that the daily activity proxy uses. Until the first response arrives, questInfo is null
 * and each getter falls back to 0, null, false or true as its own code shows.
 */
using System;
using System.Collections.Generic;
using common;
using proto_structs;
using GDSKit;

public class DailyKingdomQuestProxy : Proxy
{
	public RpDailyKingdomQuests questInfo = null;

	/// <summary>
	/// Describes a star reward. UNFINISH means the star count is below the threshold, FINISH means
	/// it is reached but unclaimed, and COLLECTED means it is reached and listed in claimedRewards.
	/// </summary>
	public enum RewardState {
		UNFINISH = 0,
		FINISH = 1,
		COLLECTED = 2
	}

	public DailyKingdomQuestProxy() {
	}

	public override void DoInit() =>
		RegisterNetworkHandlers();

	public override void DoDestroy() =>
		UnRegisterNetworkHandlers();


	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(ResponseId.DAILY_KINGDOM_QUEST_LIST, OnRpDailyKingdomQuestList);
	}

	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(ResponseId.DAILY_KINGDOM_QUEST_LIST, OnRpDailyKingdomQuestList);
	}

	private void OnRpDailyKingdomQuestList(System.Object vo)
	{
		// A payload of another type sets questInfo to null and posts nothing.
		questInfo = vo as RpDailyKingdomQuests;
		if (questInfo != null) {
			App.EventMgr.Post(EventId.DailyActivityQuestUpdate);
		}			
	}

	public void RefreshDailyKingdomQuest(DailyKingdomQuestRefreshType type)
	{
		var rq = RequestVO.Create<RqRefreshDailyKingdomQuest>();
		rq.type = type;
		App.SocketMgr.SendProto(RequestId.H_REFRESH_DAILY_KINGDOM_QUEST, rq.rqData.seqNum, rq, true, null, null);
	}

	public void AcceptDailyKingdomQuest(string questId, uint position)
	{
		var rq = RequestVO.Create<RqDailyKingdomQuestOperation>();
		rq.questId = questId;
		rq.position = position;
		App.SocketMgr.SendProto(RequestId.H_TAKE_DAILY_KINGDOM_QUEST, rq.rqData.seqNum, rq, true, null, null);
	}

	public void ClaimDailyKingdomQuest(string questId, uint position, SocketMgr.SuccessCallback cb)
	{
		var rq = RequestVO.Create<RqDailyKingdomQuestOperation>();
		rq.questId = questId;
		rq.position = position;
		App.SocketMgr.SendProto(RequestId.H_CLAIM_DAILY_KINGDOM_QUEST, rq.rqData.seqNum, rq, true, cb, null);
	}

	public void ClaimDailyKingdomQuestStarReward(string rewardKey, SocketMgr.SuccessCallback cb)
	{
		var rq = RequestVO.Create<RqClaimDailyKingdomQuestReward>();
		rq.rewardId = rewardKey;
		App.SocketMgr.SendProto(RequestId.H_CLAIM_DAILY_KINGDOM_QUEST_REWARD, rq.rqData.seqNum, rq, true, cb, null);
	}

	public int GetKingdomQuestAcquireStar()
	{
		if (questInfo != null) { return (int)questInfo.score; }
		return 0;
	}

	public int GetKingdomQuestAcceptedCount()
	{
		if (questInfo != null) { return (int)questInfo.takenQty; }
		return 0;
	}

	/// <summary>
	/// Fixed at 10 here rather than read from game data.
	/// </summary>
	public int GetKingdomQuestMaxAcceptedCount()
	{
		const int maxAcceptedCount = 10;
		return maxAcceptedCount;
	}

	public List<daily_quest_stars> GetAllRewardInfo()
	{
		return daily_quest_stars.Find((obj) =>
		{
			return true;
		});
	}

	public int GetTotalRewardStars()
	{
		var questStarInfoList = GetAllRewardInfo();
		// Treats the last daily_quest_stars row as the total, so the table is expected in
		// ascending order. An empty table throws.
		return questStarInfoList[questStarInfoList.Count - 1].quest_stars;
	}

	public DailyKingdomQuest GetKingdomQuestInfoByJobID(string jobID)
	{
		if (questInfo == null) { return null; }
		foreach (var quest in questInfo.quests)
		{
			if (quest.jobId == jobID)
			{
				return quest;
			}
		}

		return null;
	}

	public DailyKingdomQuest GetKingdomQuestInfoByIndex(int index)
	{
		if (questInfo == null) { return null; }
		// The index only bounds the search. The quest is matched by its position field, not by its
		// place in the list.
		if (index < 0 || index > (questInfo.quests.Count - 1)) { return null; }
		foreach (var quest in questInfo.quests)
		{
			if (quest.position == (uint)index)
			{
				return quest;
			}
		}

		return null;
	}

	public int GetKingdomFreeRefreshTimes()
	{
		if (questInfo != null) { return (int)questInfo.freeQty; }
		return 0;
	}

	public int GetAdvanceRefreshNeedVIP()
	{
		var vipList = vip.Find((obj) =>
		{
			return true;
		});

		foreach (var vipInfo in vipList)
		{
			// Picks the first vip row, in table order, whose flag equals "TRUE" exactly; the
			// comparison is case-sensitive. When no row matches, 999 stands for a level that
			// cannot be reached.
			if (vipInfo.vip_dailyquest_auto_legendary.Equals("TRUE"))
			{
				return vipInfo.vip_level;
			}
		}

		// Return big value. Assuming player will not reach to this level. :p
		const int maxVIPLevel = 999;
		return maxVIPLevel;		
	}

	public bool IsRewardColloected(string rewardKey)
	{
		// With no quest data, every reward reads as collected. Combined with a star count of 0,
		// GetRewardState therefore never reports FINISH before the first response.
		if (questInfo == null) { return true; }
		return questInfo.claimedRewards.Contains(rewardKey);
	}

	public RewardState GetRewardState(string rewardKey)
	{
		RewardState state = RewardState.UNFINISH;

		var questStarInfo = daily_quest_stars.GetInstance(rewardKey);

		// Example: with 7 stars and a row needing 5, the state is FINISH, or COLLECTED if
		// rewardKey is in claimedRewards. A row needing 10 stays UNFINISH.
		if (GetKingdomQuestAcquireStar() >= questStarInfo.quest_stars)
		{
			if (IsRewardColloected(rewardKey))
			{
				state = RewardState.COLLECTED;
			}
			else
			{
				state = RewardState.FINISH;
			}
		}
		else
		{
			state = RewardState.UNFINISH;
		}

		return state;
	}

	/// <summary>
	/// 檢查是否皇城任務已經解鎖
	/// </summary>
	/// <returns></returns>
	public bool IsKingdomQuestUnlock()
	{
		var funcUnlockInfo = function_unlock.GetInstance("daily_quest");		
		// The feature is unlocked once the player's level reaches the player_level of the
		// daily_quest row.
		return App.ProxyMgr.PlayerProxy.player.level >= funcUnlockInfo.player_level;
	}

	/// <summary>
	/// True when any quest has COMPLETED status or any star reward is in FINISH state. Quests are
	/// checked first.
	/// </summary>
	public bool IsKingdomQuestHaveCanClaimed()
	{
		if (questInfo == null) { return false; }

		// 是否有任務可以領取
		foreach (var quest in questInfo.quests)
		{
			if (quest.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_COMPLETED)
			{
				return true;
			}
		}

		// 是否有星數獎勵可以領取
		var rewardList = GetAllRewardInfo();
		foreach (var reward in rewardList)
		{
			if (GetRewardState(reward.quest_stars_name) == RewardState.FINISH) { return true; }
		}

		return false;
	}

	/// <summary>
	/// Returns true only if some quest is still WAITING. Otherwise, including before any data has
	/// arrived, it also opens the popup.no_daily_quest_refresh confirmation dialog. Calling it
	/// always has that visible side effect.
	/// </summary>
	public bool KingdomQuestCanRefresh()
	{
		if (questInfo == null)
		{
			App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.no_daily_quest_refresh"), null);
			return false;
		}

		foreach (var quest in questInfo.quests)
		{
			if (quest.status == DailyKingdomQuestStatus.DAILY_KINGDOM_QUEST_STATUS_WAITING)
			{
				return true;
			}
		}

		App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.no_daily_quest_refresh"), null);
		return false;
	}
}
