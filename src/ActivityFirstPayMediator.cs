/*
 * Fills the first-recharge panel with rewards read from the "firstrecharge" config and handles its
 * single button according to the player's first-charge state. If the player has not paid, the
 * button closes the activity dialogs and opens payment. If the player has paid but not claimed, it
 * closes them and sends a claim request; on success it plays a sound and shows reward toasters.
 * OnOpen must run before any click, because the claim uses the config record and the reward list
 * that OnOpen stores.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class ActivityFirstPayMediator : Mediator<ActivityFirstPayView> {
    /// <summary>
    /// One reward view per config reward entry, in config order; the claim toaster reuses it, so
    /// the toast lists exactly what the panel showed.
    /// </summary>
    private DropItemVO[] mDropItemList;

    /// <summary>
    /// Config record loaded in OnOpen; its first_recharge_id is sent with the claim request.
    /// </summary>
    private first_recharge mFirstRechargeDat;
    public ActivityFirstPayMediator() { }

    public override void OnRegister() {
        base.OnRegister();
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);
        // Init sets which button is visible from the current charge state before the list is
        // filled.
        View.Init();
        
        var ilist = new List<object>();
        //Init Data
        mFirstRechargeDat = first_recharge.GetInstance("firstrecharge");
        //Get display data
        mDropItemList = new DropItemVO[mFirstRechargeDat.first_recharge_reward_content.Length];
        for (int i = 0; i < mFirstRechargeDat.first_recharge_reward_content.Length; ++i) {
            first_recharge.composed_first_recharge_reward_content cnt = mFirstRechargeDat.first_recharge_reward_content[i];

            // The numeric reward_type from config is cast straight to ItemType, and the quantity
            // is drawn below the icon.
            mDropItemList[i] = DropItemVO.CreatDropItemVO((ItemType)cnt.reward_type, cnt.reward_name,
                    cnt.item_quantity, DropItemVO.DropStyle.CountBelowIcon, true);
        }
        for (int i = 0; i < mDropItemList.Length; ++i) {
            ilist.Add(i);
        }

        //Set Data 
        View.SetListData(mDropItemList);
        // The view calls this handler only once it has been set here.
        View.SetBtnClickFunc(OnBtnClick);
    }

    public void OnBtnClick() {
        var firstChargeState = App.ProxyMgr.PaymentProxy.GetFirstChargeState();
        // In the CLAIMED state or any other state a click does nothing; the view hides both
        // buttons in that case.
        if (firstChargeState == FirstRechargeStatusType.NOT_EXISTS) {
            App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            App.GUIMgr.CloseDialog(GUIDialogId.FirstPayDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        } else if (firstChargeState == FirstRechargeStatusType.NOT_CLAIMED) {
            App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            App.GUIMgr.CloseDialog(GUIDialogId.FirstPayDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            // OnClaimGiftSucc is passed as the callback of the claim request.
            App.ProxyMgr.PaymentProxy.ClaimFirstRechargeGift(mFirstRechargeDat.first_recharge_id, OnClaimGiftSucc);
        }
    }

    void OnClaimGiftSucc() {
        App.SoundMgr.Play("se_other_reward");
        cliamReward();
    }

    /// <summary>
    /// Shows one attachment toaster listing every reward, then at most one general toaster. If
    /// several rewards are generals, only the last name is kept: for rewards [gold, general A,
    /// general B], gName ends as B.
    /// </summary>
    private void cliamReward() {
        var info = new MailRewardToaster.MailAttachmentToasterInfo();
        info.title = DI18n.T("toaster.claim_login_reward");
        string gName=string.Empty;

        var rewards = mDropItemList;
        foreach (var it in rewards) {
            if (it.mDropType == DropItemVO.DropType.GENERAL) {
                gName = it.mGeneralInfo.name;
            }
        }


        info.dropVOs.AddRange(rewards);
        App.GUIMgr.ShowToaster(info);

        // gName stays empty when no reward is a general, so the second toaster is skipped.
        if (!string.IsNullOrEmpty(gName)) {
            App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(gName));
        }
    }
}
