/*
 * Runs the level-gift panel. On open it fills the view from
 * ActivityLevelGiftProxy.UpgradeLevelQuest, and RecvUpgradeLevelQuest events refresh it while the
 * mediator is registered. It sends claim requests for completed quests only. After a successful
 * claim it rebuilds the rewards from the player_level config row keyed by the quest id, then shows
 * one reward toaster plus one toaster per general.
 */
using UnityEngine;
using proto_structs;
using GDSKit;
using System.Collections.Generic;


public class ActivityLeveGiftMediator : Mediator<ActivityLeveGiftView> {
    public ActivityLeveGiftMediator() { }

    public override void OnRegister() {
        base.OnRegister();
        AddListener(EventId.RecvUpgradeLevelQuest, OnRecvLevelUpgradeQuest);
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);
        View.Init();
        RpUpgradeLevelQuest questInfo = App.ProxyMgr.ActivityLevelGiftProxy.UpgradeLevelQuest;

        View.hdlCliamClicked = ClaimQuestHandler;

        // The cached quest data may be null; the view then waits for the event.
        if (questInfo != null) {
            View.SetData(questInfo.quests);
        }
    }

    public override void OnOpened() {
        base.OnOpened();
    }

    public override void OnBeforeRemove() {
        base.OnBeforeRemove();
    }

    public override void OnRemove() {
        base.OnRemove();
    }

    private void OnRecvLevelUpgradeQuest(object param) {
        RpUpgradeLevelQuest questInfo = (RpUpgradeLevelQuest)param;

        // The refresh is skipped when the payload or the view is null.
        if (questInfo != null && View != null) {
            View.SetData(questInfo.quests);
        }
    }

    private void ClaimQuestHandler(UpgradeLevelQuest quest) {
        // A null quest or any status other than completed sends no request.
        if (quest == null || quest.status != UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_COMPLTED) {
            return;
        }

        App.ProxyMgr.ActivityLevelGiftProxy.ReqSendClaimedLevelQuestAward(
            quest.questId,
            delegate() {
                // The quest id doubles as the player_level key; if no row exists, the claim still
                // succeeded but no toaster appears.
                var player_lv = player_level.GetInstance((int)quest.questId);
                if (player_lv == null) {
                    return;
                }

                var info = new MailRewardToaster.MailAttachmentToasterInfo();
                info.title = DI18n.T("toaster.claim_login_reward");
                List<string> gnrNameToaster = new List<string>();

                var rewards =new DropItemVO[player_lv.level_reward.Length];
                for (int i = 0; i < player_lv.level_reward.Length; i++) {
                    var reward_cnt = player_lv.level_reward[i];
                    rewards[i] = DropItemVO.CreatDropItemVO((ItemType)reward_cnt.type, reward_cnt.name,
                        reward_cnt.number, DropItemVO.DropStyle.CountBelowIcon, true);
                }

                // Every general reward gets its own toaster after the summary, so two generals
                // give two extra toasters.
                foreach (var it in rewards) {
                    if (it.mDropType == DropItemVO.DropType.GENERAL) {
                        gnrNameToaster.Add(it.mGeneralInfo.name);
                    }
                }
                info.dropVOs.AddRange(rewards);
                App.GUIMgr.ShowToaster(info);

                for (int i = 0; i < gnrNameToaster.Count; i++) {
                    App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(gnrNameToaster[i]));
                }
            }, ()=> {});
    }
}
