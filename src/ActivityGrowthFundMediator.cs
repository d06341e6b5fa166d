/*
 * Drives the growth-fund panel. On open it fills the view from the quest data cached in
 * ActivityLevelGiftProxy and wires the view's activate and claim callbacks; while the mediator is
 * registered, RecvGrowthQuest events refresh the view. A claim sends a request only for completed
 * quests. Activation first compares the VIP level with a configured minimum and, if the player
 * falls short, offers a route to the VIP detail dialog instead.
 */
using UnityEngine;
using System;
using proto_structs;
using GDSKit;

public class ActivityGrowthFundMediator : Mediator<ActivityGrowthFundView> {
    public ActivityGrowthFundMediator() { }
    public override void OnOpen(object param) {
        base.OnOpen(param);
        RpGrowthFundQuest questInfo = App.ProxyMgr.ActivityLevelGiftProxy.FundQues;
        View.handleActiveFund = ActiveFundQuest;
        View.handleClaimQuest = ClaimeQuestHandler;
        // The cached data can be null; the view then stays empty until a RecvGrowthQuest event
        // supplies quests.
        if (questInfo != null) {
            View.SetData(questInfo.quests, questInfo.isActivate);
        }
    }

    public override void OnRegister() {
        base.OnRegister();
        AddListener(EventId.RecvGrowthQuest, OnFundQuestRecv);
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

    private void OnFundQuestRecv(object param) {
        RpGrowthFundQuest questInfo = (RpGrowthFundQuest)param;

        // The refresh is skipped when the payload or the view is null.
        if (questInfo != null && View != null) {
            View.SetData(questInfo.quests, questInfo.isActivate);
        }
    }

    private void ClaimeQuestHandler(GrowthFundQuest quest) {
        if (quest == null) {
            return;
        }

        // Quests in any status other than completed are ignored without a message.
        if (quest.status != GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED) {
            return;
        }

        // Success shows a text toaster; the failure callback is empty, so a failed claim gives no
        // feedback here.
        App.ProxyMgr.ActivityLevelGiftProxy.ReqClaimGrowthFundQuest(quest.questId, (SocketMgr.SuccessCallback)delegate() {
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.growth_fund.claim_reward"));
        }, ()=> {});
    }

    private void ActiveFundQuest() {
        //for vip level limitation
        int vipLevel=App.ProxyMgr.VIPProxy.VIPLevel();
        // The default minimum is 2 when the growth_fund_need_vip parameter is absent; with the
        // parameter set to "3", a VIP 2 player gets the confirmation dialog.
        int growthFundNeedVip=2;
        if (parameter.HasInstance("growth_fund_need_vip")) {
            growthFundNeedVip = Convert.ToInt32(parameter.GetInstance("growth_fund_need_vip").parameter_value);
        }

        if (vipLevel < growthFundNeedVip) {
            App.GUIMgr.OpenDialog(
                GUIDialogId.Confirmation,
                new Tupple<string, string, Action>(
                    DI18n.T("popup.growth_fund.vip_level_limit"),
                    DI18n.T("button.go_to"),
                    () => {
                        // Closes the confirmation first, then closes the activity dialog and opens
                        // VIP detail only in afterClosed, so VIP detail opens after the activity
                        // dialog has finished closing.
                        App.GUIMgr.CloseDialog(GUIDialogId.Confirmation);
                        var cloeRequest = new GUIMgr.GUIDialogCloseRequest();
                        cloeRequest.dialogId = GUIDialogId.ActivityDialog;
                        cloeRequest.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
                        cloeRequest.afterClosed = delegate() {
                            App.GUIMgr.OpenDialog(GUIDialogId.VIPDetail, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                        };
                        App.GUIMgr.CloseDialog(cloeRequest);
                    })
            );
            return;
        }

        // Reached only when the VIP level meets the minimum; success shows a text toaster.
        App.ProxyMgr.ActivityLevelGiftProxy.ReqActiveGrowthFund((SocketMgr.SuccessCallback)delegate() {
           App.GUIMgr.ShowTextToaster(DI18n.T("toaster.growth_fund.active"));
        }, ()=> {});
    }
}
