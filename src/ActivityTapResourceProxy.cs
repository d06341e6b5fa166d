/*
 * Presents the TapResource activity through IActivityProxy. DoInit caches the ActivityLuaManager
 * singleton that answers the open, notify and time queries, and it registers this proxy with
 * ActivityDataManager, so it must come before any query. The name is fetched from Lua on each
 * GetActivityData call, and the remaining time is measured against server time.
 */
using System;
using UnityEngine;
using SLua;



public class ActivityTapResourceProxy : Proxy, IActivityProxy {

    private ActivityLuaManager manager;
    private ActivityType activityType = ActivityType.TapResource;

    public ActivityTapResourceProxy() {
    }

    public override void DoInit() {
        manager = ActivityLuaManager.GetInstance();
        ActivityDataManager.GetInstance().RegisterActivityProxy(activityType, this);
    }

    public override void DoDestroy() {
    }

    public bool IsOpen() {
        return manager.GetOpen(activityType);
    }

    public bool HasNotify() {
        return manager.GetNotify(activityType);
    }

    public ActivityData GetActivityData() {
        // A null Instance result leads to an empty name rather than a failure; invoke's result is
        // cast with 'as', so any non-table value counts as null.
        LuaTable playerShortTermDataTable = LuaGameManager.instance().GetState().getTable("ActivityPlayerShortTermDataManager").invoke("Instance", new object[0]) as LuaTable;
        string activityName;
        if (playerShortTermDataTable != null) {
            activityName = playerShortTermDataTable.invoke("GetName", playerShortTermDataTable, activityType) as string;
        } else {
            activityName = string.Empty;
        }
        return new ActivityData(activityType) {
            icon = "icon_activity_sumrecharge",
            name = activityName,
            layoutName = "ActivityTapResourceLayout",
            checkNew = true
        };
    }

    public ulong GetStartTime() {
        return manager.GetStartTime(activityType);
    }

    public bool IsShowCountDown() {
        return true;
    }

    public int GetRemainingTime() {
        ulong serverTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = manager.GetEndTime(activityType);
        // This check comes before subtracting because both values are ulong and a past end time
        // would otherwise wrap to a huge number.
        if (endTime <= serverTime) {
            return Convert.ToInt32(0);
        }
        // A difference above int.MaxValue makes Convert.ToInt32 throw OverflowException.
        return Convert.ToInt32(endTime - serverTime);
    }
}
