using System.Collections.Generic;
using proto_structs;

/// <summary>
/// The server's dynamic data for one block of 16 x 16 tiles (one RpMap), indexed by tile. The
/// 512 x 512 map has 32 x 32 blocks; block id = subMapY * 32 + subMapX.
/// </summary>
public class MapBlockData
{
    public const int BLOCK_TILES = 16;
    public const int BLOCKS_PER_ROW = 512 / BLOCK_TILES;

    private uint blockId;
    private long lastUpdateAt;
    private Dictionary<Coord, TileData> tileDatas = new Dictionary<Coord, TileData>();

    public uint BlockId
    {
        get { return blockId; }
    }

    public long LastUpdateAt
    {
        get { return lastUpdateAt; }
    }

    public static uint TileCoord2BlockId(int x, int y)
    {
        int subX = x >= 0 ? x / BLOCK_TILES : (x - BLOCK_TILES + 1) / BLOCK_TILES;
        int subY = y >= 0 ? y / BLOCK_TILES : (y - BLOCK_TILES + 1) / BLOCK_TILES;
        return (uint)(subY * BLOCKS_PER_ROW + subX);
    }

    public static Coord BlockId2SubMapCoord(uint blockId)
    {
        return new Coord((int)(blockId % BLOCKS_PER_ROW), (int)(blockId / BLOCKS_PER_ROW));
    }

    /// <summary>
    /// A block without data, for lookups before any reply arrived.
    /// </summary>
    public static MapBlockData CreateDummyBlock()
    {
        return new MapBlockData();
    }

    public static MapBlockData CreateDataBlock(RpMap proto)
    {
        var block = new MapBlockData();
        block.blockId = proto.blockId;
        block.lastUpdateAt = proto.lastUpdatedAt;
        foreach (var d in proto.mapCities) block.Tile(d.x, d.y).cityData = d;
        foreach (var d in proto.mapResources) block.Tile(d.x, d.y).resourceData = d;
        foreach (var d in proto.mapBuffs) block.Tile(d.x, d.y).mapBuffData = d;
        foreach (var d in proto.mapCityWarCapitals) block.Tile(d.x, d.y).captialData = d;
        foreach (var d in proto.mapBossSummonStrongHolds) block.Tile(d.x, d.y).allianceBossData = d;
        foreach (var d in proto.mapTreasures) block.Tile(d.x, d.y).treasureData = d;
        foreach (var d in proto.mapAllianceTerritories) block.Tile(d.terr.x, d.terr.y).allianceTerritoryData = d;
        foreach (var d in proto.mapSuperResources) block.Tile(d.x, d.y).superResourceData = d;
        foreach (var d in proto.mapBossPve) block.Tile(d.x, d.y).bossPveData = d;
        return block;
    }

    /// <summary>
    /// Replaces one tile's data with a single-tile reply (RpMapTile); a reply with nothing on the
    /// tile empties it.
    /// </summary>
    public void UpdateTile(RpMapTile proto)
    {
        var c = new Coord((int)proto.x, (int)proto.y);
        tileDatas.Remove(c);
        TileData td = new TileData();
        td.cityData = proto.mapCity;
        td.resourceData = proto.mapResource;
        td.allianceTerritoryData = proto.mapAllianceTerritory;
        td.treasureData = proto.mapTreasure;
        td.allianceBossData = proto.mapBossSummonStrongHold;
        td.bossPveData = proto.mapBossPve;
        if (td.cityData != null || td.resourceData != null || td.allianceTerritoryData != null
            || td.treasureData != null || td.allianceBossData != null || td.bossPveData != null)
        {
            tileDatas.Add(c, td);
        }
    }

    /// <summary>
    /// Null when nothing stands on the tile.
    /// </summary>
    public TileData GetTileData(int x, int y)
    {
        TileData td;
        tileDatas.TryGetValue(new Coord(x, y), out td);
        return td;
    }

    private TileData Tile(uint x, uint y)
    {
        var c = new Coord((int)x, (int)y);
        TileData td;
        if (!tileDatas.TryGetValue(c, out td))
        {
            td = new TileData();
            tileDatas.Add(c, td);
        }
        return td;
    }
}
