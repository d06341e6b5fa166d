/*
 * Connects the map view to the rest of the game: on registration it plugs its own methods into the
 * view's click, march, battle and camera callbacks and subscribes to global events, mostly
 * forwarding each to one refresh call on the view. Clicks resolve to an info view chosen from the
 * tile's data, march clicks focus the march and open its dialog, and closing that dialog clears
 * the focus again.
 */
using EventKit;
using proto_structs;
using UnityEngine;

public class MapMediator : Mediator<MapView> {
    public override void OnRegister() {
        base.OnRegister();
        View.onClickHandler = this.OnMapClickHandler;
        View.openMarchInfoHandler = this.OpenMarchInfo;
        View.onClickBattlingHandler = this.ClickBattlingTile;
        View.hdlCameraMoved = this.OnCameraMoved;

        // Every listener receives the event payload as object, which each handler casts to the
        // type it expects.
        AddListener(EventId.MapDataReceived, OnMapDataUpdateEvent);
        AddListener(EventId.DialogOpened, OnDialogOpened);
        AddListener(EventId.DialogClosed, OnDialogClosed);
        AddListener(EventId.TileMarchesUpdated, OnTileMarchesUpdated);
        AddListener(EventId.RaidRecordUpdated, OnRaidRecordUpdated);
        AddListener(EventId.ReloginSuccess, OnReloginSuccess);
        AddListener(EventId.PlayerUpdate, OnPlayerUpdate);
        AddListener(EventId.AllianceMemberShortCutChanged, OnAllianceMemberShortCutChanged);
        AddListener(EventId.FortressWarInfoRecv, OnFortressWarInfoUpdated);
        AddListener(EventId.TerritoryDataUpdate, OnTerritoryDataUpdated);
        // Entering LOD0 and uncovering cloud reuse the territory handler, which ignores its
        // payload and just redraws territory.
        AddListener(EventId.SceneSwitchToLOD0, OnTerritoryDataUpdated);
        AddListener(EventId.MapViewUncoverCloud, OnTerritoryDataUpdated);
        AddListener(EventId.CityBroken, OnCityBroken);
    }

    public void OnMapDataUpdateEvent(object param) {
        // The payload must be a boxed Coord or the cast throws.
        Coord c = (Coord)param;
        View.OnMapDataUpdateEvent(c);
    }

    public void OnTerritoryDataUpdated(object param) {
        View.OnTerritoryDataUpdate();
    }

    public void OnCityBroken(object param) {
        var rp = param as RpCityBroken;
        // Only the destroyed status reaches the view; other statuses are dropped.
        if(rp.status == MapCityStatus.MAPCITY_DESTROYED) {
            View.OnCityBroken(rp);
        }
    }

    void OnDialogOpened(object param) {
        // Dialog events carry the dialog id as a boxed int.
        GUIDialogId dialogId = (GUIDialogId)(int)param;
        if(dialogId == GUIDialogId.MarchInfo) {
        }
    }

    void OnDialogClosed(object param) {
        GUIDialogId dialogId = (GUIDialogId)(int)param;

        if(dialogId == GUIDialogId.MarchInfo || dialogId == GUIDialogId.ItemConsumeDialog) {
            // this may be called by resource march or item foraging
            View.SetFocusMarch(null);
        }
    }

    void OnTileMarchesUpdated(object param) {
        View.RefreshTileMarches();
    }

    void OnRaidRecordUpdated(object param) {
        View.RefreshPVECooldown();
    }

    void OnPlayerUpdate(object param) {
        View.RefreshSelfCity();
    }

    void OnReloginSuccess(object param) {
        View.RefreshView();
    }

    void OnFortressWarInfoUpdated(object param) {
        // Lod1 can be null, in which case the fortress war info is dropped.
        if (null != View.Lod1) {
            View.Lod1.OnFortressWarInfo(param as RpFrontierFortressWarfareInfo);
        }
    }

    /// <summary>
    /// The coordinate is discarded; other listeners only learn that the view moved, with a null
    /// payload.
    /// </summary>
    void OnCameraMoved(Coord coord) {
        App.EventMgr.Post(EventId.MapViewMoved, null);
    }

