/*
 * Keeps the city view in step with the player's buildings and building jobs. OnRegister subscribes
 * handlers to events, creates the view's building, interaction and zombie managers, and only then
 * loads the first building list. Both loaders merge inner-city buildings from CityProxy with the
 * static buildings and pass them to the view with building jobs keyed by slot. A refresh that
 * arrives while the view is still loading is recorded in mHasRefreshBuilding and replayed once
 * when CityBuildingLoaded fires.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;


public class CityMediator : Mediator<CityView>
{
    /// <summary>
    /// Set when a refresh is requested during a load; cleared by OnLoadBuildingFinish, so several
    /// requests made during one load collapse into a single deferred reload.
    /// </summary>
    private bool mHasRefreshBuilding = false;
	
	public CityMediator() 
	{

	}


    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.BuildingListReceived, OnLoadBuildingList);
        AddListener(EventId.PlayerUpdate, OnLoadBuildingList);
        AddListener(EventId.OneJobAdded, UpdateJob);
        AddListener(EventId.OneJobUpdated, UpdateJob);
        AddListener(EventId.OneJobRemoving, UpdateJob);
        AddListener(EventId.SelfCityBattleStarted, OnCityBattleStarted);
        AddListener(EventId.SelfCityBattleEnded, OnCityBattleEnded);
		AddListener(EventId.DefenceWallCollapsed, OnDefenceWallCollapsed);
        AddListener(EventId.DefenceWallRecovered, OnDefenceWallRecovered);
        AddListener(EventId.CityBuildingLoaded, OnLoadBuildingFinish);
        AddListener(EventId.CityResourceUpdate, (param) =>
        {
            View.buildingManager.UpdateUpgradableFlag();
        });
        AddListener(EventId.CityViewInteractiveFocusToSlot, (param) =>
        {
            // Unboxing needs the exact type, so this payload must be a boxed uint and the
            // ClickTheSlot payload below a boxed int.
            View.GetInteractive().FocusToSlot((uint)param);
        });
        AddListener(EventId.CityViewInteractiveClickTheSlot, (param) =>
        {
            View.GetInteractive().ClickTheSlot((int)param);
        });
        AddListener(EventId.CityViewInteractiveGestureEnabled, (param) =>
        {
            View.GetInteractive().GestureEnabled = (bool)param;
        });
        AddListener(EventId.CityViewInteractiveTweenCameraTo, (param) =>
        {
            // The payload must be a Tupple<Vector3, float>; its two items become the two arguments
            // of TweenCameraTo.
            var xs = (Tupple<Vector3, float>)param;
            View.GetInteractive().TweenCameraTo(xs.Item1, xs.Item2);
        });
        AddListener(EventId.CollectResources, (param) =>
        {
            View.buildingManager.PlayCollectAnimation((CityProxy.ResType)(int)param);
        });
        AddListener(EventId.SyncCollectAnimationPos, (param) =>
        {
            View.buildingManager.SyncCollectAnimationPos();
        });
        // The managers are created before InitBuildingList, which immediately uses
        // View.buildingManager.
        View.InitBuildingManager();
        View.InitInteractive();
        View.InitZombieManager();
        InitBuildingList();
    }

    public override void OnRemove()
    {
        // Child mediators owned by the building manager are removed before the base removal runs.
        View.buildingManager.RemoveChildrenMediators();
        base.OnRemove();
    }

    private void InitBuildingList()
    {
        var lst = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Building);
        var jobDic = new Dictionary<uint, JobVO>();
        foreach (var item in lst)
        {
            // Dictionary.Add throws on a duplicate key, so at most one building job per slot id is
            // expected.
            jobDic.Add(item.GetSlotId(), item);
        }
        var bdlist = new Dictionary<uint, Building>();
        var selfBuld = App.ProxyMgr.CityProxy.bdlist;
        foreach (var item in selfBuld)
        {
            // Outer-city slots are skipped; this view shows only inner-city buildings.
            if(OuterCityProxy.IsSlotInOuterCity(item.Key))
            {
                continue;
            }
            bdlist.Add(item.Key, item.Value);
        }
        var staticBuilding = BuildingManager.GetStaticBuildings();
        foreach (var i in staticBuilding)
        {
            // Static buildings go through Add as well, so their keys must not repeat any player
            // slot.
            bdlist.Add(i.Key, i.Value);
        }
        View.buildingManager.LoadAllBuildings(bdlist, jobDic);

        // The fortress base is reconfigured only when a CityBgMgr instance exists.
        if(CityBgMgr.Current != null)
        {
            CityBgMgr.Current.ConfigFortressBaseWithLevel();
        }
    }

    /// <summary>
    /// Builds the same merged list as InitBuildingList but calls LoadBuildingList with the init
    /// flag, and defers itself while a load is running.
    /// </summary>
    private void RefreshBuilding(bool init)
    {
        if(View.buildingManager.LoadingBuilding)
        {
            mHasRefreshBuilding = true;
            // A deferred refresh is always replayed with init false, so an init request during a
            // load is asserted against.
            Utils.Assert(!init, "Building init when loadingbuilding");
            return;
        }
        var lst = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Building);
        var jobDic = new Dictionary<uint, JobVO>();
        foreach (var item in lst)
        {
            jobDic.Add(item.GetSlotId(), item);
        }
        var bdlist = new Dictionary<uint, Building>();
        var selfBuld = App.ProxyMgr.CityProxy.bdlist;
        foreach (var item in selfBuld)
        {
            if(OuterCityProxy.IsSlotInOuterCity(item.Key))
            {
                continue;
            }
            bdlist.Add(item.Key, item.Value);
        }
        
        var staticBuilding = BuildingManager.GetStaticBuildings();
        foreach (var i in staticBuilding)
        {
            bdlist.Add(i.Key, i.Value);
        }
        View.buildingManager.LoadBuildingList(bdlist, jobDic, init);
        if (CityBgMgr.Current != null)
        {
            CityBgMgr.Current.ConfigFortressBaseWithLevel();
        }
    }

    private void OnLoadBuildingList(object par)
    {
        // init is true whenever the event carries any non-null payload, whatever its value, and
        // false for a null payload.
        RefreshBuilding(par!=null);
    }

    private void OnLoadBuildingFinish(object par)
    {
        if(mHasRefreshBuilding)
        {
            // The flag is cleared before the call, so if a load is still running, RefreshBuilding
            // sets it again and the refresh waits for the next CityBuildingLoaded.
            mHasRefreshBuilding = false;
            RefreshBuilding(false);
        }
    }

    private void OnDefenceWallCollapsed(object par)
    {
		bool collapsed = (bool)par;
        // The event's bool payload goes in as the second argument, while the first argument is
        // always true here.
        View.SetCityWallCollapsed(true, collapsed);
    }
    private void OnDefenceWallRecovered(object par)
    {
        View.SetCityWallCollapsed(false, false);
    }

    private void OnCityBattleStarted(object param)
    {
        View.SetBattling(true);
    }

    private void OnCityBattleEnded(object param)
    {
        // When a battle ends, the wall is reset with (false, true) before battling is switched off
        // and the buildings are reloaded.
        View.SetCityWallCollapsed(false, true);
        View.SetBattling(false);
        RefreshBuilding(false);
    }

    private void UpdateJob(object par)
    {
        // The job payload is ignored; any job change rebuilds the whole building list.
        RefreshBuilding(false);
    }
}
