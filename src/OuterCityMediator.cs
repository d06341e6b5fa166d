/*
 * Drives the outer-city view for one secondary city. It maps each slot id to its building or
 * satellite-building job, gets the buildings for the city index and hands both to the view's
 * building manager. Building-list and job events trigger a refresh. A refresh that arrives while
 * buildings are still loading is only flagged, then replayed when CityBuildingLoaded fires.
 * Camera, slot, gesture and resource-collection events are forwarded to the view's interactive and
 * building-manager parts.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;
public class OuterCityMediator : Mediator<OuterCityView>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.BuildingListReceived, OnLoadBuildingList);
        AddListener(EventId.OneJobAdded, UpdateJob);
        AddListener(EventId.OneJobUpdated, UpdateJob);
        AddListener(EventId.OneJobRemoving, UpdateJob);
        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.CityBuildingLoaded, OnLoadBuildingFinish);
        // Each forwarded event carries a boxed parameter that is cast to the exact type shown; a
        // different type throws.
        AddListener(EventId.CityViewInteractiveFocusToSlot,
            (param) => View.GetInteractive().FocusToSlot((uint) param));
        AddListener(EventId.CityViewInteractiveClickTheSlot,
            (param) => View.GetInteractive().ClickTheSlot((int) param));
        AddListener(EventId.CityViewInteractiveGestureEnabled,
            (param) => View.GetInteractive().GestureEnabled = (bool) param);
        AddListener(EventId.CityViewInteractiveTweenCameraTo, (param) =>
        {
            var trans = (Tupple<Vector3, float>) param;
            View.GetInteractive().TweenCameraTo(trans.Item1, trans.Item2);
        });
        AddListener(EventId.CollectResources, (param) => //收获资源动画
        {
            View.buildingManager.PlayCollectAnimation((CityProxy.ResType) (int) param);
        });
        AddListener(EventId.SyncCollectAnimationPos, (param) => //收获动画 校正3dui位置
        {
            View.buildingManager.SyncCollectAnimationPos();
        });
        // Both are set up at registration, before OnOpen provides the city index.
        View.InitBuildingManager();
        View.InitInteractive();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // The open parameter is the city index and must be a boxed int.
        View.outerCityIndex = (int) param;
        InitBuildingList();
    }

    public override void OnRemove()
    {
        View.buildingManager.RemoveChildrenMediators();
        base.OnRemove();
    }

    private void InitBuildingList()
    {
        var jobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Building);
        var sateliteJobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.SatelliteCityBuilding);
        // Both job types share one map keyed by slot id; Dictionary.Add throws if two jobs report
        // the same slot.
        var uiDic = new Dictionary<uint, JobVO>();
        foreach (var job in jobs)
        {
            uiDic.Add(job.GetSlotId(), job);
        }
        foreach (var sateliteJob in sateliteJobs)
        {
            uiDic.Add(sateliteJob.GetSlotId(), sateliteJob);
        }
        var bldsDic = App.ProxyMgr.OuterCityProxy.GetBuildingsByOuterCityIndex(View.outerCityIndex);
        // The first load uses LoadAllBuildings; later refreshes go through LoadBuildingList in
        // RefreshBuilding.
        View.buildingManager.LoadAllBuildings(bldsDic, uiDic);
        View.UpdatePatrolPath();
    }


    private void RefreshBuilding(bool init)
    {
        // While a load is running, the refresh is only flagged for OnLoadBuildingFinish; an init
        // request at this point fails the assertion.
        if(View.buildingManager.LoadingBuilding)
        {
            mHasRefreshBuilding = true;
            Utils.Assert(!init, "Building init when loadingbuilding");
            return;
        }

        var jobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Building);
        var sateliteJobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.SatelliteCityBuilding);
        var uiDic = new Dictionary<uint, JobVO>();
        foreach (var job in jobs)
        {
            uiDic.Add(job.GetSlotId(), job);
        }

        foreach (var sateliteJob in sateliteJobs)
        {
            uiDic.Add(sateliteJob.GetSlotId(), sateliteJob);
        }
            

        var bldsDic = App.ProxyMgr.OuterCityProxy.GetBuildingsByOuterCityIndex(View.outerCityIndex);
        View.buildingManager.LoadBuildingList(bldsDic, uiDic, init);
        View.UpdatePatrolPath();
    }

    /// <summary>
    /// Set when a refresh was skipped during loading, cleared when it is replayed.
    /// </summary>
    private bool mHasRefreshBuilding = false;
    private void OnLoadBuildingList(object par)
    {
        // A non-null event parameter marks the refresh as an initial load.
        RefreshBuilding(par != null);
    }

    void OnLoadBuildingFinish(object par)
    {
        if (mHasRefreshBuilding)
        {
            mHasRefreshBuilding = false;
            // The deferred refresh is replayed as a non-init update once the current load has
            // finished.
            RefreshBuilding(false);
        }
    }

    private void UpdateJob(object par)
    {
        RefreshBuilding(false);
    }

    private void OnHeartBeat(object param)
    {
        // Each heartbeat rechecks which buildings can be upgraded.
        View.buildingManager.UpdateUpgradableFlag();
    }
}
