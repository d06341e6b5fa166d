using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map scene's view: the camera over the hex map (At is the tile in the middle of the
/// screen), the near view of sub-maps (Lod0) and the overview (Lod1), tile highlights, and one
/// MarchLine per march shown. MapMediator connects it to the data.
/// </summary>
public class MapView : MonoBehaviour
{
    public enum LodState
    {
        Lod0,
        Lod1,
        Lod0to1,
        Lod1to0,
        GoingToLod0,
        GoingToLod1,
    }

    public enum MapShowState
    {
        Normal,
        Changing,
        Mark,
    }

    public static MapView Current = null;

    /// <summary>
    /// Screen point (in pixels from the bottom left) where a tile whose info panel is open is
    /// shown.
    /// </summary>
    public static Vector2 MapInfoHighlightPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.6f);

    public Camera MapCamera;
    public MapViewLod0 Lod0;
    public MapViewLod1 Lod1;
    public MapLayout Layout = new MapLayout(0.5f);

    /// <summary>
    /// Camera offset from the point it looks at.
    /// </summary>
    public Vector3 CameraOffset = new Vector3(0f, 12f, -7f);

    /// <summary>
    /// Depth along the camera's forward direction at which tile level labels keep scale 1.
    /// </summary>
    public float MapTileLevelScaleFact = 13.9f;

    public Action<Coord> onClickHandler;
    public Action<MarchLine> openMarchInfoHandler;
    public Action<Coord> onClickBattlingHandler;
    public Action<Coord> hdlCameraMoved;
    public Action onDragUpdateHomecompass;
    public Action onDragBeginHomecompass;
    public Action onDragEndUpdateHomecompass;

    public bool GestureEnabled = true;

    private SceneMap.EnterArg enterArg;
    private LodState state = LodState.Lod0;
    private Coord at;
    private string focusMarchId;
    private Dictionary<Coord, GameObject> highlights = new Dictionary<Coord, GameObject>();
    private Dictionary<string, MarchLine> marchLines = new Dictionary<string, MarchLine>();
    private InputWrapper _input;
    private InputKit.ClickGesture _clickGesture;
    private InputKit.DragGesture _dragGesture;

    public LodState State
    {
        get { return state; }
    }

    public Coord At
    {
        get { return at; }
    }

    public Vector3 CameraPos
    {
        get { return MapCamera.transform.position; }
    }

    public Dictionary<string, MarchLine> MarchLines
    {
        get { return marchLines; }
    }

    public string FocusMarchId
    {
        get { return focusMarchId; }
    }

    public Dictionary<Coord, GameObject> Highlights
    {
        get { return highlights; }
    }

    void Awake()
    {
        Current = this;
        _input = new InputWrapper();
        _clickGesture = new InputKit.ClickGesture(_input);
        _clickGesture.ClickHandler = OnClick;
        _dragGesture = new InputKit.DragGesture(_input);
        _dragGesture.DragBeginHandler = OnDragBegin;
        _dragGesture.DragHandler = OnDrag;
        _dragGesture.DragEndHandler = OnDragEnd;
    }

    void LateUpdate()
    {
        if (AppEnv.SceneGestureEnabled && GestureEnabled)
        {
            _input.Begin();
            _clickGesture.Update();
            _dragGesture.Update();
            _input.End();
        }
    }

    /// <summary>
    /// What SceneMap was entered for; carried out once the view is ready.
    /// </summary>
    public void SetEnterArg(SceneMap.EnterArg arg)
    {
        enterArg = arg;
    }

    IEnumerator Start()
    {
        Lod0.MapCamera = MapCamera;
        Lod0.Layout = Layout;
        MapCamera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
        // The chrome showed its home compass on entering the map, before this view existed.
        if (App.GUIMgr.MainChrome != null && App.GUIMgr.MainChrome.homeCompass != null)
        {
            App.GUIMgr.MainChrome.homeCompass.Show();
        }
        yield return StartCoroutine(Lod0.Init());
        Coord target = App.ProxyMgr.CityProxy.city != null ? VOExtension.Coord(App.ProxyMgr.CityProxy.city) : at;
        if (enterArg != null && enterArg.action != SceneMap.EnterArg.Action.FocusOnMarch)
        {
            target = enterArg.coord;
        }
        MarchVO march = null;
        if (enterArg != null && enterArg.action == SceneMap.EnterArg.Action.FocusOnMarch && enterArg.marchId != null
            && App.ProxyMgr.MarchProxy.AllMarches.TryGetValue(enterArg.marchId, out march))
        {
            target = march.src;
        }
        GoTo(target);
        Lod0.UpdateVisibleBlocks(true);
        App.ProxyMgr.MarchProxy.CreateMarchlines();
        if (march != null)
        {
            SetFocusMarch(enterArg.marchId, true);
        }
        if (enterArg != null && enterArg.action == SceneMap.EnterArg.Action.BuildTerritoryOnTile)
        {
            var build = new Tupple<string, Coord>();
            build.Item1 = enterArg.territoryBuildName;
            build.Item2 = enterArg.coord;
            App.EventMgr.Post(EventId.AllianceTerritoryStartBuild, build);
        }
        enterArg = null;
        App.EventMgr.Post(EventId.MapViewUncoverCloud);
    }

    void OnDestroy()
    {
        foreach (var line in marchLines.Values)
        {
            if (line != null)
            {
                line.Arriving -= OnMarchArriving;
            }
        }
        marchLines.Clear();
        if (Current == this)
        {
            Current = null;
        }
    }

    #region camera
    /// <summary>
    /// Puts the tile in the middle of the screen at once.
    /// </summary>
    public void GoTo(Coord c)
    {
        Vector3 prev = MapCamera.transform.position;
        at = c;
        MapCamera.transform.position = Layout.HexCenter(c) + CameraOffset;
        Lod0.OnCameraMove(MapCamera.transform.position, prev);
        if (hdlCameraMoved != null)
        {
            hdlCameraMoved(c);
        }
        if (onDragUpdateHomecompass != null)
        {
            onDragUpdateHomecompass();
        }
    }

    void OnDragBegin(Vector2 orgPos)
    {
        if (onDragBeginHomecompass != null)
        {
            onDragBeginHomecompass();
        }
    }

    /// <summary>
    /// The ground under the finger follows it (the open tile info closes instead), and the tile
    /// in the middle of the screen becomes At.
    /// </summary>
    void OnDrag(Vector2 curPos, Vector2 deltaPos)
    {
        if (App.GUIMgr.IsCityInfoOpen())
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            return;
        }
        Vector3 prev = MapCamera.transform.position;
        MapCamera.transform.position += Layout.ScreenPos2WorldPos(MapCamera, curPos - deltaPos) - Layout.ScreenPos2WorldPos(MapCamera, curPos);
        at = Layout.WorldPos2Coord(MapCamera.transform.position - CameraOffset);
        Lod0.OnCameraMove(MapCamera.transform.position, prev);
        if (hdlCameraMoved != null)
        {
            hdlCameraMoved(at);
        }
        if (onDragUpdateHomecompass != null)
        {
            onDragUpdateHomecompass();
        }
    }

    void OnDragEnd(Vector2 curPos, Vector2 deltaPos)
    {
        if (onDragEndUpdateHomecompass != null)
        {
            onDragEndUpdateHomecompass();
        }
    }

    /// <summary>
    /// Brings the tile to the middle of the screen, then runs onDone.
    /// </summary>
    public void MoveTo(Coord c, Action onDone = null)
    {
        GoTo(c);
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// Changes to the near view centred on the tile.
    /// </summary>
    public void SwithToLod0ByCoord(Coord c, Action onDone = null)
    {
        bool changed = state != LodState.Lod0;
        state = LodState.Lod0;
        if (changed)
        {
            Lod0.gameObject.SetActive(true);
            if (Lod1 != null)
            {
                Lod1.gameObject.SetActive(false);
            }
            App.EventMgr.Post(EventId.SceneSwitchToLOD0);
        }
        GoTo(c);
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// Changes to the overview of the whole map.
    /// </summary>
    public void SwithToLod1()
    {
        state = LodState.Lod1;
        Lod0.gameObject.SetActive(false);
        if (Lod1 != null)
        {
            Lod1.gameObject.SetActive(true);
        }
        App.EventMgr.Post(EventId.SceneSwitchToLOD1);
    }

    public IEnumerator RelocateEffectCor(Coord c)
    {
        GoTo(c);
        Lod0.RefreshSingleTile(c);
        // Every relocation (chosen, random, the alliance move) ends here on the map, whose entry showed the compass.
        App.GUIMgr.MainChrome.RefreshHomeCompass();
        yield break;
    }
    #endregion

    #region tiles
    /// <summary>
    /// A tap on the map closes the open tile info (as a drag does), else opens the info of a march
    /// whose troops the ray from the camera hits, else acts on the tile under the finger.
    /// </summary>
    void OnClick(Vector2 screenPos)
    {
        if (App.GUIMgr.IsCityInfoOpen())
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            return;
        }
        RaycastHit hit;
        MarchLine line = Physics.Raycast(MapCamera.ScreenPointToRay(screenPos), out hit) ? hit.collider.GetComponentInParent<MarchLine>() : null;
        if (line != null && openMarchInfoHandler != null)
        {
            openMarchInfoHandler(line);
            return;
        }
        DoClickOnTile(Layout.WorldPos2Coord(Layout.ScreenPos2WorldPos(MapCamera, screenPos)));
    }

    public void DoClickOnTile(Coord c)
    {
        if (App.ProxyMgr.MarchProxy.IsInBattle(c) && onClickBattlingHandler != null)
        {
            onClickBattlingHandler(c);
            return;
        }
        ShowHighLight(c);
        if (onClickHandler != null)
        {
            onClickHandler(c);
        }
    }

    /// <summary>
    /// Puts the highlight object on the tile, coloured by the tile.
    /// </summary>
    public void ShowHighLight(Coord c)
    {
        if (highlights.ContainsKey(c))
        {
            return;
        }
        GameObject go = ObjectPoolManager.Instance().GetObject(MapPrefabDef.MAP_HIGHLIGHT);
        Utils.AddChild(gameObject, go, false, true);
        go.transform.position = Layout.HexCenter(c);
        go.GetComponent<MapTileHighlightEffect>().SetColorByTile(App.ProxyMgr.MapProxy.GetTile(c, null));
        highlights[c] = go;
    }

    public void HideHighlight(Coord c)
    {
        GameObject go;
        if (highlights.TryGetValue(c, out go))
        {
            highlights.Remove(c);
            ObjectPoolManager.Instance().ReturnObject(MapPrefabDef.MAP_HIGHLIGHT, go);
        }
    }

    /// <summary>
    /// New data for the block holding the given tile.
    /// </summary>
    public void OnMapDataUpdateEvent(Coord tile)
    {
        Lod0.OnMapDataUpdateEvent(MapBlockData.BlockId2SubMapCoord(MapBlockData.TileCoord2BlockId(tile.x, tile.y)));
    }

    public void OnTerritoryDataUpdate()
    {
        Lod0.UpdateTerritoryRenderData();
    }

    public void OnCityBroken(proto_structs.RpCityBroken rp)
    {
        Lod0.ShowCityBrokenEffect(rp);
    }

    public IEnumerator ShowDestroyTerritoyEffect(Coord c, string type)
    {
        Lod0.RefreshSingleTile(c);
        yield break;
    }

    public void RefreshTileMarches()
    {
        Lod0.RefreshTileMarches();
    }

    public void RefreshPVECooldown()
    {
        Lod0.RefreshPVECooldown();
    }

    public void RefreshSelfCity()
    {
        if (App.ProxyMgr.CityProxy.city != null)
        {
            Lod0.RefreshSingleTile(VOExtension.Coord(App.ProxyMgr.CityProxy.city));
        }
    }

    public void RefreshAllianceMembersPos()
    {
        Lod0.RefreshTileMarches();
    }

    /// <summary>
    /// Shows everything again, e.g. after a reconnect: blocks are asked for anew.
    /// </summary>
    public void RefreshView()
    {
        Lod0.UpdateVisibleBlocks(true);
        Lod0.RefreshTileMarches();
    }
    #endregion

    #region marches
    /// <summary>
    /// Shows a march line along the march's path.
    /// </summary>
    public void CreateMarch(MarchVO vo)
    {
        string id = vo.MarchInfo.id;
        FinishMarch(id);
        GameObject go = ObjectPoolManager.Instance().GetObject(MarchLinePrefab(vo));
        MarchLine line = go.GetComponent<MarchLine>();
        Utils.AddChild(gameObject, go, false, true);
        line.InitMarchLine(vo, PathCorners(vo), vo.IsMine());
        line.Arriving += OnMarchArriving;
        marchLines[id] = line;
        if (vo.MarchInfo.jobParams != null)
        {
            line.UpdateMarchState(vo.MarchInfo.jobParams.endAt, vo.MarchInfo.jobParams.duration);
        }
    }

    public void OnCalcNewPath(MarchVO vo)
    {
        MarchLine line;
        if (marchLines.TryGetValue(vo.MarchInfo.id, out line))
        {
            line.SetMarchCorners(PathCorners(vo));
        }
    }

    public void UpdateMarchState(string marchId, ulong endAt, uint duration)
    {
        MarchLine line;
        if (marchLines.TryGetValue(marchId, out line))
        {
            line.UpdateMarchState(endAt, duration);
        }
    }

    /// <summary>
    /// Takes the march's line off the map.
    /// </summary>
    public void FinishMarch(string marchId)
    {
        MarchLine line;
        if (marchId == null || !marchLines.TryGetValue(marchId, out line))
        {
            return;
        }
        marchLines.Remove(marchId);
        if (line != null)
        {
            line.Arriving -= OnMarchArriving;
            ObjectPoolManager.Instance().ReturnObject(line.gameObject.name, line.gameObject);
        }
        if (focusMarchId == marchId)
        {
            focusMarchId = null;
        }
    }

    /// <summary>
    /// Marks the march the player follows (null for none); with moveTo the camera goes to it.
    /// </summary>
    public void SetFocusMarch(string marchId, bool moveTo = false)
    {
        focusMarchId = marchId;
        MarchLine line;
        if (moveTo && marchId != null && marchLines.TryGetValue(marchId, out line))
        {
            GoTo(Layout.WorldPos2Coord(line.GetFocusPos()));
        }
    }

    void OnMarchArriving(string marchId)
    {
        // The line returns itself to the pool after this.
        MarchLine line;
        if (marchLines.TryGetValue(marchId, out line))
        {
            line.Arriving -= OnMarchArriving;
            marchLines.Remove(marchId);
        }
    }

    Vector3[] PathCorners(MarchVO vo)
    {
        List<Coord> path = vo.Paths;
        if (path == null || path.Count < 2)
        {
            return new Vector3[] { Layout.HexCenter(vo.src), Layout.HexCenter(vo.dst) };
        }
        var corners = new Vector3[path.Count];
        for (int i = 0; i < path.Count; i++)
        {
            corners[i] = Layout.HexCenter(path[i]);
        }
        return corners;
    }

    static string MarchLinePrefab(MarchVO vo)
    {
        switch (vo.GetMarchLineModel())
        {
            case MarchVO.eMarchLineModel.eMLM_BattleWin: return MapPrefabDef.BATTLE_WIN_MARCH_LINE;
            case MarchVO.eMarchLineModel.eMLM_ResourceFull: return MapPrefabDef.RESOURCE_FULL_MARCH_LINE;
            case MarchVO.eMarchLineModel.eMLM_ResourceEmpty: return MapPrefabDef.RESOURCE_EMPTY_MARCH_LINE;
            case MarchVO.eMarchLineModel.eMLM_MassMarch: return MapPrefabDef.MASS_MARCH_LINE;
            case MarchVO.eMarchLineModel.eMLM_TransportArmy: return MapPrefabDef.TRANSPORT_TROOP_MARCH_LINE;
            default: return MapPrefabDef.BATTLE_LOSE_MARCH_LINE;
        }
    }
    #endregion
}
