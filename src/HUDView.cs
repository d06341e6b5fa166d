/*
 * Spawns, tracks and recycles the HUD objects that HUDMediator asks for. Each Distribute method
 * fills an argument object with a building slot or slot list, a screen offset, a mount preference
 * and the position provider. It then passes that object and a prefab to AddHUD, which takes an
 * instance from the object pool, initialises it and places it under HUDRoot. Every spawned HUD is
 * recorded in two index-aligned lists, so drag mode, position sync, data refresh and recycling
 * apply to all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class HUDView : MonoBehaviour
{
    /// <summary>
    /// Prefabs for each HUD kind; recycling passes the prefab's name back to the pool.
    /// </summary>
    public GameObject pfbBuildingNameHUD;
    public GameObject pfbBuildingClusterNameHUD;
    public GameObject pfbIdleGeneralHUD;
    public GameObject pfbMilitaryRosterHUD;
    public GameObject pfbEventCenterHUD;

    public GameObject pfbOuterCityEntranceHUD;

    public GameObject pfbArenaChampionHUD;

    public GameObject pfbUnlockHUD;
    public GameObject pfbTradeStationHUD;
    public GameObject pfbRepairCityHUD;

    public GameObject pfbMetalSmithHUD;

    public GameObject pfbMistoryShopHUD;
    /// <summary>
    /// Parent object under which every spawned HUD is placed.
    /// </summary>
    public GameObject HUDRoot;

    /// <summary>
    /// hudList[i] was spawned from the prefab named pfbNames[i]. Both lists grow together in AddHUD
    /// and are cleared together, and ClearAllBuildingHUD relies on that pairing to return each
    /// instance under the right name.
    /// </summary>
    List<HUD> hudList = new List<HUD> ();
    List<string> pfbNames = new List<string> ();

    public HUDView ()
    {
    }

    /// <summary>
    /// Position callback given to every HUD. It projects the building through the city camera (or
    /// the outer-city camera when the city has none), shifts it by the offset, then converts it to
    /// a world point of the GUI camera. Example: a building projecting to (400, 200) with offset
    /// (0, 30) lands at GUI screen point (400, 230). The Vector2 cast drops the projected depth, so
    /// the conversion uses z = 0.
    /// </summary>
    private Vector3 CityBuildingPosProvider (Vector3 bldWorldPos, Vector2 screenOffset)
    {
        Vector2 bldScreenPos;
        Camera camera = null;
        if (CityView.Current.CityCamera != null)
            camera = CityView.Current.CityCamera;
        else if (OuterCityView.Current.CityCamera != null)
            camera = OuterCityView.Current.CityCamera;

        bldScreenPos = (Vector2)camera.WorldToScreenPoint (bldWorldPos);
        bldScreenPos += screenOffset;

        return App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint (bldScreenPos);
    }

    /// <summary>
    /// Common spawn path: a pool instance, Init with the argument object, depth, then bookkeeping.
    /// The position is synced only after the HUD has been added under HUDRoot.
    /// </summary>
    private HUD AddHUD (GameObject pfb, object param, int depth)
    {
        GameObject boardGo = App.GameObjectPool.SpawnGo (pfb);
        HUD hud = boardGo.GetComponent<HUD> ();
        hud.Init (param);
        hud.SetDepth (depth);

        hudList.Add (hud);
        pfbNames.Add (pfb.name);

        Utils.AddChildAndReset (HUDRoot, hud.gameObject);
        hud.SyncPosition ();
        return hud;
    }

    /// <summary>
    /// Generic name label; the mount defaults to LEVEL_BOARD, and HUDMediator overrides it for
    /// names in its mount table.
    /// </summary>
    public HUD DistributeBuildingNameHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth, 
                                          BuildingSingleHUD.PreferedMount mount = BuildingSingleHUD.PreferedMount.LEVEL_BOARD)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = mount;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbBuildingNameHUD, arg, depth);
    }

    /// <summary>
    /// The per-kind methods below differ only in prefab and mount: most use SPECIFIED_MOUNT_POINT,
    /// while the event center and arena champion HUDs use SPECIFIED_MOUNT_POINT2.
    /// </summary>
    public HUD DistriubuteIdleGeneralHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbIdleGeneralHUD, arg, depth);
    }

    public HUD DistriubuteOuterCityEntranceHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbOuterCityEntranceHUD, arg, depth);
    }

    public HUD DistriubuteMilitaryRosterHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbMilitaryRosterHUD, arg, depth);
    }

    public HUD DistributeEventCenterHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT2;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbEventCenterHUD, arg, depth);
    }

    /// <summary>
    /// Uses BuildingClusterHUD.Arg with the whole slot list and no mount preference, so one HUD
    /// covers several buildings.
    /// </summary>
    public HUD DistriubuteNameClusterHUD (List<CityBuildingSlot> cbsList, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingClusterHUD.Arg ();
        arg.cbsList = cbsList;
        arg.screenOffset = screenOffset;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbBuildingClusterNameHUD, arg, depth);
    }

    public HUD DistriubuteUnlockHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth)
    {
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbUnlockHUD, arg, depth);
    }

    public HUD DistriubuteTradeStationHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth){
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbTradeStationHUD, arg, depth);
    }

    public HUD DistriubuteMisteryShopHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth){
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbMistoryShopHUD, arg, depth);
    }
    
    public HUD DistriubuteMetalSmithHUD(CityBuildingSlot cbs, Vector2 screenOffset, int depth){
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbMetalSmithHUD, arg, depth);
    }
    
    public HUD DistriubuteRepairCityHUD (CityBuildingSlot cbs, Vector2 screenOffset, int depth){
        var arg = new BuildingSingleHUD.Arg ();
        arg.cbs = cbs;
        arg.screenOffset = screenOffset;
        arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT;
        arg.provider = CityBuildingPosProvider;
        return AddHUD (pfbRepairCityHUD, arg, depth);
    }

	public HUD DistriubuteArenaChampionHUD(CityBuildingSlot cbs, Vector2 screenOffset, int depth)
	{
		var arg = new BuildingSingleHUD.Arg();
		arg.cbs = cbs;
		arg.screenOffset = screenOffset;
		arg.preferedMount = BuildingSingleHUD.PreferedMount.SPECIFIED_MOUNT_POINT2;
		arg.provider = CityBuildingPosProvider;
		return AddHUD(pfbArenaChampionHUD, arg, depth);
	}

    /// <summary>
    /// Forwards drag state to every HUD, and each HUD decides how to react; the subclasses in this
    /// document hide while dragging.
    /// </summary>
    public void SetDragging (bool isDragging)
    {
        foreach (HUD hud in hudList) {
            hud.SetDragging (isDragging);
        }
    }

    /// <summary>
    /// Cleans up each HUD and returns it to the pool under its prefab name, then empties both
    /// lists; with no HUDs it only clears empty lists.
    /// </summary>
    public void ClearAllBuildingHUD ()
    {
        int cnt = hudList.Count;
        for (int i = 0; i < cnt; i++) {
            HUD hud = hudList [i];
            hud.Cleanup ();
            App.GameObjectPool.RecycleGo (pfbNames [i], hud.gameObject);
        }
        hudList.Clear ();
        pfbNames.Clear ();
    }

    /// <summary>
    /// Called on drag begin and on each camera change, so HUDs follow their buildings as the view
    /// moves.
    /// </summary>
    public void UpdateHUDPos ()
    {
        foreach (HUD hud in hudList) {
            hud.SyncPosition ();
        }
    }

    /// <summary>
    /// Driven by HUDMediator's timer, so each HUD recomputes its content and visibility.
    /// </summary>
    public void UpdateHUDData ()
    {
        foreach (HUD hud in hudList) {
            hud.UpdateSelf ();
        }
    }
}
