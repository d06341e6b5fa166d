/*
 * Drives the reward-claim popup for three reward kinds, chosen by the "type" entry of the open
 * parameter: daily activity ("active"), kingdom quest stars ("kingdom") and border fortress camp
 * war ("campwar"). OnOpen stores the reward key and type, then fills the popup's reward list from
 * the matching table. It also sets the claim button's enabled state and label from that reward's
 * state. OnClickClaim uses the same stored type to send the claim through the matching proxy,
 * whose callback closes the popup and shows a toaster. OnRegister has to run first so that the
 * view is initialised and the button is wired to OnClickClaim.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class DailyActivityCollectMediator : Mediator<DailyActivityCollectDialog>
{
    /// <summary>
    /// Table key of the reward shown. It is set by OnOpen and read by every update method and by
    /// the claim.
    /// </summary>
    private string currentRewardKey = string.Empty;
    //记录类型 active / kingdom / campwar
    private string currentType = string.Empty;

    private GameObject dropItemTemplate;

    /// <summary>
    /// Initialises the view and binds the claim button once, before any OnOpen call.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        View.Init();

        UIEventListener.Get(View.btnClickButton.gameObject).onClick = OnClickClaim;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // param must be a Dictionary<string,string> holding both "reward" and "type". A missing
        // key makes the indexer throw KeyNotFoundException.
        Dictionary<string, string> dic = param as Dictionary<string, string>;
        this.currentRewardKey = dic["reward"];
        // currentType selects both the content filled in below and the proxy used by OnClickClaim.
        // Any other value fills nothing, and the claim button then does nothing.
        this.currentType = dic["type"];
        //更新信息
        switch (currentType)
        {
            //活跃奖励
            case "active":
                UpdateAcitve();
                break;
            //王国奖励
            case "kingdom":
                UpdateKingdom();
                break;
            case "campwar":
                UpdateCampWarRewardInfo();
                break;
        }
    }

    /// <summary>
    /// The button state is set before the reward list here, while the other two kinds fill the list
    /// first; neither order depends on the other.
    /// </summary>
    public void UpdateAcitve()
    {
        UpdateButtonInfo();
        UpdateAllRewardInfo();
    }

    /// <summary>
    /// Converts each quest-star reward entry into a Reward (type cast to ItemType, count to uint)
    /// for the view. It then maps the kingdom proxy's state: UNFINISH disables "claim", FINISH
    /// enables it, and COLLECTED disables it and shows "claimed".
    /// </summary>
    public void UpdateKingdom()
    {
        daily_quest_stars rewardInfo = daily_quest_stars.GetInstance(currentRewardKey);
        int iRewardcount = rewardInfo.quest_stars_reward.Length;

        List<Reward> list = new List<Reward>();

        for (int i = 0; i < iRewardcount; i++)
        {
            var reward = rewardInfo.quest_stars_reward[i];
            Reward acquiredItem = new Reward();
            acquiredItem.type = (ItemType)reward.type;
            acquiredItem.name = reward.name;
            acquiredItem.num = (uint)reward.number;
            list.Add(acquiredItem);
        }
        View.SetData(list);

        // This state comes from DailyKingdomQuestProxy's own RewardState enum, not from
        // DailyActivityData's.
        var state = App.ProxyMgr.DailyKingdomQuestProxy.GetRewardState(currentRewardKey);

        if (state == DailyKingdomQuestProxy.RewardState.UNFINISH)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyKingdomQuestProxy.RewardState.FINISH)
        {
            View.btnClickButton.isEnabled = true;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyKingdomQuestProxy.RewardState.COLLECTED)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claimed");
        }

    }


    //领取按钮
    public void OnClickClaim(GameObject go)
    {
        switch (currentType)
        {
            //活跃奖励
            case "active":
                App.ProxyMgr.DailyActivityProxy.RequestClaimReward(currentRewardKey, () =>
                {
                    var option = GUIMgr.GUIDialogWaitOption.IfFailIgnore;
                    View.CloseSelf(option);
                    App.GUIMgr.ShowTextToaster(DI18n.T("toaster.chest.acquired"));
                    
                });
                break;
            //王国奖励
            case "kingdom":
                App.ProxyMgr.DailyKingdomQuestProxy.ClaimDailyKingdomQuestStarReward(currentRewardKey, () =>
                 {
                     var option = GUIMgr.GUIDialogWaitOption.IfFailIgnore;
                     View.CloseSelf(option);
                     App.GUIMgr.ShowTextToaster(DI18n.T("toaster.collect_daily_quest_star_rewards"));                    
                 });
                break;
            case "campwar":
                App.ProxyMgr.BorderFortressProxy.ReqClaimAward(currentRewardKey, true, () =>
                 {
                     var option = GUIMgr.GUIDialogWaitOption.IfFailIgnore;
                     View.CloseSelf(option);
                     App.GUIMgr.ShowTextToaster(DI18n.T("toaster.fortress_reward.acquired"));
                 });       
                break;
        }
    }

    /// <summary>
    /// Same button mapping as for kingdom rewards, but the state comes from DailyActivityData,
    /// which compares the current score with the reward's required score.
    /// </summary>
    public void UpdateButtonInfo()
    {
        var state = DailyActivityData.GetInstance().GetRewardState(currentRewardKey);
        if (state == DailyActivityData.RewardState.UNFINISH)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyActivityData.RewardState.FINISH)
        {
            View.btnClickButton.isEnabled = true;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyActivityData.RewardState.COLLECTED)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claimed");
        }
    }

    /// <summary>
    /// Reads type, name and quantity from the entries of the reward's dailyactivity_reward_content.
    /// </summary>
    public void UpdateAllRewardInfo()
    {
        dailyactivity_reward rewardInfo = dailyactivity_reward.GetInstance(currentRewardKey);
        int iRewardcount = rewardInfo.dailyactivity_reward_content.Length;
        List<Reward> list = new List<Reward>();
        for (int i = 0; i < iRewardcount; i++)
        {
            var reward = rewardInfo.dailyactivity_reward_content[i];
            Reward acquiredItem = new Reward();
            acquiredItem.type = (ItemType)reward.reward_type;
            acquiredItem.name = reward.reward_name;
            acquiredItem.num = (uint)reward.item_quantity;
            list.Add(acquiredItem);            
        }
        View.SetData(list);
    }

    /// <summary>
    /// Fortress rewards name their items by id rather than by name. The fortress proxy's state is
    /// compared against DailyActivityData.RewardState values, so both use that enum.
    /// </summary>
    private void UpdateCampWarRewardInfo()
    {
        border_fortress_reward awardInfo = border_fortress_reward.GetInstance(currentRewardKey);

        List<Reward> list = new List<Reward>();
        for (int i = 0; i < awardInfo.rewards.Length; i++)
        {
            Reward reward = new Reward();
            var awardContent = awardInfo.rewards[i];
            reward.type = (ItemType)awardContent.type;
            reward.name = awardContent.id;
            reward.num = (uint)awardContent.number;
            list.Add(reward);       
        }
        View.SetData(list);

        var state = App.ProxyMgr.BorderFortressProxy.GetRewardState(currentRewardKey);
        if (state == DailyActivityData.RewardState.UNFINISH)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyActivityData.RewardState.FINISH)
        {
            View.btnClickButton.isEnabled = true;
            View.lblButtonText.text = DI18n.T("button.claim");
        }
        else if (state == DailyActivityData.RewardState.COLLECTED)
        {
            View.btnClickButton.isEnabled = false;
            View.lblButtonText.text = DI18n.T("button.claimed");
        }
    }

}
