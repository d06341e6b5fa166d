/*
 * Exposes the mystery-shop activity to the shared activity list. DoInit fetches the
 * ActivityLuaManager singleton and registers this proxy under ActivityType.MysteryShop. The
 * manager field is only set there, so DoInit must run before any query method. Open state, notify
 * flag and times are read from that manager. The name comes from a Lua short-term data manager
 * that is shared between activities and keyed by type.
 */
using System;
using System.Data.Common;

public class ActivityMysteryShopProxy : Proxy, IActivityProxy
{
    private ActivityLuaManager manager;
    private ActivityType activityType = ActivityType.MysteryShop;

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
        // GetName receives the table as self plus the activity type, so one Lua manager can return
        // names for several activities. If the instance is missing, the name is empty.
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
            layoutName = "ActivityMysteryShopLayout",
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
        // Once the end time is reached, this returns 0, so the unsigned subtraction below cannot
        // wrap.
        if (endTime <= curTime)
        {
            return Convert.ToInt32(0);
        }
        else
        {
            // For example, an end time of 900 and a current time of 300 give 600. Convert.ToInt32
            // throws OverflowException if the difference is larger than int.MaxValue.
            return Convert.ToInt32(endTime - curTime);
        }
    }
}
