using UnityEngine;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// Holds at most CACHE_SIZE map blocks keyed by block id, plus the last block read so repeated
/// lookups within one block skip the cache.
/// </summary>
public class MapDataCache
{
    /// <summary>
    /// 每个区域缓存
    /// </summary>
    public const int CACHE_SIZE = 20;
    private MapBlockData hotSpot; /// the latest fetch block
    private LatestifyCache<uint, MapBlockData> cache = new LatestifyCache< uint, MapBlockData>(CACHE_SIZE);

    private MapBlockData dummyBlock = MapBlockData.CreateDummyBlock();
    

    public TileData GetTileData(int x, int y)
    {
        uint blockId = MapBlockData.TileCoord2BlockId(x, y);
		RpCity player_city = App.ProxyMgr.CityProxy.city;
		// The player's own city is checked before any cache lookup, so it is built from the
		// proxies even when its block is not loaded.
		if (x == (int)App.ProxyMgr.CityProxy.city.x && y == (int)App.ProxyMgr.CityProxy.city.y) {
			return GetSelfCityTile();
		}
		MapBlockData blockData = null;
        if (hotSpot != null && hotSpot.BlockId == blockId) {
            blockData = hotSpot;
        }else {
            blockData = cache.Fetch(blockId);
            // A null result is stored too; the null check above then makes the next call fetch
            // again.
            hotSpot = blockData;
        }

        //If this block is not in cache, return null.
        //else return tile data in requested block.
        // tileDatas is null or x,y not in this mapblockdata means there's no such tile at this coordinate (empty place)
        return blockData != null ? blockData.GetTileData(x, y): null;
    }
    /// <summary>
    ///  Returns MapBlockData of given MapBlockId, 
    ///  and returns null if not in local cache.
    /// </summary>
    public MapBlockData GetBlockData(uint blockId)
    {
        return cache.Fetch(blockId);
    }

    /// <summary>
    /// This method will be called when ever map data is received from server.
    /// Usually when loading World Scene, or moving camera around various of blocks.
    /// When overflow CACHE_SIZE, it will delete old chunk of map data first.
    /// </summary>
    public void AddRawMapData(RpMap proto)
    {
        MapBlockData insertBlock = MapBlockData.CreateDataBlock(proto);
        cache.Fill(insertBlock.BlockId, insertBlock);
        // Without this, a block refilled under the same id would still be served from the old
        // object.
        hotSpot = null; /// not particular sure which block is hotter, invalidate the hotspot.
    }

	/// <summary>
	/// Builds a new tile on every call; only the placed flag and camp are taken from the cached
	/// tile.
	/// </summary>
	private TileData GetSelfCityTile()
	{
		RpCity playerCity = App.ProxyMgr.CityProxy.city;
		TileData data = new TileData ();
		data.cityData = new MapCity ();
		Dictionary<string, object> param = new Dictionary<string, object> ();
		param.Add ("playerName", App.ProxyMgr.PlayerProxy.player.name);
		data.cityData.cityName = DI18n.T ("common.players-city-name", param);
		data.cityData.playerIcon = App.ProxyMgr.PlayerProxy.player.icon;
		data.cityData.x = playerCity.x;
		data.cityData.y = playerCity.y;
		data.cityData.cityLevel = App.ProxyMgr.CityProxy.GetBuilding (BuildingType.Fortress.ToString ()).level;
		data.cityData.defenseUntil = playerCity.defenseUntil;
		data.cityData.satelliteCities.AddRange (App.ProxyMgr.CityProxy.city.satelliteCities);
		data.cityData.camp = App.ProxyMgr.PlayerProxy.player.campType;

		RpPlayer player = App.ProxyMgr.PlayerProxy.player;
		data.cityData.playerId = player.id;
		data.cityData.playerName = player.name;
		data.cityData.playerLevel = player.level;
		// Alliance fields keep their defaults when there is no alliance or its info is not loaded
		// yet.
		if (App.ProxyMgr.AllianceProxy.HasAlliance ()) {
			AllianceInfo allianceInfo = App.ProxyMgr.AllianceProxy.allianceInfo;
			if (allianceInfo != null) {
				data.cityData.allianceId = allianceInfo.id;
				data.cityData.allianceName = allianceInfo.name;
				data.cityData.allianceTag = allianceInfo.tag;
				data.cityData.allianceFlag = allianceInfo.flag;
			}
		}

		//添加领土旗子、城市状态
		uint blockId = MapBlockData.TileCoord2BlockId((int)playerCity.x, (int)playerCity.y);
		// Reads the cache directly and leaves hotSpot unchanged.
		MapBlockData blockData = cache.Fetch(blockId);
		if (blockData != null) {
			TileData td = blockData.GetTileData ((int)playerCity.x, (int)playerCity.y);
			if (td != null) {
				data.cityData.placedFlagAlliance = td.cityData.placedFlagAlliance;
				// Replaces the player's campType set above whenever the cached block holds this
				// tile.
				data.cityData.camp = td.cityData.camp;
			}
		}

		data.cityData.cityStatus = playerCity.cityStatus;
		data.cityData.curCityDefenceVal = playerCity.curCityDefenceVal;
		data.cityData.maxCityDefenceVal = playerCity.maxCityDefenceVal;
		data.cityData.recoverAt = playerCity.recoverAt;
		return data;
	}
}