    void OnAllianceMemberShortCutChanged(object param) {
        View.RefreshAllianceMembersPos();
    }

    void ClickBattlingTile(Coord c) {
        App.ProxyMgr.BattleProxy.WatchBattle(c);
    }

    /// <summary>
    /// Tiles with active data are checked in a fixed priority order and the first non-null field
    /// wins, so a tile carrying both city and resource data opens the city view; if none is set
    /// nothing opens.
    /// </summary>
    public void OnMapClickHandler(Coord c) 
    {
        TileData td = null;
        td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (null != td) 
        {
            // this is an active tile
            if (null != td.cityData) 
            {
                // city tile
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapCityInfoView, c, td.cityData, null);
            }
            else if (null != td.captialData) 
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.CityWarSpotView, c, td.captialData);
            }
            else if (null != td.mapBuffData) 
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.CityWarBuffPointView, c, td.mapBuffData);
            }
            else if (null != td.resourceData) 
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapResourceInfoView, c, td.resourceData);
            }
            else if (null != td.allianceBossData) 
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.AllianceBossMapView, c, td.allianceBossData);
            }
            else if (null != td.treasureData)
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapTreasureView, c, td.treasureData);
            }
            else if (null != td.allianceTerritoryData)
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapTerritoryView, c, td.allianceTerritoryData);
            }
            else if (null != td.superResourceData)
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapSuperResource, c, td.superResourceData);
            }
            else if (null != td.bossPveData)
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapBossPVESpaceInfoView, c, td.bossPveData);
            }
        }
        else // open tile
        {
            // Without active data the tile falls back to its base type, read with no reuse object.
            MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile(c, null);
            // Attachment tiles are asserted never to reach this branch.
            Utils.Assert(tileVO.type != MapTileType.Attachment, "");
            if (tileVO.type == MapTileType.PVE)
            {
                ulong end = 0;
                // PVE and super PVE tiles on cooldown show a toast instead of the info view; the
                // cooldown is keyed by tile type, coordinates cast to unsigned, and PVE level.
                if (App.ProxyMgr.RaidRecordProxy.IsInCoolDown(tileVO.type, (uint)c.x, (uint)c.y, tileVO.pveLevel, out end))
                {
                    App.GUIMgr.ShowTextToaster(DI18n.T("popup.pve_is_cooldown"), -1f);
                }
                else
                {
                    App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapPVESpaceInfoView, tileVO, null);
                }
            }
            else if (tileVO.type == MapTileType.SuperPVE)
            {
                ulong end = 0;
                if (App.ProxyMgr.RaidRecordProxy.IsInCoolDown(tileVO.type, (uint)c.x, (uint)c.y, tileVO.pveLevel, out end))
                {
                    App.GUIMgr.ShowTextToaster(DI18n.T("popup.super_pve_is_cooldown"), -1f);
                }
                else
                {
                    App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapSuperPVESpaceInfoView, tileVO, null);
                }
            }
            else if (tileVO.type == MapTileType.Capital)
            {
                // A capital tile with no capital data still opens the war spot view, passing null
                // data.
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.CityWarSpotView, c, null);
            }
            else if (tileVO.type == MapTileType.Stronghold)
            {
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.FortressInfoView, tileVO, null);
            }
            else if (tileVO.type == MapTileType.SuperResource)
            {
                // Super resource tiles without active data open no view and only log an error.
                DebugLogger.LogError("super_resource point", DebuggerType.Common);
            }
            else
            {
                // a open space
                App.GUIMgr.MainChrome.OpenCityInfoView(GUIViewId.MapOpenSpaceInfoView, tileVO, null);
            }
        }
    }

    public void OpenMarchInfo(MarchLine marchline) {
        // only one march info should be opened one time
        View.SetFocusMarch(marchline.marchVO.MarchInfo.id);
        App.GUIMgr.OpenDialog(GUIDialogId.MarchInfo, marchline.marchVO);
    }
}
