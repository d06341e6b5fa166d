/*
 * Presents the Treasure activity through IActivityProxy. DoInit caches the ActivityLuaManager
 * singleton and registers this proxy with ActivityDataManager under Treasure, and every later
 * query depends on that. The open flag, notification flag, start and end times all come from that
 * manager, the name comes from a Lua data table, and the countdown is always shown.
 */
using System;
using UnityEngine;
using SLua;



public class ActivityTreasureProxy : Proxy, IActivityProxy {

    private ActivityLuaManager manager;
    private ActivityType activityType = ActivityType.Treasure;

    public ActivityTreasureProxy() {
    }

    public override void DoInit() {
        manager = ActivityLuaManager.GetInstance();
        // Registration is keyed by activityType, so ActivityDataManager can look this instance up
        // by that type.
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
        // A new Lua lookup runs on each call, so the returned name follows the current Lua state
        // instead of a cached copy.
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
            layoutName = "ActivityTreasureLayout",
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
        // The end time is checked first because both values are unsigned: with server 1000 and end
        // 400 the result is 0, not a wrapped value.
        if (endTime <= serverTime) {
            return Convert.ToInt32(0);
        }
        return Convert.ToInt32(endTime - serverTime);
    }
}
