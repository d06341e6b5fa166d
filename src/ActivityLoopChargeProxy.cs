/*
 * Exposes the loop-charge activity to the shared activity list. DoInit fetches the
 * ActivityLuaManager singleton and registers this proxy under ActivityType.LoopCharge. The manager
 * field is only set there, so DoInit must run before any query method. Open state, notify flag and
 * times are all read from that manager. The display name comes from a Lua data manager, and the
 * other ActivityData fields are fixed.
 */
using System;
using System.Data.Common;

public class ActivityLoopChargeProxy : Proxy, IActivityProxy
{
    private ActivityLuaManager manager;
    private ActivityType TYPE = ActivityType.LoopCharge;

    public override void DoInit()
    {
        manager = ActivityLuaManager.GetInstance();
        ActivityDataManager.GetInstance ().RegisterActivityProxy(ActivityType.LoopCharge,this);
    }   

    public override void DoDestroy()
    {
    }

    public bool IsOpen()
    {
        return manager.GetOpen(TYPE);
    }

    public bool HasNotify()
    {
        return manager.GetNotify(TYPE);
    }

    public ActivityData GetActivityData()
    {
        string name;
        // The Lua singleton's GetName is called with the table as its first argument, which
        // supplies its self parameter. If the instance is missing, the name is empty.
        var datamanager = LuaGameManager.instance().GetState().getTable("activityLoopChargeDataManager").invoke("Instance") as SLua.LuaTable;
        if (datamanager != null)
        {
            name = datamanager.invoke("GetName",datamanager) as string;
        }
        else
        {
            name = string.Empty;
        }
        
        return new ActivityData(ActivityType.LoopCharge)
        {
            icon = "icon_activity_sumrecharge",
            name = name,
            layoutName = "activityLoopChargeLayout",
            checkNew = true
        };
    }

    public ulong GetStartTime()
    {
        return manager.GetStartTime(TYPE);
    }

    public bool IsShowCountDown()
    {
        return true;
    }

    public int GetRemainingTime()
    {
        ulong curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = manager.GetEndTime(TYPE);
        // Once the end time is reached, this returns 0. This also keeps the unsigned subtraction
        // from wrapping around.
        if (endTime <= curTime)
        {
            return Convert.ToInt32(0);
        }
        else
        {
            // For example, an end time of 1000 and a current time of 400 give 600. Convert.ToInt32
            // throws OverflowException if the gap is larger than int.MaxValue.
            return Convert.ToInt32(endTime - curTime);
        }
    }
}
