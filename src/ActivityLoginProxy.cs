/*
 * Serves the cumulative login reward activity. It caches the server's reward list, reports the
 * activity as always open, and shows a badge while today's reward is unclaimed. It also answers
 * per-slot claimed and claimable checks for the reward items. GetRewardList and ClaimReward only
 * send requests; data arrives through OnRpRewardList, which replaces the cache and posts
 * ActivityLoginReward for views to redraw. Per-slot state combines the cached isTodayClaimed flag
 * with the player's accCounts and claimedAcc.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using common;

    public class ActivityLoginProxy : Proxy, IActivityProxy
    {
        /// <summary>
        /// Starts as an empty response object, so count and index queries have an object to read
        /// before the first push.
        /// </summary>
        public RpAccRewards rewardsData = new RpAccRewards();

        override public void DoInit()
        {
            ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.LoginReward, this);

            App.SocketMgr.AddListener(ResponseId.ACC_REWARDS, OnRpRewardList);
        }

        override public void DoDestroy()
        {
            App.SocketMgr.RmListener(ResponseId.ACC_REWARDS, OnRpRewardList);
        }

        // interface methods

        public bool IsOpen()
        {
            return true;
        }

        public bool HasNotify()
        {
            return !IsTodayClaimed();
        }

        public ActivityData GetActivityData()
        {
            return new ActivityData(ActivityType.LoginReward)
            {
                icon = "icon_activity_everyday",
                name = DI18n.T("button.loginreward"),
                subViewID = GUIViewId.ActivityLoginRewardView
            };
        }

        public UInt64 GetStartTime()
        {
            return 0L;
        }

        public bool IsShowCountDown()
        {
            return false;
        }

        public int GetRemainingTime()
        {
            return 0;
        }

        public void OnRpRewardList(object rp)
        {
            rewardsData = rp as RpAccRewards;
            App.EventMgr.Post(EventId.ActivityLoginReward, null);
        }

        public void GetRewardList(SocketMgr.SuccessCallback sc = null)
        {
            RqData rqData = RequestVO.CreateEmpty();
            App.SocketMgr.SendProto(RequestId.H_GET_ACC_REWARDS, rqData.seqNum, rqData, true, sc);
        }

        public void ClaimReward(SocketMgr.SuccessCallback sc = null)
        {
            RqData rqData = RequestVO.CreateEmpty();
            App.SocketMgr.SendProto(RequestId.H_CLAIM_ACC_REWARD, rqData.seqNum, rqData, true, sc);
        }

        public int GetRewardCount()
        {
            return rewardsData.rewardList.Count;
        }

        public AccReward GetRewardByIndex(int index)
        {
            // Out-of-range indices return null, which the reward item treats as nothing to draw.
            if (index >= 0 && index < rewardsData.rewardList.Count)
            {
                return rewardsData.rewardList[index];
            }
            return null;
        }

        public string GetSubTitle()
        {
            if (rewardsData.subject != null)
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                // The subject is a localization key, and its login_reward_month parameter is
                // filled from the response's month.
                p.Add("login_reward_month", rewardsData.month);
                return DI18n.T(rewardsData.subject, p);

            }
            else
            {
                return string.Empty;
            }
        }

        public bool IsRewardClaimed(int index)
        {
            // Today's slot is accCounts - 1 once today is claimed, and accCounts before that. That
            // slot reports claimedAcc, and every lower index counts as claimed. Example: with
            // accCounts 3 and today unclaimed, slots 0-2 give true, slot 3 gives claimedAcc and
            // slot 4 gives false.
            if (rewardsData.isTodayClaimed && index == (App.ProxyMgr.PlayerProxy.player.accCounts - 1) ||
            !rewardsData.isTodayClaimed && index == App.ProxyMgr.PlayerProxy.player.accCounts)
            {
                return App.ProxyMgr.PlayerProxy.player.claimedAcc;            
            }
            return index < App.ProxyMgr.PlayerProxy.player.accCounts;
        }

        public bool IsRewardCanCliaimedToday(int index)
        {
            // Only today's slot, found by the same rule as in IsRewardClaimed, can be claimable,
            // and only while the player has not claimed today.
            if (rewardsData.isTodayClaimed && index == (App.ProxyMgr.PlayerProxy.player.accCounts - 1) ||
            !rewardsData.isTodayClaimed && index == App.ProxyMgr.PlayerProxy.player.accCounts)
            {
                return !App.ProxyMgr.PlayerProxy.player.claimedAcc;           
            }
            return false;
        }

        public bool IsTodayClaimed()
        {
            return App.ProxyMgr.PlayerProxy.player.claimedAcc;
        }
    }
