/*
 * Keeps a resource building's collectable amount display current. It refreshes on every
 * CollectResources event and on a repeating timer started in OnOpen. The timer is destroyed in
 * OnRemove.
 */
using UnityEngine;

public class ResBuildingMediator : CityBuildingMediator
{
    private int timerID = -1;

    public ResBuildingMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.CollectResources, (param) => OnUpdateCollectable());
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Asserts that OnOpen does not run twice without an OnRemove in between; OnRemove resets
        // timerID to -1 so the next open passes.
        Utils.Assert(timerID < 0);
        timerID = TimerManager.Instance().RepeatCallFunc((dt) => OnUpdateCollectable(), 60);   // 一分钟一次心跳
    }

    private void OnUpdateCollectable()
    {
        // If the slot has no building, the refresh logs an error and leaves the view unchanged.
        if (App.ProxyMgr.CityProxy.GetBuilding(slotId) == null)
        {
            Debug.LogError("ResBuildingMediator   " + slotId + "  not find building");
            return;
        }

        int collectable = App.ProxyMgr.CityProxy.GetResCollectable(slotId);
        int capacity = App.ProxyMgr.CityProxy.GetCollectCapacity(slotId);
        // Integer division: a capacity of 1250 gives 125, and any capacity below 10 gives 0.
        int displayDenom = capacity / 10;

        View.SetResData(collectable, capacity, displayDenom);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        TimerManager.Instance().DestroyTimer(timerID);
        timerID = -1;
    }
}
