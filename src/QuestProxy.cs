/*
 * QuestProxy keeps the player's quest list in step with server QUESTS responses and answers quest
 * queries for the UI. Each response replaces the cached state: open quests are built as Quest
 * objects, completed quests are kept as ids, and ids without a config record are dropped. Open
 * quests are sorted by quest_order, then QuestsReceived is posted. Queries build completed Quest
 * objects on demand through GetQuest, and ClaimReward sends the claim request to the server.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using common;
using UnityEngine;

public class QuestProxy : Proxy
{
	/// <summary>
	/// Open quests, kept in ascending quest_order after each response.
	/// </summary>
	List<Quest> mOpenQuests = new List<Quest>();
	RpQuests mQuests;
	/// <summary>
	/// Completed quest ids that have a config record; created lazily by the count methods if no
	/// response has arrived yet.
	/// </summary>
	List<uint> mCompletedQuests;
	public bool bGuideToCityInfoMenu = false;

	public QuestProxy()
	{
	}

	public override void DoInit()
	{
		RegisterNetworkHandlers ();
	}

	public override void DoDestroy ()
	{
		UnRegisterNetworkHandlers ();
		mQuests = null;
	}

	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(ResponseId.QUESTS, OnRpQuests);
	}

	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(ResponseId.QUESTS, OnRpQuests);
	}

	public Quest GetQuestInMenu()
	{
		// Prefers the first completed quest, so a claimable reward is shown before the
		// lowest-order open quest.
		Quest q=null;
		if(mCompletedQuests!=null && mCompletedQuests.Count>0)
		{
			q=GetQuest(mCompletedQuests[0]);
		}
		else if(mOpenQuests!=null && mOpenQuests.Count>0)
		{
			q=mOpenQuests[0];
		}
		return q;
	}

	public List<Quest> GetAllQuests()
	{
		List<Quest> allQuests = new List<Quest>();
		// Reads mQuests directly, so it needs a QUESTS response to have arrived first; ids without
		// config are skipped as in OnRpQuests.
		foreach(uint id in mQuests.completedQuests)
		{
			if(!GDSKit.quest.HasInstance((int)id))continue;
			allQuests.Add(GetQuest(id));
		}
		allQuests.AddRange(mOpenQuests);
		return allQuests;
	}

	public int GetCompletedQuestsCount()
	{
		if (mCompletedQuests==null)
		{
			mCompletedQuests=new List<uint>();
		}
		return mCompletedQuests.Count;
	}

	public int GetCompletedQuestsCountByType(Quest.QuestType type)
	{
		int count = 0;
		if (mCompletedQuests==null)
		{
			mCompletedQuests=new List<uint>();
		}
		foreach(uint id in mCompletedQuests)
		{
			if(GetQuest(id).type==type)
			{
				count++;
			}
		}
		return count;
	}

	public List<Quest> GetAllQuestsByType(Quest.QuestType type)
	{
		List<Quest> allQuests = GetAllQuests();

		List<Quest> ret = allQuests.FindAll((Quest q) =>
		{
			// In publication builds, quests of kind "luckydraw" are left out.
			if(AppEnv.IsPublication)
			{
				return (q.questGDS.quest_type != "luckydraw") && q.type==type;
			}
			return q.type==type;
		});
		
		// Completed quests come first, then ascending quest_order within each group.
		ret.Sort (delegate(Quest x, Quest y) {
			if (x.isCompleted&&!y.isCompleted) {
				return -1;
			} else if (!x.isCompleted&&y.isCompleted) {
				return 1;
			} else {
				return x.questGDS.quest_order-y.questGDS.quest_order;
			}
		});

		return ret;
	}

	public bool PeekQuestByTypeString(string typeString)
	{
		List<Quest> allQuests = GetAllQuests();
		
		return null != allQuests.Find((Quest obj) =>
		{
			// Compares the enum name case-sensitively, such as "Research".
			return obj.type.ToString() == typeString ;
		});
	}

 	public static int GetResRewardByQuestGDS(GDSKit.quest q, proto_structs.ItemType type)
	{
		int num = 0;
		// Sums drop_quantity over every drop entry whose drop_type equals the numeric item type;
		// returns 0 when none match.
		foreach(GDSKit.quest.composed_drop_content c in q.drop_content)
		{
			if( (int)type == c.drop_type )
			{
				num += c.drop_quantity;
			}
		}

		return num;
	}
	
	public Quest GetQuest( uint id, bool isCompleted=true, uint curProgress=0) 
	{ 
		Quest q = new Quest();
		q.questId = id;
		q.questGDS = App.GDSMgr.Getquest((int)id);
		q.isCompleted = isCompleted;
		q.curProgress = curProgress;
		
		// quest_sort is parsed case-insensitively, so "research" maps to Research; a value naming
		// no member makes Enum.Parse throw.
		q.type = (Quest.QuestType)System.Enum.Parse(typeof(Quest.QuestType), q.questGDS.quest_sort,true);
		
		return q;
	}
	
	public void ClaimReward(uint questId, SocketMgr.SuccessCallback successCallback=null, SocketMgr.FailCallbak failCallback = null)
	{
		RqClaimQuest rq = RequestVO.Create<RqClaimQuest>();
		rq.id = questId;
		App.SocketMgr.SendProto(RequestId.H_PUT_CLAIM_QUEST, rq.rqData.seqNum, rq, true, delegate() {
			
			// The reward sound plays before the caller's success callback runs.
			App.SoundMgr.Play("se_other_reward");

			if (successCallback != null)
				successCallback();
			
		}, failCallback);
	}

	void OnRpQuests(object vo)
	{
		mQuests = vo as RpQuests;
		// Each response fully replaces the previous state instead of merging into it.
		mOpenQuests.Clear();
		
        if (mCompletedQuests!=null)
        {
            mCompletedQuests.Clear();
        }
        else
        {
            mCompletedQuests = new List<uint>();
        }

        foreach (RpOnGoingQuest each_quest in mQuests.onGoingQuests)
		{
			if(!GDSKit.quest.HasInstance((int)each_quest.questId))continue;
			Quest q = GetQuest(each_quest.questId, false, each_quest.completedCount);
			mOpenQuests.Add(q);
			
		}

        if (mQuests != null && mQuests.completedQuests != null && mQuests.completedQuests.Count > 0)
        {
            mCompletedQuests = mQuests.completedQuests.FindAll(delegate(uint obj)
            {
                return GDSKit.quest.HasInstance((int)obj);
            });
        }
        else
        {
            mCompletedQuests = new List<uint>();
        }

        mOpenQuests.Sort(delegate(Quest a, Quest b) 
		{
			// Sorted so mOpenQuests[0] is the lowest-order open quest used by GetQuestInMenu.
			return a.questGDS.quest_order.CompareTo(b.questGDS.quest_order);
		});

		App.EventMgr.Post (EventId.QuestsReceived);
	}
}
