/// <summary>
/// Exposes the monthly-card payment entry to ActivityDataManager under PayMent. It is open whenever
/// AppEnv.ClosePayment is false, and shows its notify marker when PaymentProxy reports a reward to
/// collect. It has no start time, countdown or remaining time. It holds no state and adds no
/// network listeners, so DoDestroy has nothing to undo.
/// </summary>
public class ActivityPaymentProxy : Proxy, IActivityProxy
{
    public ActivityPaymentProxy()
    {
    }

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.PayMent, this);
    }

    public override void DoDestroy()
    {
    }

    public bool IsOpen()
    {
        if (AppEnv.ClosePayment)
        {
            return false;
        }
        return true;
    }

    public bool HasNotify()
    {
        return App.ProxyMgr.PaymentProxy.CanGetPayMentReward();
    }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.PayMent)
        {
            icon = "icon_activity_card",
            name = DI18n.T("monthly_card.title"),
            subViewID = GUIViewId.ActivityPaymentView
        };
    }

    public ulong GetStartTime()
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
}
