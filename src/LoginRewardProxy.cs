/*
 * Holds the daily quest list behind the seven-day login activity and registers itself with
 * ActivityDataManager as the SevenDay proxy. Each DAILY_QUESTS response replaces the stored list,
 * sorts it by quest id and posts LoginRewardReceived. Claims are sent as H_CLAIM_DAILY_QUEST
 * requests.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;
using common;

public class LoginRewardProxy : Proxy, IActivityProxy
{
    private RpDailyQuests mDailyQuests = null;

    public LoginRewardProxy()
        : base()
    {
    }

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.SevenDay, this);
        RegisterNetworkHandlers();
    }

    public override void DoDestroy()
    {
        UnRegisterNetworkHandlers();
    }

    public bool IsOpen()
    {
        // The activity is open only after a response with at least one quest has arrived.
        return mDailyQuests != null && mDailyQuests.quests.Count > 0;
    }


    public bool HasNotify()
    {
        return CanClaimedReward();
    }

    public ActivityData GetActivityData()
    {
        ActivityData data = new ActivityData(ActivityType.SevenDay)
        {
            icon = "icon_activity_7",
            name = DI18n.T("button.sevendaylogin"),
            subViewID = GUIViewId.ActivitySevenDayView
        };
        return data;
    }

    public ulong GetStartTime()
    {
        // This activity has no start time or countdown, so these methods return fixed zero or
        // false values.
        return 0;

    }

    public bool IsShowCountDown()
    {
        return false;

    }
    public int GetRemainingTime()
    {
        return 0;
    }

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(ResponseId.DAILY_QUESTS, OnRpQuests);
    }

    public void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(ResponseId.DAILY_QUESTS, OnRpQuests);
    }

    public List<DailyQuest> GetRewardList()
    {
        if (mDailyQuests != null)
        {
            return mDailyQuests.quests;
        }

        // Before any response, a new empty list is returned so callers can iterate. After a
        // response, the stored list itself is returned.
        return new List<DailyQuest>();
    }

    public bool CanClaimedReward()
    {
        List<DailyQuest> datas = GetRewardList();
        foreach (DailyQuest d in datas)
        {
            // Any quest in STATUS_COMPLTED counts as claimable, and HasNotify relies on this.
            if (d.status == DailyQuestStatus.STATUS_COMPLTED)
            {
                return true;
            }
        }
        return false;
    }

    public DailyQuest GetRewardById(uint questId)
    {
        // List.Find returns null when no quest has this id.
        return GetRewardList().Find(delegate (DailyQuest obj)
        {
            return obj.questId == questId;
        });

    }

    public void ClaimReward(uint id, SocketMgr.SuccessCallback successCallback = null, SocketMgr.FailCallbak failCallback = null)
    {
        RqClaimDailyQuest request = RequestVO.Create<RqClaimDailyQuest>();
        request.questId = id;
        App.SocketMgr.SendProto(RequestId.H_CLAIM_DAILY_QUEST, request.rqData.seqNum, request, true,
         delegate ()
         {
             // The reward sound plays before the caller's success callback. The fail callback is
             // passed through unchanged.
             App.SoundMgr.Play("se_other_reward", -1);
             if (successCallback != null)
             {
                 successCallback();
             }
         }, failCallback);
    }


    void OnRpQuests(object vo)
    {
        mDailyQuests = vo as RpDailyQuests;
        // Sorting by ascending quest id fixes the display order whatever order the server sends.
        mDailyQuests.quests.Sort(delegate (DailyQuest x, DailyQuest y)
        {
            return x.questId.CompareTo(y.questId);
        });
        App.EventMgr.Post(EventId.LoginRewardReceived, null);
    }
}
