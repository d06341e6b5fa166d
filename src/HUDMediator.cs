/*
 * Places and maintains the labels drawn over buildings in the city and outer-city scenes. On scene
 * load it asks HUDView to spawn one HUD per building, or one cluster HUD for a name shared by
 * several buildings. On scene exit it clears them all. Drag and camera events re-sync HUD
 * positions and toggle drag mode, and a repeating timer refreshes HUD contents. isCitySceneReady
 * is the shared gate: drag handling and timed updates do nothing until a scene's HUDs exist, and
 * it is cleared again before they are removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HUDMediator : Mediator<HUDView>
{
    /// <summary>
    /// Maps outer-city entrance building names to the key used for translation lookups and the name
    /// checks that follow. Locked and plain variants of one index share a key, and the four economy
    /// or four military variants each collapse into one key.
    /// </summary>
    private static readonly Dictionary<string, string> outerCityNameMap = new Dictionary<string, string> ()
    {
        { "secondarycity_1","secondarycity_1" },
        { "secondarycity_2","secondarycity_2" },
        { "secondarycity_3","secondarycity_3" },
        { "secondarycity_4","secondarycity_4" },
        { "secondarycity_lock_1","secondarycity_1" },
        { "secondarycity_lock_2","secondarycity_2" },
        { "secondarycity_lock_3","secondarycity_3" },
        { "secondarycity_lock_4","secondarycity_4" },
        { "economy_secondarycity_1","economy_secondary_city" },
        { "economy_secondarycity_2","economy_secondary_city" },
        { "economy_secondarycity_3","economy_secondary_city" },
        { "economy_secondarycity_4","economy_secondary_city" },
        { "military_secondarycity_1","military_secondary_city" },
        { "military_secondarycity_2","military_secondary_city" },
        { "military_secondarycity_3","military_secondary_city" },
        { "military_secondarycity_4","military_secondary_city" },
        
    };
    /// <summary>
    /// Building names that get no generic name HUD; the unlock entry still receives its own unlock
    /// HUD in OnSceneLoaded.
    /// </summary>
    private static readonly HashSet<string> exemptBuildingNameHUD = new HashSet<string> ()
    {
        "unlock", // pseudo building name

    };
    /// <summary>
    /// Building names whose name HUD uses a mount point other than the LEVEL_BOARD default of
    /// DistributeBuildingNameHUD.
    /// </summary>
    private static readonly Dictionary<string, BuildingSingleHUD.PreferedMount> buildingNameMountInfo = new Dictionary<string, BuildingSingleHUD.PreferedMount> ()
    {
        { "eventcenter", BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT },
        {"arena",BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT}
    };

    /// <summary>
    /// Screen-space offset added to each building's projected position; with Unity screen
    /// coordinates (y up) it lifts most HUDs 30 units above the building. It is public and static,
    /// so a change affects every HUD spawned afterwards.
    /// </summary>
    public static Vector2 screenOffset = new Vector2 (0f, 30f);

    /// <summary>
    /// True only between OnSceneLoaded finishing its HUD distribution and onSceneWillExit; gates
    /// drag handling and the timed data refresh.
    /// </summary>
    private bool isCitySceneReady;

    /// <summary>
    /// Tracks a drag that began while the scene was ready; scene exit asserts that no such drag is
    /// still open.
    /// </summary>
    private bool isShowDraggingHUD;

    public HUDMediator ()
    {
    }

    public override void OnRegister ()
    {
        base.OnRegister ();
        AddListener (EventId.SceneDragBegin, OnSceneDragBegin);
        AddListener (EventId.SceneDragEnd, OnSceneDragEnd);
        AddListener (EventId.CameraMgrInteractiveHandled, OnCameraDirty);
        AddListener (EventId.SceneLoaded, OnSceneLoaded);
        AddListener (EventId.SceneWillExit, onSceneWillExit);
        AddListener (EventId.UpdateOutCityBuildingHUD, onRefreshOutCityBuildingHUD);
        // Only one timer may be registered: timerId starts at -1, and the returned id is kept so
        // OnRemove can destroy that same timer.
        Utils.Assert (timerId < 0, string.Empty);
        timerId = TimerManager.Instance ().RepeatCallFunc (UpdateHudData, 1f, 0f, null);
    }

    public override void OnRemove ()
    {
        base.OnRemove ();
        TimerManager.Instance ().DestroyTimer (timerId); 
    }

    public void OnSceneDragBegin (object param)
    {
        if (App.SceneMgr.IsInCityScene || App.SceneMgr.IsInOuterCityScene) {
            // Drags that start before the HUDs exist are ignored, so isShowDraggingHUD stays false
            // for them.
            if (!isCitySceneReady) {
                return;
            }
            View.SetDragging (true);
            View.UpdateHUDPos ();
            isShowDraggingHUD = true;
        } 
    }

    public void OnCameraDirty (object param)
    {
        if (App.SceneMgr.IsInCityScene || App.SceneMgr.IsInOuterCityScene) {
            // Camera changes re-sync every HUD position whether or not the scene is ready; with no
            // HUDs the view's loop is simply empty.
            View.UpdateHUDPos ();
        }
    }

    public void OnSceneDragEnd (object param)
    {
        if (App.SceneMgr.IsInCityScene || App.SceneMgr.IsInOuterCityScene) {
            // Unlike drag begin, there is no readiness check here, so drag mode is always switched
            // off.
            isShowDraggingHUD = false;
            View.SetDragging (false);
        }
    }

    public void OnSceneLoaded (object param)
    {
        // The event parameter is a boxed int holding the scene id.
        SceneId sceneId = (SceneId)((int)param);
        if (sceneId == SceneId.scn_city) {
            Utils.AssertNotNull (CityView.Current);
            Dictionary<uint, CityBuilding>.ValueCollection bldGos = CityView.Current.buildingManager.BuildingGameObjects;
            // Groups slots by building name so a name with several buildings shares one HUD.
            // Example: three slots with one name give a list of three and a single cluster HUD,
            // while a name with one slot gets individual HUDs.
            Dictionary<string, List<CityBuildingSlot >> bldName2CbsList = new Dictionary<string, List<CityBuildingSlot >> ();
            foreach (CityBuilding bldGo in bldGos) {
                if (AppEnv.BuildingFunctionNotAviYet(bldGo.building.name)) {
                    continue;
                }
                if (!bldName2CbsList.ContainsKey (bldGo.building.name)) {
                    List<CityBuildingSlot> l = new List<CityBuildingSlot> ();
                    l.Add (bldGo.slot);
                    bldName2CbsList.Add (bldGo.building.name, l);
                } else {
                    bldName2CbsList [bldGo.building.name].Add (bldGo.slot);
                }
            }
            foreach (KeyValuePair<string, List<CityBuildingSlot>> pair in bldName2CbsList) {
                List<CityBuildingSlot> bldCbsList = pair.Value;
                string bldName = pair.Key;
                Utils.Assert (bldCbsList.Count > 0, string.Empty);
                if (bldCbsList.Count == 1) {
                    if (bldName == "troopflag") {
                        View.DistriubuteMilitaryRosterHUD (bldCbsList [0], screenOffset, 0);
                    }
                    if (bldName == "eventcenter") {
                        View.DistributeEventCenterHUD (bldCbsList [0], screenOffset, 0);
                    }
                    // if it is out city entrance, we have to distribute a special entrance hud
                    if (bldName.Contains ("secondarycity")){
                        // The city index is read from the last character of the name, e.g.
                        // "military_secondarycity_3" gives 3; if that character is not a digit,
                        // TryParse sets loc to 0. The entrance HUD is added only when the proxy
                        // reports a type other than CITY_TYPE_NONE.
                        int loc = 1;
                        Int32.TryParse (bldName.Substring (bldName.Length - 1), out loc);
                        proto_structs.SatelliteCityType type = App.ProxyMgr.OuterCityProxy.GetCityType (loc);
                        if (type != proto_structs.SatelliteCityType.CITY_TYPE_NONE){
                            View.DistriubuteOuterCityEntranceHUD(bldCbsList[0], new Vector2(0f,0f),0);
                        }
                        // map outer city name into translate key  
                        bldName = outerCityNameMap[bldName];
                    }
                    // These checks run on the remapped name, so an outer-city entrance can only
                    // reach the name-HUD branch below.
                    if (bldName == "unlock"){
                        View.DistriubuteUnlockHUD (bldCbsList [0], screenOffset, 0);
                    }
                    if (bldName == "tap_resource"){
                        View.DistriubuteTradeStationHUD (bldCbsList [0], screenOffset, 0);
                    }
                    if (bldName == "mysteryshop"){
                        View.DistriubuteMisteryShopHUD (bldCbsList [0], screenOffset, 0);
                    }
                    if (bldName == "fortress"){
                        View.DistriubuteRepairCityHUD (bldCbsList [0], new Vector2(0f,0f), 0);
                    }
                    if (bldName == "arena")
                    {
                        View.DistriubuteArenaChampionHUD(bldCbsList[0], screenOffset, 0);
                    }
                    if (bldName == "metalsmith"){
                        View.DistriubuteMetalSmithHUD(bldCbsList[0],screenOffset,0);
                    }
                    // Each non-exempt single building gets a name HUD in addition to any special
                    // HUD added above. Its text is the translation of "building.<name>.name", e.g.
                    // "building.economy_secondary_city.name" for any economy entrance.
                    if (!exemptBuildingNameHUD.Contains (bldName)) {
                        HUD go = null;
                        if (buildingNameMountInfo.ContainsKey (bldName)) {
                            go = View.DistributeBuildingNameHUD (bldCbsList [0], screenOffset, 0, 
                                                                buildingNameMountInfo[bldName]);
                        } else {
                            go = View.DistributeBuildingNameHUD (bldCbsList [0], screenOffset, 0);
                        }
                        go.SetData (DI18n.T ("building." + bldName + ".name"));
                    }
                } else {
                    // Several buildings with one name share a single cluster HUD, labelled with
                    // the same translation key.
                    HUD go = View.DistriubuteNameClusterHUD (bldCbsList, screenOffset, 0);
                    go.SetData (DI18n.T ("building." + bldName + ".name"));
                }
            }
            // HUDs start out of drag mode, and only then does the flag let drag and timer handling
            // touch them.
            View.SetDragging (false);
            isCitySceneReady = true;
        } else if (sceneId == SceneId.scn_outer_city) {
            // Outer-city scenes get only plain name HUDs, one for each building the proxy lists
            // for the current outer-city index.
            setOutCityBuildingHUD ();
            View.SetDragging (false);
            isCitySceneReady = true;
        }
    }

    /// <summary>
    /// Spawns a name HUD over each listed slot of the current outer city. It adds without clearing,
    /// so a rebuild must clear first, as onRefreshOutCityBuildingHUD does.
    /// </summary>
    private void setOutCityBuildingHUD ()
    {
        Utils.AssertNotNull (OuterCityView.Current);
        var bldsInCity = App.ProxyMgr.OuterCityProxy.GetBuildingsByOuterCityIndex (OuterCityView.Current.outerCityIndex);
        foreach (KeyValuePair<uint, proto_structs.Building> pair in bldsInCity) {
            HUD go = View.DistributeBuildingNameHUD (OuterCityView.Current.GetSlot (pair.Key), screenOffset, 0);
            go.SetData (DI18n.T ("building." + pair.Value.name + ".name"));
        }
    }

    public void onRefreshOutCityBuildingHUD (object param)
    {
        View.ClearAllBuildingHUD ();
        setOutCityBuildingHUD ();
    }

    public void onSceneWillExit (object param)
    {
        // Both scene kinds reset the same way: the ready flag drops before the HUDs are recycled,
        // so timer ticks and drags stop touching them.
        SceneId sceneId = (SceneId)((int)param);
        if (sceneId == SceneId.scn_city) {
            Utils.Assert (!isShowDraggingHUD, string.Empty);
            isCitySceneReady = false;
            View.ClearAllBuildingHUD ();
        } else if (sceneId == SceneId.scn_outer_city) {
            Utils.Assert (!isShowDraggingHUD, string.Empty);
            isCitySceneReady = false;
            View.ClearAllBuildingHUD ();
        }
    }

    /// <summary>
    /// -1 means no timer is registered.
    /// </summary>
    private int timerId = -1;
    
    /// <summary>
    /// Timer callback; dt is unused, and HUD contents refresh only while a scene's HUDs are in
    /// place.
    /// </summary>
    private void UpdateHudData (float dt)
    {
        if (isCitySceneReady) {
            View.UpdateHUDData ();
        }
    }

}
