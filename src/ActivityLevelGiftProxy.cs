/*
 * Tracks two server-pushed quest lists for the level gift activity, upgrade-level quests and
 * growth fund quests, and answers the activity manager's visibility and badge queries from them.
 * DoInit registers the proxy with the activity manager and subscribes to both socket responses,
 * and DoDestroy unsubscribes them. Each response handler replaces the cached list, rebuilds a
 * per-quest status map, recounts claimed and claimable quests and posts an event for views. Claim
 * and activation requests go out through the socket manager, and updated statuses reach this proxy
 * only through those same pushes.
 */
using GDSKit;
using proto_structs;
using System.Collections.Generic;
using System;
using common;

    public class ActivityLevelGiftProxy : Proxy, IActivityProxy
    {
        private RpUpgradeLevelQuest upgradeQuest;//角色升级奖励数据
        private int claimedLevelQuestCount = 0;//已经领取的任务数量
        private int upgradeQuestCanClaimCount = 0;//已完成未领取数量

        private RpGrowthFundQuest growthFundQuest;//成长基金任务数据
        private int claimedGrowthQuestCount = 0;//已经领取的任务数量
        private int growthFundCanClaimCount = 0;//已完成未领取数量

        private Dictionary<int, UpgradeLevelQuestStatus> upgradeLevelQuestState = new Dictionary<int, UpgradeLevelQuestStatus>(); //每个升级任务的状态

        private Dictionary<int, GrowthFundQuestStatus> growthFundQuestState = new Dictionary<int, GrowthFundQuestStatus>(); //每个成长基金任务的状态

        /// <summary>
        /// Holds -1 until GetFundTotalAwardGold first computes it.
        /// </summary>
        private int fundTotalAwardGold = -1;

        override public void DoInit()
        {
            ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.LevelGift, this);
            RegistNetWorkHandle();
        }

        override public void DoDestroy()
        {
            UnregisterNetWorkHandle();
        }

        void RegistNetWorkHandle()
        {
            App.SocketMgr.AddListener(ResponseId.UPGRADE_LEVEL_QUEST, OnRecvLevelQuest);
            App.SocketMgr.AddListener(ResponseId.GROWTH_FUND_QUEST, OnRecvGrowthFoundQuest);
        }

        void UnregisterNetWorkHandle()
        {
            App.SocketMgr.RmListener(ResponseId.UPGRADE_LEVEL_QUEST, OnRecvLevelQuest);
            App.SocketMgr.RmListener(ResponseId.GROWTH_FUND_QUEST, OnRecvGrowthFoundQuest);
        }

        // interface methods

        public bool IsOpen()
        {
            // The activity stays open until every upgrade quest is claimed. Before the first push
            // upgradeQuest is null, which counts as all claimed, so the activity is hidden.
            return !CheckIsClaimedAllUpgradeQuest();
        }

        public bool HasNotify()
        {
            // The badge shows only when the growth fund is activated and at least one
            // upgrade-level quest is completed but unclaimed. Growth fund claimability plays no
            // part here.
            return IsFundQuestActive() && CanClaimUpgradeQuest();
        }

        public ActivityData GetActivityData()
        {
            return new ActivityData(ActivityType.LevelGift)
            {
                icon = "icon_activity_levelup",
                name = DI18n.T("dialog.player_level.title"),
                subViewID = GUIViewId.ActivityLeveGiftView
            };
        }

        public UInt64 GetStartTime()
        {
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

        public RpUpgradeLevelQuest UpgradeLevelQuest
        {
            get { return upgradeQuest; }
        }

        void OnRecvLevelQuest(object param)
        {
            // Counters and the status map are reset because each push carries the full list, so
            // counts never build up across pushes. Example: statuses claimed, completed, completed
            // give a claimed count of 1 and a claimable count of 2.
            claimedLevelQuestCount = 0;
            upgradeQuestCanClaimCount = 0;
            upgradeQuest = (RpUpgradeLevelQuest)param;
            upgradeLevelQuestState.Clear();
            for (int i = 0; i < upgradeQuest.quests.Count; i++)            
            {                
                UpgradeLevelQuestStatus questStatus = upgradeQuest.quests[i].status;
                // The map is keyed by questId, so a repeated id keeps the last status, while both
                // entries still add to the counters.
                upgradeLevelQuestState[(int)upgradeQuest.quests[i].questId] = questStatus;
                if (questStatus == UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_CLAIMED)
                {
                    claimedLevelQuestCount++;
                }
                else if (questStatus == UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_COMPLTED)
                {
                    upgradeQuestCanClaimCount++;
                }
            }
            // The event is posted after the counters are updated, so listeners that query this
            // proxy see the new state.
            App.EventMgr.Post(EventId.RecvUpgradeLevelQuest, upgradeQuest);
        }

        public RpGrowthFundQuest FundQues
        {
            get { return growthFundQuest; }
        }

        void OnRecvGrowthFoundQuest(object param)
        {
            growthFundQuest = (RpGrowthFundQuest)param;
            growthFundQuestState.Clear();
            claimedGrowthQuestCount = 0;
            growthFundCanClaimCount = 0;
            for (int i = 0; i < growthFundQuest.quests.Count; i++)
            {
                GrowthFundQuestStatus questStatus = growthFundQuest.quests[i].status;
                growthFundQuestState[(int)growthFundQuest.quests[i].questId] = questStatus;
                if (questStatus == GrowthFundQuestStatus.GROWTHFUND_STATUS_CLAIMED)
                {
                    claimedGrowthQuestCount++;
                }
                else if (questStatus == GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED)
                {
                    growthFundCanClaimCount++;
                }                
            }
            App.EventMgr.Post(EventId.RecvGrowthQuest, growthFundQuest);
        }

        public void ReqSendClaimedLevelQuestAward(uint quest_id, SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
        {
            var rq = RequestVO.Create<RqClaimUpgradeLevelQuest>();
            rq.questId = quest_id;
            // The claim result is not applied here; new statuses arrive with the next
            // UPGRADE_LEVEL_QUEST push.
            App.SocketMgr.SendProto(RequestId.H_CLAIM_UPGRADE_LEVEL_QUEST, rq.rqData.seqNum, rq, true, scb, fcb);
        }

        public void ReqActiveGrowthFund(SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
        {
            // Activation carries no payload, so the empty request supplies the sequence number
            // directly.
            var rq = RequestVO.CreateEmpty();
            App.SocketMgr.SendProto(RequestId.H_POST_ACTIVATE_GROWTH_FUND, rq.seqNum, rq, true, scb, fcb);
        }

        public void ReqClaimGrowthFundQuest(uint questId, SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
        {
            var rq = RequestVO.Create<RqClaimGrowthFundQuest>();
            rq.questId = questId;
            App.SocketMgr.SendProto(RequestId.H_POST_CLAIM_GROWTH_FUND_QUEST, rq.rqData.seqNum, rq, true, scb, fcb);
        }

        public bool CheckIsClaimedAllUpgradeQuest()
        {
            if (upgradeQuest == null)
            {
                return true;
            }

            // An empty quest list also matches here (0 == 0) and counts as all claimed.
            if (claimedLevelQuestCount == upgradeQuest.quests.Count)
            {
                return true;
            }
            return false;
        }

        public bool IsFundQuestActive()
        {
            if (growthFundQuest == null) return false;
            return growthFundQuest.isActivate;
        }

        public bool CheckIsClaimedAllGrowthQuest()
        {
            if (growthFundQuest == null)
            {
                return true;
            }

            // As with upgrade quests, a null growth fund or an empty list counts as all claimed.
            if (claimedGrowthQuestCount == growthFundQuest.quests.Count)
            {
                return true;
            }
            return false;
        }

        //能否领取升级等级任务奖励
        public bool CanClaimUpgradeQuest()
        {
            return upgradeQuestCanClaimCount > 0;
        }

        public bool CanClaimGrowthFundQuest()
        {
           // Completed fund quests cannot be claimed until the fund is activated, even when the
           // counter is above zero.
           if (!IsFundQuestActive())
           {
               return false;
           }
            return growthFundCanClaimCount > 0;
        }

        public int GetFundTotalAwardGold()
        {
            // The total is recomputed while the cached value is zero or below, so a table that
            // yields no gold is scanned again on each call. Once the total is positive it is
            // returned without a rescan.
            if (fundTotalAwardGold <= 0)
            {
                fundTotalAwardGold = 0;
                // Adds the fund_gold of each growth_fund entry that the Find callback visits to
                // the running total.
                growth_fund.Find(g => { fundTotalAwardGold += g.fund_gold; return true; });
            }
            return fundTotalAwardGold;
        }
    }
