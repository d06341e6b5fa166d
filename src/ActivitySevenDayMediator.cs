/*
 * Fills the seven-day login reward view from the LoginRewardProxy's quest list. It fills the view
 * on open and again on every LoginRewardReceived event. A claim click sends the quest id to the
 * proxy. On success it shows a reward toaster, and a second toaster when a reward is a general.
 */
using UnityEngine;
using proto_structs;
using System.Collections.Generic;
using GDSKit;

public class ActivitySevenDayMediator : Mediator<ActivitySevenDayView> {

    public ActivitySevenDayMediator() {
       
    }

    public override void OnRegister() {
        base.OnRegister();
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        View.Init();
        // Passing null reuses the event handler, which ignores its argument, to fill the view at
        // once.
        OnLoginRewardReceived(null);
    }

    void AddListeners()
    {
        AddListener(EventId.LoginRewardReceived, OnLoginRewardReceived);
        // Assigning the delegate replaces any handler the view held before.
        View.hdlCliamClicked = cliamReward;
    }

    void OnLoginRewardReceived(object param) {

        if (View != null) {
            View.SetData(App.ProxyMgr.LoginRewardProxy.GetRewardList());
        }
    }

   void cliamReward(uint questId)
    {
        DailyQuest quest = App.ProxyMgr.LoginRewardProxy.GetRewardById(questId);
        App.ProxyMgr.LoginRewardProxy.ClaimReward(quest.questId, delegate ()
        {
            var info = new MailRewardToaster.MailAttachmentToasterInfo();
            sevendays_login quest1 = sevendays_login.GetInstance((int)quest.questId);
            info.title = DI18n.T("toaster.claim_login_reward");

            string str = string.Empty;
            // The toasted rewards come from the static sevendays_login table for the quest id, not
            // from the server reply.
            DropItemVO[] arrDrops = new DropItemVO[quest1.sevendayslogin_reward_content.Length];
            for (int i = 0; i < quest1.sevendayslogin_reward_content.Length; i++)
            {
                sevendays_login.composed_sevendayslogin_reward_content reward = quest1.sevendayslogin_reward_content[i];
                arrDrops[i] = DropItemVO.CreatDropItemVO((ItemType)reward.reward_type, reward.reward_name, reward.item_quantity, DropItemVO.DropStyle.CountBelowIcon, true);
            }
            for (int i = 0; i < arrDrops.Length; i++)
            {
                DropItemVO item = arrDrops[i];
                // If several rewards are generals, only the last one's name is kept for the extra
                // toaster.
                if (item.mDropType == DropItemVO.DropType.GENERAL)
                {
                    str = item.mGeneralInfo.name;
                }
            }
         
            info.dropVOs.AddRange(arrDrops);
            App.GUIMgr.ShowToaster(info);

            if (!string.IsNullOrEmpty(str))
            {
                App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(str));
            }
        }, delegate ()
        {
        });
    }



}
