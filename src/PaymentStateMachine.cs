/// <summary>
/// Locks payment while a purchase is in flight. RequestPay moves Idle to WaitPayResult, PayFinish
/// moves on to WaitServer, and PayCancelOrFail or ServerResult return to Idle, each asserting the
/// expected prior state. Every change through State stamps the server time in milliseconds and
/// posts PaymentLockState. Update, called repeatedly, returns to Idle once the current wait exceeds
/// its timeout.
/// </summary>
public class PaymentStateMachine
{
    private string mProductId;

    private ulong mTime;

    public PaymentStateMachine(string productId)
    {
        mProductId = productId;
    }

    public enum PaymentState
    {
        Idle, //支付锁空闲
        WaitPayResult, //等待支付结果 5秒
        WaitServer, //结果服务器验证 10秒
    }

    private PaymentState mState;
    private PaymentState State
    {
        get
        {
            return mState;
        }
        set
        {
            mState = value;
            mTime = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;

            App.EventMgr.Post(EventId.PaymentLockState, null);
        }
    }

    private static ulong WaitPayResultTimeOut = 5000;
    private static ulong WaitServerTimeOut = 10000;

    public void Reset()
    {
        // Writes the field directly, so no timestamp is taken and no PaymentLockState event is
        // posted.
        mState = PaymentState.Idle;
        mTime = 0;
    }

    public static void InitParam()
    {
        // The parameters are in seconds, so 5 becomes 5000 ms. An unparsable value leaves 0, so
        // that wait ends on the first Update after any time passes.
        ulong.TryParse(GDSKit.parameter.GetInstance("PaymentHJTimeOut").parameter_value, out WaitPayResultTimeOut);
        ulong.TryParse(GDSKit.parameter.GetInstance("PaymentServerTimeOut").parameter_value, out WaitServerTimeOut);
        WaitPayResultTimeOut *= 1000;
        WaitServerTimeOut *= 1000;
    }

    public void RequestPay()
    {
        Utils.Assert(State == PaymentState.Idle, "PaymentStateMachine requestPay when " + State.ToString());
        State = PaymentState.WaitPayResult;
    }

    public void PayFinish()
    {
        Utils.Assert(State == PaymentState.WaitPayResult, "PaymentStateMachine pay finish when " + State.ToString());
        State = PaymentState.WaitServer;
    }

    public void PayCancelOrFail()
    {
        Utils.Assert(State == PaymentState.WaitPayResult, "PaymentStateMachine pay cancel when " + State.ToString());
        State = PaymentState.Idle;
    }

    public void ServerResult()
    {
        Utils.Assert(State == PaymentState.WaitServer, "PaymentStateMachine server result when " + State.ToString());
        State = PaymentState.Idle;
    }

    public void Update()
    {
        // Example: entering WaitServer at 1,000,000 ms with a 10000 timeout returns to Idle at the
        // first Update after 1,010,000.
        float deltaTime = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS - mTime;
        switch (State)
        {
            case PaymentState.WaitPayResult:
                if (deltaTime > WaitPayResultTimeOut)
                {
                    State = PaymentState.Idle;
                }
                break;
            case PaymentState.WaitServer:
                if (deltaTime > WaitServerTimeOut)
                {
                    State = PaymentState.Idle;
                }
                break;
        }
    }

    public bool IsLocked()
    {
        return State != PaymentState.Idle;
    }

    /// <summary>
    /// Gives the same result as !IsLocked().
    /// </summary>
    public bool IsInvalid()
    {
        return State == PaymentState.Idle;
    }
}
