/*
 * Calls UpdateData on the recharge view when the view opens and whenever the recharge update event
 * fires, and calls UpdateTime on the view on each heartbeat.
 */
using proto_structs;

public class ActivitySumRechargeMediator :Mediator<ActivitySumRechargeView>
{
    public ActivitySumRechargeMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.ActivitySumRechargeUpdate, param =>
        {
            if (View != null)
            {
                View.UpdateData();
            }
        });

        AddListener(EventId.HeartBeat, param =>
        {
            View.UpdateTime();
        });
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        View.UpdateData();
    }
}
