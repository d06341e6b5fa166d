/*
 * Keeps the sub-map views and alliance territory border renderers for the closest map zoom level
 * in step with the camera. A camera move marks the view dirty and starts RefreshSubmaps, which
 * retires sub-map views that left the view and serves new ones from the object pool, keyed by
 * sub-map coordinate. Update then sends the visible sub-map ids to the map proxy, but only once
 * the camera is no longer moving fast. Most other public methods pass a refresh or a state change
 * on to every live sub-map view, or only to the one that owns a given coordinate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapViewLod0 : MonoBehaviour
{
    [HideInInspector]
    public Camera MapCamera;
    public MapLayout Layout;
    public SubMapView subMapViewTemplate;
    public TerritoryBorderRenderData territoryBorderRenderDataTemplate;
    public TerritoryBuildHelper territoryBuildHelper;

    public Dictionary<Coord, SubMapView> CurSubMapViews
    {
        get { return subMapViews; }
    }

    private Dictionary<Coord, SubMapView> subMapViews = new Dictionary<Coord, SubMapView>();
    private Dictionary<string, TerritoryBorderRenderData> territoryBorderDatas = new Dictionary<string, TerritoryBorderRenderData>();

    /// <summary>
    /// Only a sub-map view that is currently live gets the update; coordinates outside the loaded
    /// set are ignored.
    /// </summary>
    public void OnMapDataUpdateEvent(Coord c)
    {
        SubMapView subMapView = null;
        subMapViews.TryGetValue(c, out subMapView);
        if(null != subMapView)
        {
            subMapView.OnMapDataUpdate();
        }
    }

    /// <summary>
    /// Retires every view before clearing the dictionary, since clearing first would lose the
    /// references. Border objects go back to the shared pool under the same key that
    /// UpdateTerritoryRenderData withdraws them with.
    /// </summary>
    public void CleanUp()
    {
        foreach (KeyValuePair<Coord, SubMapView> pair in subMapViews)
        {
            pair.Value.Retire();
        }
        subMapViews.Clear();
        App.EventMgr.Post(EventId.AllianceTerritoryEndBuild, null);
        foreach (var pair in territoryBorderDatas)
        {
            App.GameObjectPool.RecycleGo("TerritoryBorderRenderData", pair.Value.gameObject);
        }
        territoryBorderDatas.Clear();
    }

    void OnDestroy()
    {
        territoryBuildHelper.Destory();
    }

    public void ShowCityBrokenEffect(proto_structs.RpCityBroken data)
    {
        SubMapView subMapView = null;
        Coord c = MapBlockData.BlockId2SubMapCoord(data.blockId);
        subMapViews.TryGetValue(c, out subMapView);
        if(null != subMapView)
        {
            subMapView.ShowCityBrokenEffect(data);
        }
    }

    /// <summary>
    /// Layout must be assigned before the helper's Init runs. The coroutine yields nothing, so it
    /// finishes on its first step.
    /// </summary>
    public IEnumerator Init()
    {
		territoryBuildHelper.Layout = Layout;
		territoryBuildHelper.Init ();
        yield break;
    }

    /// <summary>
    /// One border renderer per alliance id. A missing entry is withdrawn from the pool, or
    /// instantiated from the template when the pool is empty, then tagged, registered and parented
    /// under this object. Every listed alliance, new or existing, then rebuilds its render data.
    /// </summary>
    public void UpdateTerritoryRenderData()
    {
        var allianceTerritory = App.ProxyMgr.MapProxy.territoryData.territoryAllianceDataList;
        foreach (var kv in allianceTerritory)
        {
            TerritoryBorderRenderData aData = null;
            territoryBorderDatas.TryGetValue(kv.Key, out aData);
            if (aData == null)
            {
                var aGo = App.GameObjectPool.WithdrawGo("TerritoryBorderRenderData");
                if (aGo == null)
                {
                    aData = GameObject.Instantiate(territoryBorderRenderDataTemplate) as TerritoryBorderRenderData;

                }
                else
                {
                    aData = aGo.GetComponent<TerritoryBorderRenderData>();
                }
                aData.allianceID = kv.Key;
                territoryBorderDatas[kv.Key] = aData;
                Utils.AddChild(gameObject, aData.gameObject, false, true);
            }
            aData.UpdateRenderData();
        }
    }

    /// <summary>
    /// Only takes a pooled view and attaches it; the caller must still call Serve with the sub-map
    /// coordinate.
    /// </summary>
    SubMapView CreateSubMapView()
    {
        SubMapView ret = null;

        var go = ObjectPoolManager.Instance().GetObject("SubMapView");

        ret = go.GetComponent<SubMapView>();

        ret.layout = Layout;

        Utils.AddChild(gameObject, ret.gameObject, false, true);

        return ret;
    }

    /// <summary>
    /// Both flags are set by OnCameraMove and read by Update.
    /// </summary>
    bool cameraDirty = false;
    bool fastMovement = false;
    /// <summary>
    /// If a move is fast, the refresh is skipped and fastMovement is cleared. On the next frame
    /// with no further fast move, the still-set dirty flag triggers one refresh, so recomputation
    /// waits until the camera settles.
    /// </summary>
    void Update()
    {
        if (cameraDirty && !fastMovement)
        {
            cameraDirty = false;

            UpdateVisibleBlocks();
        }

        fastMovement = false;

        App.ProxyMgr.MapProxy.UpdateVisibleBlocks();
    }

    /// <summary>
    /// Compared with the world-space distance between two successive camera positions. A move from
    /// (0,0,0) to (0.3,0,0.4) has length 0.5, which is not greater, so it counts as slow.
    /// </summary>
    public float FastMovementThreshold = 0.5f;

    public void OnCameraMove(Vector3 curPos, Vector3 prePos)
    {
        cameraDirty = true;
        Vector3 movementVec = curPos - prePos;
        fastMovement = movementVec.magnitude > FastMovementThreshold;

        if(!submapRefreshing)
        {
            MonoBehaviourExtension.RecCoroutine(this, RefreshSubmaps());
        }
    }

    /// <summary>
    /// Sub-map ids are row-major with a row width of 32, so coordinate (3,2) becomes 2*32+3 = 67.
    /// Forcing clears the proxy's stored visible data first.
    /// </summary>
    public void UpdateVisibleBlocks(bool forceUpdate = false)
    {
        if(forceUpdate)
        {
            App.ProxyMgr.MapProxy.ClearVisibleBlocksData();
        }
        List<Coord> visCoord = Layout.CalcVisibleSubMaps(MapCamera);

        List<uint> subMapIds = new List<uint>();

        for (int i = 0; i < visCoord.Count; i++)
        {
            Coord coord = visCoord[i];
            subMapIds.Add((uint)(coord.y*32+coord.x));
        }

        App.ProxyMgr.MapProxy.SetVisibleBlocks(subMapIds);
    }

    public void RefreshTileMarches()
    {
        foreach (KeyValuePair<Coord, SubMapView> pair in subMapViews)
        {
            pair.Value.RefreshTileEffects();
        }
    }

    /// <summary>
    /// The tile coordinate is mapped to its block and then to its sub-map; tiles in sub-maps that
    /// aren't loaded are skipped.
    /// </summary>
    public void RefreshSingleTile(Coord c)
    {
        Coord sub = MapBlockData.BlockId2SubMapCoord(MapBlockData.TileCoord2BlockId(c.x, c.y));
        if(!subMapViews.ContainsKey(sub))
        {
            return;
        }
        subMapViews[sub].RecreateSingleTile(c);
    }

    public void RefreshPVECooldown()
    {
        foreach (KeyValuePair<Coord, SubMapView> pair in subMapViews)
        {
            pair.Value.RefreshPVECooldown();
        }
    }

    /// <summary>
    /// The territory build object under construction is not a sub-map child, so it gets the same
    /// state and rate separately.
    /// </summary>
    public void OnMapShowState(MapView.MapShowState state, float processRate)
	{
		var enumerator = subMapViews.GetEnumerator();
		while(enumerator.MoveNext())
		{
			enumerator.Current.Value.OnMapShowState(state, processRate);
        }

		if (territoryBuildHelper.currentBuildObj != null)
		{
			var shell = territoryBuildHelper.currentBuildObj.GetComponent<MapTileShellBase>();
			shell.SetMapShowState(state, processRate);
		}
    }

    bool submapRefreshing = false;
    /// <summary>
    /// Mark and sweep: clear every inUse flag, mark the views still visible, retire the unmarked
    /// ones, then serve views for visible coordinates that have none. Views that stay only get the
    /// current camera direction and position.
    /// </summary>
    IEnumerator RefreshSubmaps()
    {
        submapRefreshing = true;
        List<Coord> visCoord = Layout.CalcVisibleSubMaps(MapCamera);

        foreach (KeyValuePair<Coord, SubMapView> item in subMapViews)
        {
            item.Value.inUse = false;
        }
        foreach (Coord coord in visCoord)
        {
            if (subMapViews.ContainsKey(coord))
            {
                subMapViews[coord].inUse = true;
            }
        }

		List<Coord> reuseSubmap = new List<Coord>();
        foreach (KeyValuePair<Coord, SubMapView> item in subMapViews)
        {
            if (!item.Value.inUse)
            {
                item.Value.Retire();
				reuseSubmap.Add(item.Key);
            }
        }

		// Removal happens after the loop because changing a Dictionary while enumerating it
		// throws.
		foreach(Coord reuseCoord in reuseSubmap)
		{
			subMapViews.Remove(reuseCoord);
		}

        foreach (Coord coord in visCoord)
        {
            SubMapView sub = null;
            if (!subMapViews.TryGetValue(coord, out sub))
            {
                sub = CreateSubMapView();
                sub.Serve(coord.x, coord.y);

                subMapViews.Add(coord, sub);
            }else{
                sub.SetCameraPos(MapView.Current.MapCamera.transform.forward, MapView.Current.CameraPos);
			}
        }

        // Tile effects are refreshed for the whole new set, including the views just served.
        RefreshTileMarches();
        submapRefreshing = false;
        yield break;
    }

	public void SetPitch(float angle)
	{
		foreach(var pair in subMapViews)
		{
			pair.Value.SetPitch(angle);
		}
	}
}
