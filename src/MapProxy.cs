using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;
using proto_structs;
using common;

/// <summary>
/// The world map's data: the fixed tile layout (read from the "mapLayout" text asset), the
/// server's per-block data (RemoteMapDataSource / MapDataCache), the alliance territories, and the
/// march paths between tiles.
/// Layout format (JSON): {"regions":[{"camp":1,"level":1,"x":0,"y":0,"width":256,"height":256}...],
/// "tiles":[{"x":10,"y":12,"type":"PVE","level":1,"camp":1,"pveLevel":1,"camp1":0,"tileId":""}...]}.
/// A listed tile is taken as written. Any other tile of the 512 x 512 map is a Camp tile of the
/// first region holding it (camp and level of that region), or a Block tile outside all regions.
/// </summary>
public class MapProxy : Proxy
{
    public const int MAP_SIZE = 512;

    public TerritoryWholeData territoryData = new TerritoryWholeData();

    /// <summary>
    /// Player level that opens the world map (function_unlock "unlock_world_map").
    /// </summary>
    public int unlock_level;

    private RemoteMapDataSource dataSource = new RemoteMapDataSource();
    private Dictionary<Coord, MapTileVO> specialTiles;
    private List<LayoutRegion> regions;
    private MapLayout layout = new MapLayout(0.5f);
    private MapNavMesh navMesh;

    public class LayoutRegion
    {
        public int camp;
        public int level;
        public int x;
        public int y;
        public int width;
        public int height;
    }

    public class LayoutTile
    {
        public int x;
        public int y;
        public MapTileType type;
        public int level;
        public int camp;
        public int camp1;
        public int pveLevel;
        public string tileId;
    }

    public class LayoutFile
    {
        public List<LayoutRegion> regions = new List<LayoutRegion>();
        public List<LayoutTile> tiles = new List<LayoutTile>();
    }

