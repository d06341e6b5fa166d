/*
 * Registers itself as the GrowthFund activity on init. The activity stays listed until every
 * growth quest is claimed, unless payment is closed, and it shows a badge whenever a quest can be
 * claimed. It reports no start time and no countdown.
 */
using UnityEngine;
using proto_structs;

public class ActivityGrowthFundProxy : Proxy, IActivityProxy {
    public ActivityGrowthFundProxy(){}

    public override void DoInit() {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.GrowthFund, this);
    }

    public override void DoDestroy() {}

    public bool IsOpen() {
        if (AppEnv.ClosePayment) {
            return false;
        }

        // Once all quests are claimed, the activity drops out of the list.
        return !App.ProxyMgr.ActivityLevelGiftProxy.CheckIsClaimedAllGrowthQuest();
    }

    public bool HasNotify() {
        // The badge follows claimability alone, not whether the fund is activated.
        return App.ProxyMgr.ActivityLevelGiftProxy.CanClaimGrowthFundQuest();
    }

    public ActivityData GetActivityData() {
        return new ActivityData(ActivityType.GrowthFund) {
            icon = "icon_activity_fund",
            name = DI18n.T("dialog.growth_fund.title"),
            subViewID = GUIViewId.ActivityGrowthFundView
        };
    }

    public ulong GetStartTime() {
        return 0;
    }

    public bool IsShowCountDown() {
        return false;
    }

    public int GetRemainingTime() {
        return 0;
    }
}
