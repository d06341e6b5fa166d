/*
 * Shows one block of the map as pooled tile shells. Serve binds the view to a block and builds its
 * shells, and Retire gives them all back to the pool. OnMapDataUpdate works out the prefab each
 * tile of the block needs (ShellPrefab). It recycles shells whose tile is now empty or needs
 * another prefab, adds shells for new tiles and resends data to the rest, then refreshes battle
 * and collecting effects. Pitch and camera values are stored so shells added later match the
 * existing ones. Territory shading is copied from the map proxy's per-block cache.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// The near view of one sub-map (16 x 16 tiles): one tile shell per tile that has something on
/// it (server data, or a PVE, super PVE or stronghold point of the layout), taken from and
/// returned to the object pool, and given its tile's data. PVE points in cooldown show their countdown.
/// </summary>
public class SubMapView : MonoBehaviour
{
    /// <summary>
    /// Gives each shell's world position through HexCenter.
    /// </summary>
    public MapLayout layout;
    /// <summary>
    /// Set by Serve and cleared by Retire.
    /// </summary>
    public bool inUse;

    private int subX;
    private int subY;
    /// <summary>
    /// Keyed by world tile coordinates, not by position within the block; holds at most one shell
    /// per tile.
    /// </summary>
    private Dictionary<Coord, MapTileShellBase> shells = new Dictionary<Coord, MapTileShellBase>();
    private List<CoordWithColor> territoryShade = new List<CoordWithColor>();
    /// <summary>
    /// The last camera direction and position and the last pitch; AddShell applies them to every
    /// new shell.
    /// </summary>
    private Vector3 cameraForward = Vector3.forward;
    private Vector3 cameraPos = Vector3.zero;
    private float pitch;

    public Coord SubMapCoord
    {
        get { return new Coord(subX, subY); }
    }

    public Dictionary<Coord, MapTileShellBase> Shells
    {
        get { return shells; }
    }

    public List<CoordWithColor> TerritoryShade
    {
        get { return territoryShade; }
    }

    /// <summary>
    /// Starts showing sub-map (x, y).
    /// </summary>
    public void Serve(int x, int y)
    {
        subX = x;
        subY = y;
        inUse = true;
        gameObject.SetActive(true);
        gameObject.name = "SubMapView_" + x + "_" + y;
        // Without a current map view, the camera values from the last call stay (forward and
        // origin at first).
        if (MapView.Current != null)
        {
            cameraForward = MapView.Current.MapCamera.transform.forward;
            cameraPos = MapView.Current.CameraPos;
        }
        OnMapDataUpdate();
        UpdateTerritoryShade();
    }

    /// <summary>
    /// Gives every shell back to the pool.
    /// </summary>
    public void Retire()
    {
        inUse = false;
        foreach (var pair in shells)
        {
            RecycleShell(pair.Value);
        }
        // Cleared after the loop because the dictionary cannot change while it is being
        // enumerated.
        shells.Clear();
        territoryShade.Clear();
    }

    /// <summary>
    /// Rebuilds the shells from the current data.
    /// </summary>
    public void OnMapDataUpdate()
    {
        // Tile coordinate to prefab name for every tile of the block that needs a shell.
        var wanted = new Dictionary<Coord, string>();
        // One MapTileVO is passed to every GetTile call in the loop.
        MapTileVO vo = new MapTileVO();
        for (int c = 0; c < MapBlockData.BLOCK_TILES; c++)
        {
            for (int r = 0; r < MapBlockData.BLOCK_TILES; r++)
            {
                // For example, if BLOCK_TILES is 16, sub-map (2, 1) with c = 3, r = 5 gives tile
                // (35, 21).
                int x = subX * MapBlockData.BLOCK_TILES + c;
                int y = subY * MapBlockData.BLOCK_TILES + r;
                string prefab = ShellPrefab(x, y, vo);
                if (prefab != null)
                {
                    wanted[new Coord(x, y)] = prefab;
                }
            }
        }
        // Removals are gathered first because shells cannot be changed while it is enumerated.
        var toRemove = new List<Coord>();
        foreach (var pair in shells)
        {
            string prefab;
            // A shell goes when its tile is no longer wanted, when it has been destroyed (Unity
            // null), or when the tile now needs a different prefab, e.g. a resource field turned
            // into a city.
            if (!wanted.TryGetValue(pair.Key, out prefab) || pair.Value == null || pair.Value.prefab_name != prefab)
            {
                toRemove.Add(pair.Key);
            }
        }
        foreach (Coord c in toRemove)
        {
            RecycleShell(shells[c]);
            shells.Remove(c);
        }
        // Kept shells get fresh data with isNew false; new ones get theirs inside AddShell.
        foreach (var pair in wanted)
        {
            if (!shells.ContainsKey(pair.Key))
            {
                AddShell(pair.Key, pair.Value);
            }
            else
            {
                SetShellData(pair.Key, shells[pair.Key], false);
            }
        }
        RefreshTileEffects();
    }

    /// <summary>
    /// Rebuilds one tile's shell from scratch even when its prefab is unchanged; battle and
    /// collecting effects are not refreshed here.
    /// </summary>
    public void RecreateSingleTile(Coord c)
    {
        MapTileShellBase shell;
        if (shells.TryGetValue(c, out shell))
        {
            RecycleShell(shell);
            shells.Remove(c);
        }
        string prefab = ShellPrefab(c.x, c.y, new MapTileVO());
        if (prefab != null)
        {
            AddShell(c, prefab);
        }
    }

    public void ShowCityBrokenEffect(RpCityBroken data)
    {
        // The report's coordinates are cast to int to match the shell keys.
        Coord c = new Coord((int)data.x, (int)data.y);
        RecreateSingleTile(c);
        MapTileShellBase shell;
        // The broken effect plays only if the rebuilt tile got a city shell.
        if (shells.TryGetValue(c, out shell) && shell is MapTileShellCity)
        {
            ((MapTileShellCity)shell).ShowCityBroken();
        }
    }

    /// <summary>
    /// Shows the battle effect on the tiles where a battle is going on, and the collecting effect
    /// on the fields being gathered.
    /// </summary>
    public void RefreshTileEffects()
    {
        foreach (var pair in shells)
        {
            if (pair.Value == null)
            {
                continue;
            }
            // Effects are set both ways on every call, so a battle that has ended loses its
            // effect.
            if (App.ProxyMgr.MarchProxy.IsInBattle(pair.Key))
            {
                pair.Value.ShowBattlingEffect();
            }
            else
            {
                pair.Value.RmBattlingEffect();
            }
            RefreshCollectingEffect(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// A resource field with an owner, or a super resource with members, is being gathered.
    /// </summary>
    void RefreshCollectingEffect(Coord c, MapTileShellBase shell)
    {
        // td may be null; every branch below checks it before reading its fields.
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c.x, c.y);
        var resource = shell as MapTileShellResource;
        if (resource != null)
        {
            // No tile data, no resource data or no owner all count as not being gathered.
            ResourceTileOwner owner = td != null && td.resourceData != null ? td.resourceData.owner : null;
            if (owner != null)
            {
                resource.ShowCollectingEffect(TempRelationFunc.GetRelation(owner.playerId, owner.allianceId, owner.playerCamp), td.resourceData.resourceType);
            }
            else
            {
                resource.HideCollectingEffect();
            }
        }
        var superResource = shell as MapTileSuperResourceShell;
        if (superResource != null)
        {
            // Without super resource data the shell gets only its coordinate.
            if (td != null && td.superResourceData != null)
            {
                superResource.SetData(c, td.superResourceData);
            }
            else
            {
                superResource.SetData(c);
            }
            // An empty member list counts as not being gathered.
            if (td != null && td.superResourceData != null && td.superResourceData.members.Count > 0)
            {
                superResource.ShowCollectEffect();
            }
            else
            {
                superResource.HideCollectEffect();
            }
        }
    }

    /// <summary>
    /// Cooldowns are only shown inside SetShellData, so a full data update re-checks every PVE and
    /// super PVE shell.
    /// </summary>
    public void RefreshPVECooldown()
    {
        OnMapDataUpdate();
    }

    public void OnMapShowState(MapView.MapShowState state, float processRate)
    {
        foreach (var shell in shells.Values)
        {
            if (shell != null)
            {
                shell.SetMapShowState(state, processRate);
            }
        }
    }

    public void SetPitch(float angle)
    {
        // Stored so shells added later take the same angle.
        pitch = angle;
        foreach (var shell in shells.Values)
        {
            if (shell != null)
            {
                shell.SetPitch(angle);
            }
        }
    }

    public void SetCameraPos(Vector3 forward, Vector3 pos)
    {
        // Stored for shells added later, as in AddShell.
        cameraForward = forward;
        cameraPos = pos;
        foreach (var shell in shells.Values)
        {
            if (shell != null)
            {
                shell.SetMapCameraForwardAndPos(forward, pos);
            }
        }
    }

    /// <summary>
    /// Takes the territory tiles (and their colours) of this block.
    /// </summary>
    public void UpdateTerritoryShade()
    {
        territoryShade.Clear();
        List<CoordWithColor> list;
        // Blocks are numbered row by row: if BLOCKS_PER_ROW were 32, sub-map (2, 1) would be block
        // 1 * 32 + 2 = 34.
        uint blockId = (uint)(subY * MapBlockData.BLOCKS_PER_ROW + subX);
        // With no cache entry the shade stays empty.
        if (App.ProxyMgr.MapProxy.territoryData.tileTerritoryCoordDataCache.TryGetValue(blockId, out list))
        {
            territoryShade.AddRange(list);
        }
    }

    /// <summary>
    /// The shell prefab a tile needs; null for an empty tile.
    /// </summary>
    string ShellPrefab(int x, int y, MapTileVO vo)
    {
        // Server data is checked in a fixed order, so a tile with both city and resource data gets
        // the city shell.
        TileData td = App.ProxyMgr.MapProxy.GetTileData(x, y);
        if (td != null)
        {
            if (td.cityData != null) return MapPrefabDef.MAP_TILE_SHELL_CITY;
            if (td.resourceData != null) return MapPrefabDef.MAP_TILE_SHELL_RESOURCE;
            if (td.mapBuffData != null) return MapPrefabDef.MAP_TILE_SHELL_BUFF;
            if (td.treasureData != null) return MapPrefabDef.MAP_TILE_SHELL_TREASURE;
            if (td.allianceBossData != null) return MapPrefabDef.MAP_TILE_SHELL_ALLIANCEBOSS;
            if (td.allianceTerritoryData != null) return MapPrefabDef.MAP_TILE_TERRITORY;
            if (td.bossPveData != null) return MapPrefabDef.MAP_TILE_PVE_BOSS;
        }
        // Only when no server data chose a prefab does the layout tile decide.
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(x, y, vo);
        if (tile == null)
        {
            return null;
        }
        switch (tile.type)
        {
            case MapTileType.PVE:
                // Levels up to 10, 11 to 20, and anything above 20; e.g. level 25 gives the 21To30
                // prefab.
                return tile.pveLevel <= 10 ? MapPrefabDef.MAP_TILE_PVE_1To10
                    : tile.pveLevel <= 20 ? MapPrefabDef.MAP_TILE_PVE_11To20 : MapPrefabDef.MAP_TILE_PVE_21To30;
            case MapTileType.SuperPVE:
                return MapPrefabDef.MAP_TILE_SUPERPVE;
            case MapTileType.Stronghold:
                return MapPrefabDef.MAP_TILE_SHELL_STRONGHOLD;
            case MapTileType.SuperResource:
                // The resource type comes from server data when present, otherwise from tile.camp1
                // cast to ResourceType; any other type gets no shell.
                switch (td != null && td.superResourceData != null ? td.superResourceData.resourceType : (ResourceType)tile.camp1)
                {
                    case ResourceType.RES_FOOD:
                        return MapPrefabDef.MAP_TILE_SUPER_RESOURCE_FOOD;
                    case ResourceType.RES_WOOD:
                        return MapPrefabDef.MAP_TILE_SUPER_RESOURCE_WOOD;
                    case ResourceType.RES_SILVER:
                        return MapPrefabDef.MAP_TILE_SUPER_RESOURCE_SILVER;
                    default:
                        return null;
                }
            default:
                return null;
        }
    }

    void AddShell(Coord c, string prefab)
    {
        // If the pool gives nothing or an object without a shell, the tile stays unshelled and is
        // tried again on the next OnMapDataUpdate, since it is not in shells.
        GameObject go = ObjectPoolManager.Instance().GetObject(prefab);
        MapTileShellBase shell = go != null ? go.GetComponent<MapTileShellBase>() : null;
        if (shell == null)
        {
            return;
        }
        Utils.AddChild(gameObject, go, false, true);
        go.transform.position = layout.HexCenter(c);
        shell.coord = c;
        shell.prefab_name = prefab;
        shell.IsInUse = true;
        // New shells take the stored pitch and camera values so they match shells added earlier.
        shell.SetPitch(pitch);
        shell.SetMapCameraForwardAndPos(cameraForward, cameraPos);
        // Registered before its init and data calls.
        shells[c] = shell;
        if (shell is MapTileStrongholdShell)
        {
            ((MapTileStrongholdShell)shell).InitTile();
        }
        if (shell is MapTileAllianceFlagShell)
        {
            ((MapTileAllianceFlagShell)shell).Init();
        }
        // isNew true marks the first data for this shell.
        SetShellData(c, shell, true);
    }

    /// <summary>
    /// Gives a shell its tile's data through its own setter; isNew for a shell just added. A city gets
    /// its model part (by camp and level) before its data, which the part takes too.
    /// </summary>
    void SetShellData(Coord c, MapTileShellBase shell, bool isNew)
    {
        // Several branches below read td without a null check, so the tile data must still be
        // there when they run.
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c.x, c.y);
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(c.x, c.y, new MapTileVO());
        ulong endAt;
        if (shell is MapTileShellCity)
        {
            MapCity city = td.cityData;
            // The part key is derived from camp and level; the part is swapped only when the key
            // changes, e.g. after a level change, and otherwise stays attached.
            uint key = MapPrefabDef.GetMapTileCityPfbKey(city.camp, city.cityLevel);
            if (shell.PartKey != key)
            {
                shell.RecyclePart();
                shell.AttachPart(ObjectPoolManager.Instance().GetObject(MapPrefabDef.GetMapTileCityPfbName(city.camp, city.cityLevel)));
                shell.PartKey = key;
            }
            ((MapTileShellCity)shell).SetData(city.cityName, city, city.satelliteCities, city.cityLevel, city.camp, city.defenseUntil,
                TempRelationFunc.GetRelation(city.playerId, city.allianceId, city.camp), city.placedFlagAlliance, city.allianceTag, city.allianceFlag);
        }
        else if (shell is MapTileShellResource)
        {
            ((MapTileShellResource)shell).SetResourceInfo(td.resourceData.resourceType);
        }
        else if (shell is MapTileShellPVE)
        {
            ((MapTileShellPVE)shell).SetCamp(tile.campType);
            // endAt is set by IsInCoolDown and used only when it returns true.
            if (App.ProxyMgr.RaidRecordProxy.IsInCoolDown(tile.type, (uint)c.x, (uint)c.y, tile.pveLevel, out endAt))
            {
                ((MapTileShellPVE)shell).ShowRuinCooldown(endAt);
            }
        }
        else if (shell is MapTileShellSuperPVE)
        {
            ((MapTileShellSuperPVE)shell).SetCamp(tile.campType);
            if (App.ProxyMgr.RaidRecordProxy.IsInCoolDown(tile.type, (uint)c.x, (uint)c.y, tile.pveLevel, out endAt))
            {
                ((MapTileShellSuperPVE)shell).ShowRuinCooldown(endAt);
            }
        }
        else if (shell is MapTileTreasureShell)
        {
            ((MapTileTreasureShell)shell).Init(td.treasureData);
        }
        else if (shell is MapTileTerritoryShell)
        {
            ((MapTileTerritoryShell)shell).SetTerrData(td.allianceTerritoryData);
        }
        else if (shell is MapTileAllianceStrongholdShell)
        {
            ((MapTileAllianceStrongholdShell)shell).SetTerrData(td.allianceTerritoryData);
        }
        else if (shell is MapTileAllianceFlagShell)
        {
            ((MapTileAllianceFlagShell)shell).SetTerrData(td.allianceTerritoryData);
        }
        else if (shell is MapTileShellBuff)
        {
            ((MapTileShellBuff)shell).SetData();
        }
        else if (shell is MapTileShellPVEBoss)
        {
            ((MapTileShellPVEBoss)shell).SetData(td.bossPveData, isNew);
        }
    }

    void RecycleShell(MapTileShellBase shell)
    {
        // Skips destroyed or missing shells.
        if (shell == null)
        {
            return;
        }
        // The shell is marked unused and told to reset before it goes back under the prefab name
        // AddShell gave it.
        shell.IsInUse = false;
        shell.OnRecycle();
        ObjectPoolManager.Instance().ReturnObject(shell.prefab_name, shell.gameObject);
    }
}