    public override void DoInit()
    {
        App.SocketMgr.AddListener(ResponseId.MAP, OnRpMap);
        App.SocketMgr.AddListener(ResponseId.MAP_TILE, OnRpMapTile);
        App.SocketMgr.AddListener(ResponseId.MAP_CITY_DESTORYED, OnRpCityBroken);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.MAP, OnRpMap);
        App.SocketMgr.RmListener(ResponseId.MAP_TILE, OnRpMapTile);
        App.SocketMgr.RmListener(ResponseId.MAP_CITY_DESTORYED, OnRpCityBroken);
    }

    public void OnDdsLoaded()
    {
        dataSource.OnDdsLoaded();
        unlock_level = function_unlock.HasInstance("unlock_world_map") ? function_unlock.GetInstance("unlock_world_map").player_level : 0;
    }

    #region layout
    void LoadLayout()
    {
        specialTiles = new Dictionary<Coord, MapTileVO>();
        regions = new List<LayoutRegion>();
        TextAsset asset = App.ResMgr.LoadSync<TextAsset>("mapLayout");
        if (asset == null)
        {
            throw new UnityException("Config/mapLayout is not exist.");
        }
        LayoutFile file = Newtonsoft.Json.JsonConvert.DeserializeObject<LayoutFile>(asset.text);
        App.ResMgr.Unload("mapLayout", typeof(TextAsset));
        if (file.regions != null)
        {
            regions.AddRange(file.regions);
        }
        if (file.tiles != null)
        {
            foreach (LayoutTile t in file.tiles)
            {
                var vo = new MapTileVO();
                vo.coord = new Coord(t.x, t.y);
                vo.type = t.type;
                vo.level = t.level;
                vo.camp = t.camp;
                vo.camp1 = t.camp1;
                vo.pveLevel = t.pveLevel;
                vo.tileId = t.tileId;
                specialTiles[vo.coord] = vo;
            }
        }
    }

    LayoutRegion FindRegion(int x, int y)
    {
        for (int i = 0; i < regions.Count; i++)
        {
            LayoutRegion r = regions[i];
            if (x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height)
            {
                return r;
            }
        }
        return null;
    }

    /// <summary>
    /// The layout of a tile, written into reuse when given (to spare allocations in scans), else
    /// into a new object. Null outside the map.
    /// </summary>
    public MapTileVO GetTile(int x, int y, MapTileVO reuse = null)
    {
        if (x < 0 || y < 0 || x >= MAP_SIZE || y >= MAP_SIZE)
        {
            return null;
        }
        if (specialTiles == null)
        {
            LoadLayout();
        }
        MapTileVO vo = reuse ?? new MapTileVO();
        MapTileVO special;
        if (specialTiles.TryGetValue(new Coord(x, y), out special))
        {
            vo.CopyFrom(special);
            return vo;
        }
        LayoutRegion region = FindRegion(x, y);
        vo.coord = new Coord(x, y);
        vo.type = region != null ? MapTileType.Camp : MapTileType.Block;
        vo.camp = region != null ? region.camp : (int)proto_structs.CampType.CAMP_TYPE_NEUTRAL;
        vo.level = region != null ? region.level : 0;
        vo.camp1 = 0;
        vo.pveLevel = 0;
        vo.tileId = null;
        return vo;
    }

    public MapTileVO GetTile(Coord c, MapTileVO reuse = null)
    {
        return GetTile(c.x, c.y, reuse);
    }

    /// <summary>
    /// The rect of the first region of the given camp and level; an empty rect when there is none.
    /// </summary>
    public void GetRegionRect(int camp, int level, out Rect rect)
    {
        if (regions == null)
        {
            LoadLayout();
        }
        rect = new Rect();
        foreach (LayoutRegion r in regions)
        {
            if (r.camp == camp && r.level == level)
            {
                rect = new Rect(r.x, r.y, r.width, r.height);
                return;
            }
        }
    }

    /// <summary>
    /// The tile of the given type and pveLevel nearest to the player's city within the city's
    /// camp (any camp for tiles in the neutral area); null when the layout has none.
    /// </summary>
    public MapTileVO FindSatisfiedPVETile(int level, MapTileType type)
    {
        if (specialTiles == null)
        {
            LoadLayout();
        }
        Coord city = VOExtension.Coord(App.ProxyMgr.CityProxy.city);
        MapTileVO cityTile = GetTile(city);
        MapTileVO best = null;
        long bestDist = long.MaxValue;
        foreach (MapTileVO t in specialTiles.Values)
        {
            if (t.type != type || t.pveLevel != level)
            {
                continue;
            }
            if (cityTile != null && !t.IsNeutral() && !t.IsSameCamp(cityTile))
            {
                continue;
            }
            long dx = t.coord.x - city.x;
            long dy = t.coord.y - city.y;
            long d = dx * dx + dy * dy;
            if (d < bestDist)
            {
                bestDist = d;
                best = t;
            }
        }
        if (best == null)
        {
            return null;
        }
        var result = new MapTileVO();
        result.CopyFrom(best);
        return result;
    }

    public string GetPVEPointName(Coord c)
    {
        MapTileVO tile = GetTile(c);
        if (tile == null)
        {
            return string.Empty;
        }
        if (tile.type == MapTileType.SuperPVE)
        {
            return DI18n.T("pvetile.super_pve.name");
        }
        return DI18n.T("pvetile.pvetile" + tile.pveLevel + ".name");
    }

    public uint GetPVEPointLevel(Coord c)
    {
        MapTileVO tile = GetTile(c);
        return tile != null ? (uint)tile.pveLevel : 0;
    }
    #endregion

    #region resource names
    /// <summary>
    /// The resource_tile name of a resource type (its row's resource_tile_name), e.g. "food".
    /// </summary>
    public static string getMapResourceKey(ResourceType type)
    {
        List<resource_tile> rows = resource_tile.Find(t => t.resource_field_type == (int)type);
        if (rows != null && rows.Count > 0)
        {
            return rows[0].resource_tile_name;
        }
        return type.ToString().ToLower();
    }

    public static string GetMapResourceNameKey(ResourceType type, long level)
    {
        return "resource_tile." + getMapResourceKey(type) + ".name";
    }

    public static string GetMapSuperResourceNameKey(ResourceType type, long level)
    {
        if (super_resource_tile.HasInstance((int)level, (int)type))
        {
            return "super_resource_tile." + super_resource_tile.GetInstance((int)level, (int)type).super_resource_tile_name + ".name";
        }
        return "super_resource_tile." + type.ToString().ToLower() + ".name";
    }
    #endregion

    #region server data
    public TileData GetTileData(Coord c)
    {
        return dataSource.GetTileData(c.x, c.y);
    }

    public TileData GetTileData(int x, int y)
    {
        return dataSource.GetTileData(x, y);
    }

    public void UpdateVisibleBlocks()
    {
        dataSource.UpdateVisibleBlocks();
    }

    public void SetVisibleBlocks(List<uint> blockIds)
    {
        dataSource.SetVisibleBlocks(blockIds);
    }

    public void ClearVisibleBlocksData()
    {
        dataSource.ClearVisibleBlocksData();
    }

    /// <summary>
    /// Asks the server for one tile's current data (MAP_TILE reply).
    /// </summary>
    public void RequestCoordData(Coord c)
    {
        RqMapTile rq = RequestVO.Create<RqMapTile>();
        rq.x = (uint)c.x;
        rq.y = (uint)c.y;
        App.SocketMgr.SendProto(RequestId.H_GET_MAP_TILE, rq.rqData.seqNum, rq, false, null, null);
    }

    void OnRpMap(object vo)
    {
        RpMap rp = vo as RpMap;
        if (rp == null)
        {
            return;
        }
        dataSource.Cache.AddRawMapData(rp);
        var builds = new List<TerritoryBuildBase>();
        foreach (MapAllianceTerritory t in rp.mapAllianceTerritories)
        {
            builds.Add(new TerritoryBuildBase(t));
        }
        territoryData.UpdateTerritoryCacheData(rp.blockId, builds);
        App.EventMgr.Post(EventId.TerritoryDataUpdate);
        // The event carries a tile of the block: its first one.
        Coord sub = MapBlockData.BlockId2SubMapCoord(rp.blockId);
        App.EventMgr.Post(EventId.MapDataReceived, new Coord(sub.x * MapBlockData.BLOCK_TILES, sub.y * MapBlockData.BLOCK_TILES));
    }

    void OnRpMapTile(object vo)
    {
        RpMapTile rp = vo as RpMapTile;
        if (rp == null)
        {
            return;
        }
        uint blockId = MapBlockData.TileCoord2BlockId((int)rp.x, (int)rp.y);
        MapBlockData block = dataSource.Cache.GetBlockData(blockId);
        if (block != null)
        {
            block.UpdateTile(rp);
        }
        App.EventMgr.Post(EventId.MapDataReceived, new Coord((int)rp.x, (int)rp.y));
    }

    void OnRpCityBroken(object vo)
    {
        App.EventMgr.Post(EventId.CityBroken, vo as RpCityBroken);
    }
    #endregion

    #region camera and paths
    /// <summary>
    /// Centres the map on the tile, entering the map scene first when elsewhere; onDone runs when
    /// the map shows it.
    /// </summary>
    public void MoveTo(Coord c, Action onDone = null)
    {
        if (App.SceneMgr.IsInMapScene && MapView.Current != null)
        {
            MapView.Current.MoveTo(c, onDone);
        }
        else
        {
            var arg = new SceneMap.EnterArg();
            arg.action = SceneMap.EnterArg.Action.FocusOnTile;
            arg.coord = c;
            GameUtils.SwitchToMapScene(arg, null, onDone);
        }
    }

    /// <summary>
    /// Finds the march route from src to dst and passes the tiles it crosses (src first, dst
    /// last; the count is the march distance) with key to onDone. The route follows the map's
    /// nav mesh where there is one, else the straight line.
    /// </summary>
    public void StartCalcNewPath(Coord src, Coord dst, Action<List<Coord>, string> onDone, string key = null)
    {
        if (navMesh == null)
        {
            navMesh = new MapNavMesh(layout, new Vector2(layout.HexTileWidth * MAP_SIZE, layout.HexTileHeight * MAP_SIZE));
        }
        Vector3[] corners = navMesh.CalcPath(src, dst);
        if (corners == null)
        {
            corners = new Vector3[] { layout.HexCenter(src), layout.HexCenter(dst) };
        }
        var coords = new List<Coord>();
        coords.Add(src);
        float step = layout.Size * 0.25f;
        for (int i = 0; i + 1 < corners.Length; i++)
        {
            Vector3 a = corners[i];
            Vector3 b = corners[i + 1];
            float len = (b - a).magnitude;
            int n = Mathf.Max(1, Mathf.CeilToInt(len / step));
            for (int k = 1; k <= n; k++)
            {
                Coord c = layout.WorldPos2Coord(Vector3.Lerp(a, b, (float)k / n));
                if (c != coords[coords.Count - 1])
                {
                    coords.Add(c);
                }
            }
        }
        if (coords[coords.Count - 1] != dst)
        {
            coords.Add(dst);
        }
        if (onDone != null)
        {
            onDone(coords, key);
        }
    }
    #endregion
}
