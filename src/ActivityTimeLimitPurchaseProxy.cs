/*
 * Presents the TimeLimitPurchase activity through IActivityProxy, forwarding status and time
 * queries to ActivityLuaManager. Unlike the Lua-named activities, its display name comes from a
 * localization key. DoInit must run before any query, and DoDestroy clears the manager, so queries
 * after it throw.
 */
using System;
using SLua;
using UnityEngine;



public class ActivityTimeLimitPurchaseProxy : Proxy, IActivityProxy {
    private ActivityLuaManager manager;
    private ActivityType TYPE = ActivityType.TimeLimitPurchase;

    public ActivityTimeLimitPurchaseProxy() {

    }

    public override void DoInit() {
        manager = ActivityLuaManager.GetInstance();
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.TimeLimitPurchase, this);
    }

    public override void DoDestroy() {
        // Once this is cleared, IsOpen, HasNotify and the time methods fail until DoInit runs
        // again.
        manager = null;
    }

    public bool IsOpen() {
        return manager.GetOpen(TYPE);
    }

    public bool HasNotify() {
        return manager.GetNotify(TYPE);
    }

    public ActivityData GetActivityData() {
        return new ActivityData(ActivityType.TimeLimitPurchase) {
            icon = "icon_activity_sumrecharge",
            name = DI18n.T("dialog.limited_purchase.title"),
            layoutName = "ActivityTimeLimitPurchaseLayout",
            checkNew = true
        };
    }

    public ulong GetStartTime() {
        return manager.GetStartTime(TYPE);
    }

    public bool IsShowCountDown() {
        return true;
    }

    public int GetRemainingTime() {
        ulong serverTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = manager.GetEndTime(TYPE);
        // For example, end 1000 with server 400 gives 600, while any end at or before server time
        // gives 0 and avoids ulong wraparound.
        if (endTime <= serverTime) {
            return Convert.ToInt32(0);
        }
        return Convert.ToInt32(endTime - serverTime);
    }
    
}
