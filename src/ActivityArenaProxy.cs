/*
 * Exposes the arena activity to the activity system. DoInit registers this proxy with the activity
 * data manager, and from then on its queries forward to the Lua-backed activity manager using the
 * fixed arena type. Its display data takes the activity name from a Lua singleton.
 */
using proto_structs;
using System;

public class ActivityArenaProxy : Proxy, IActivityProxy
{
    ActivityLuaManager manager;
    ActivityType activityType = ActivityType.Arena;

    public ActivityArenaProxy()
    {

    }

    public override void DoInit()
    {
        // IsOpen, HasNotify and the time getters all read this field, so they throw if called
        // before DoInit.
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
        string actName;
        // Fetches the Lua singleton and calls GetName with the table passed as self; a missing
        // singleton leaves the name empty.
        SLua.LuaTable tb = LuaGameManager.instance().GetState().getTable("ActivityPlayerShortTermDataManager").invoke("Instance") as SLua.LuaTable;
        if (tb != null)
        {
            actName = (tb.invoke("GetName", tb, activityType) as string);
        }
        else
        {
            actName = string.Empty;
        }
        ActivityData data = new ActivityData(activityType) { icon = "icon_activity_sumrecharge", name = actName, layoutName = "ActivityArenaLayout", checkNew = true };
        return data;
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
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong end = manager.GetEndTime(activityType);
        // Clamps to zero once the end time is reached; for example end 1000 and now 400 gives 600.
        if (end <= now)
            return System.Convert.ToInt32(0);
        else
            return System.Convert.ToInt32(end - now);
    }
}
