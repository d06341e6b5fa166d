/*
 * Registers itself as the FirstPay activity on init and answers activity queries from the payment
 * proxy's first-charge state. The activity stays listed until the reward is claimed and shows a
 * badge while the reward is paid for but unclaimed. It has no start time or countdown.
 */
using UnityEngine;
using proto_structs;

public class ActivityFirstPayProxy:Proxy, IActivityProxy {
    public ActivityFirstPayProxy() { }
    public override void DoInit() {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.FirstPay, this);
    }

    public override void DoDestroy() { }

    public bool IsOpen() {
        // A closed-payment environment hides the activity whatever the charge state is.
        if (AppEnv.ClosePayment) {
            return false;
        }

        // Both NOT_EXISTS and NOT_CLAIMED keep the activity open.
        return App.ProxyMgr.PaymentProxy.GetFirstChargeState() != FirstRechargeStatusType.CLAIMED;
    }

    public bool HasNotify() {     
        var firstChargeState = App.ProxyMgr.PaymentProxy.GetFirstChargeState();
        return firstChargeState == FirstRechargeStatusType.NOT_CLAIMED;
    }

    public ActivityData GetActivityData() {
        return new ActivityData(ActivityType.FirstPay) {
            icon = "icon_activity_payment",
            name = DI18n.T("button.first_payment"),
            subViewID = GUIViewId.ActivityFirstPayView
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
