/*
 * Exposes the online-time activity to the shared activity list. DoInit fetches the
 * ActivityLuaManager singleton and registers this proxy under ActivityType.OnlineTime. The manager
 * field is only set there, so DoInit must run before any query method. Open state, notify flag and
 * times are read from that manager. The name comes from the shared Lua short-term data manager,
 * keyed by this activity's type.
 */
using System;
using System.Data.Common;

public class ActivityOnlineTimeProxy : Proxy, IActivityProxy
{
    private ActivityLuaManager manager;
    private ActivityType activityType = ActivityType.OnlineTime;

    public override void DoInit()
    {
        manager = ActivityLuaManager.GetInstance();
        ActivityDataManager.GetInstance().RegisterActivityProxy(activityType, this);
    }

    public override void DoDestroy()
    {
    }

    public bool IsOpen()
    {
        return manager.GetOpen(activityType);
    }

    public bool HasNotify()
    {
        return manager.GetNotify(activityType);
    }

    public ActivityData GetActivityData()
    {
        string name;
        // GetName receives the table as self and the activity type as the key that selects the
        // name. If the Lua instance is missing, the name becomes empty.
        var datamanager = LuaGameManager.instance().GetState().getTable("ActivityPlayerShortTermDataManager").invoke("Instance") as SLua.LuaTable;
        if (datamanager != null)
        {
            name = datamanager.invoke("GetName", datamanager, activityType) as string;
        }
        else
        {
            name = string.Empty;
        }

        return new ActivityData(activityType)
        {
            icon = "icon_activity_sumrecharge",
            name = name,
            layoutName = "ActivityOnlineTimeLayout",
            checkNew = true
        };
    }

    public ulong GetStartTime()
    {
        return manager.GetStartTime(activityType);
    }

    public bool IsShowCountDown()
    {
        return true;
    }

    public int GetRemainingTime()
    {
        ulong curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = manager.GetEndTime(activityType);
        // An end time at or before the current server time yields 0, and this check keeps the
        // unsigned subtraction from wrapping.
        if (endTime <= curTime)
        {
            return Convert.ToInt32(0);
        }
        else
        {
            // For example, an end time of 5000 and a current time of 4200 give 800.
            // Convert.ToInt32 throws OverflowException if the gap is larger than int.MaxValue.
            return Convert.ToInt32(endTime - curTime);
        }
    }
}
