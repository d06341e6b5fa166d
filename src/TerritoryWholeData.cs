/*
 * Caches territory buildings per map block and folds them into per-alliance coordinate data used
 * for placement checks and border and shading rendering. UpdateTerritoryCacheData diffs a block's
 * fresh building list against the cached one and applies additions and removals of completed
 * ("built") and unfinished ("building") entries to the TerritoryAllianceData of each alliance id,
 * then refreshes border data and, when the alliance_stripe_swith parameter is 1, the shading of
 * in-use sub map views. AddTileTerritoryCoord and DeleteTileTerritoryCoord keep per-block lists of
 * coloured tiles under the same switch. The query methods combine MapProxy tile info with the
 * alliance coordinate sets, and the build panel calls them through MapProxy.territoryData.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GDSKit;
using proto_structs;

public class TerritoryWholeData
{
	/// <summary>
	/// Keyed by block id; each list holds only buildings whose position maps to that block and is
	/// replaced whole when the block changes.
	/// </summary>
	public Dictionary<uint, List<TerritoryBuildBase>> territoryDataCache = new Dictionary<uint, List<TerritoryBuildBase>> ();
	/// <summary>
	/// Keyed by alliance id; entries are created on first use and never removed here.
	/// </summary>
	public Dictionary<string, TerritoryAllianceData> territoryAllianceDataList = new Dictionary<string, TerritoryAllianceData> ();
	/// <summary>
	/// Keyed by the block id of each tile; filled only while the stripe switch is on.
	/// </summary>
	public Dictionary<uint, List<CoordWithColor>> tileTerritoryCoordDataCache = new Dictionary<uint, List<CoordWithColor>> ();
	public TerritoryWholeData ()
	{

	}


	public void UpdateTerritoryCacheData (uint blockId, List<TerritoryBuildBase> sourceBuildList)
	{

		// A block seen for the first time diffs against an empty list, so every building in it
		// counts as added.
		if (territoryDataCache.ContainsKey (blockId) == false) {
			List<TerritoryBuildBase> newBlockList = new List<TerritoryBuildBase> ();
			territoryDataCache [blockId] = newBlockList;
		}

		// The source list may span several blocks; only buildings whose position maps to blockId
		// are kept for this block.
		List<TerritoryBuildBase> targetBlockBuildList = new List<TerritoryBuildBase> ();
		for (int i = 0; i < sourceBuildList.Count; i++) {
			if (MapBlockData.TileCoord2BlockId (sourceBuildList [i].pos.x, sourceBuildList [i].pos.y) == blockId) {
				targetBlockBuildList.Add (sourceBuildList [i]);
			}
		}

		//目标数据中未记录旧数据，则需要抹除
		//目标数据中新增了新数据，需要添加
		//目标数据中有旧数据，但状态不同，需要刷新

		List<TerritoryBuildBase> oldBlockBuildList = territoryDataCache [blockId];
		List<int> addCfmBuiltList = new List<int> ();
		List<int> delCfmBuiltList = new List<int> ();
		List<int> addBuildingList = new List<int> ();
		List<int> delBuildingList = new List<int> ();

		// Membership uses the element type's Equals; an old entry missing from the new list is
		// removed from the built or building set according to its own complete flag.
		for (int i = 0, n = oldBlockBuildList.Count; i < n; i++) {
			TerritoryBuildBase oldBuild = oldBlockBuildList [i];
			if (targetBlockBuildList.Contains (oldBuild) == false) {
				if (oldBuild.complete) {
					delCfmBuiltList.Add (i);
				} else {
					delBuildingList.Add (i);
				}
				continue;
			}

			// An old entry still present but unfinished is matched to its new copy by position; if
			// the new copy is complete, the entry is queued in both the building-removal and
			// built-addition lists.
			if (oldBuild.complete == false) {
				TerritoryBuildBase targetbuild = targetBlockBuildList.Find ((TerritoryBuildBase newBuild) => {
					return oldBuild.pos == newBuild.pos;
				});

				if (targetbuild.complete == true) {
					delBuildingList.Add (i);
					addCfmBuiltList.Add (i);
				}
			}
		}

		// New entries not in the old list are queued for addition to the built or building set by
		// their complete flag.
		for (int i = 0, n = targetBlockBuildList.Count; i < n; i++) {
			TerritoryBuildBase newBuild = targetBlockBuildList [i];
			if (oldBlockBuildList.Contains (newBuild) == false) {
				if (newBuild.complete) {
					addCfmBuiltList.Add (i);
				} else {
					addBuildingList.Add (i);
				}
			}
		}

		// An unchanged block leaves the alliance data, borders, cache and shading untouched.
		if (addCfmBuiltList.Count == 0 && addBuildingList.Count == 0 && delCfmBuiltList.Count == 0 && delBuildingList.Count == 0) {
			return;
		}

		//处理addCfmBuiltList
		for (int i = 0; i < addCfmBuiltList.Count; i++) {
			TerritoryBuildBase buildData = targetBlockBuildList [addCfmBuiltList [i]];
			if (territoryAllianceDataList.ContainsKey (buildData.allianceID) == false) {
				territoryAllianceDataList [buildData.allianceID] = new TerritoryAllianceData ();
			}
			territoryAllianceDataList [buildData.allianceID].AddBuiltInfo (buildData);
		}

		//处理delCfmBuiltList
		for (int i = 0; i < delCfmBuiltList.Count; i++) {
			// Removal indices point into the old list, which is why the cache is replaced only
			// after all four passes.
			TerritoryBuildBase buildData = oldBlockBuildList [delCfmBuiltList [i]];
			if (territoryAllianceDataList.ContainsKey (buildData.allianceID) == false) {
				territoryAllianceDataList [buildData.allianceID] = new TerritoryAllianceData ();
			}
			territoryAllianceDataList [buildData.allianceID].RemoveBuiltInfo (buildData);
		}

		//处理addBuildingList
		for (int i = 0; i < addBuildingList.Count; i++) {
			TerritoryBuildBase buildData = targetBlockBuildList [addBuildingList [i]];
			if (territoryAllianceDataList.ContainsKey (buildData.allianceID) == false) {
				territoryAllianceDataList [buildData.allianceID] = new TerritoryAllianceData ();
			}
			territoryAllianceDataList [buildData.allianceID].AddBuildingInfo (buildData);
		}

		//处理delBuildingList
		for (int i = 0; i < delBuildingList.Count; i++) {
			TerritoryBuildBase buildData = oldBlockBuildList [delBuildingList [i]];
			if (territoryAllianceDataList.ContainsKey (buildData.allianceID) == false) {
				territoryAllianceDataList [buildData.allianceID] = new TerritoryAllianceData ();
			}
			territoryAllianceDataList [buildData.allianceID].RemoveBuildingInfo (buildData);
		}
			
		// Border data is recomputed for every alliance, not only those touched by this block.
		updateBlockTerritoryBorderRenderData ();

		territoryDataCache [blockId] = targetBlockBuildList;

		if (App.SceneMgr.IsInMapScene) {
			// Shading is refreshed only in the map scene, only when the stripe parameter exists
			// and equals 1, and only for sub map views in use.
			if (GDSKit.parameter.HasInstance ("alliance_stripe_swith") && Convert.ToInt32 (GDSKit.parameter.GetInstance ("alliance_stripe_swith").parameter_value) == 1) {
				var subMapViews = MapView.Current.Lod0.CurSubMapViews;
				foreach (var item in subMapViews.Values) {
					if (item.inUse) {
						item.UpdateTerritoryShade ();
					}
				}
			}
		}

	}

	/// <summary>
	/// Does nothing when the stripe parameter is missing or 0; otherwise appends one entry per
	/// coordinate to its block's list without checking for duplicates, so adding a tile twice
	/// stores it twice.
	/// </summary>
	public void AddTileTerritoryCoord (HashSet<Coord> coordSet, Color color, bool isSelf)
	{
		if (GDSKit.parameter.HasInstance ("alliance_stripe_swith") == false) {
			return;
		}
		if (Convert.ToInt32 (GDSKit.parameter.GetInstance ("alliance_stripe_swith").parameter_value) == 0) {
			return;
		} else {
			var enu = coordSet.GetEnumerator ();
			while (enu.MoveNext ()) {
				Coord tmp = enu.Current;
				uint blockId = MapBlockData.TileCoord2BlockId (tmp.x, tmp.y);
				if (tileTerritoryCoordDataCache.ContainsKey (blockId) == false) {
					tileTerritoryCoordDataCache [blockId] = new List<CoordWithColor> ();
				}
				CoordWithColor cwc = new CoordWithColor ();
				cwc.coord = tmp;
				cwc.color = color;
				cwc.isSelfAlliance = isSelf;
				tileTerritoryCoordDataCache [blockId].Add (cwc);
			}
		}
	}

	/// <summary>
	/// Removes only the first entry matching each coordinate, so one delete undoes one add; a block
	/// not yet in the cache gets an empty list and nothing is removed.
	/// </summary>
	public void DeleteTileTerritoryCoord (HashSet<Coord> coordSet)
	{
		if (GDSKit.parameter.HasInstance ("alliance_stripe_swith") == false) {
			return;
		}
		if (Convert.ToInt32 (GDSKit.parameter.GetInstance ("alliance_stripe_swith").parameter_value) == 0) {
			return;
		} else {
			var enu = coordSet.GetEnumerator ();
			while (enu.MoveNext ()) {
				Coord tmp = enu.Current;
				uint blockId = MapBlockData.TileCoord2BlockId (tmp.x, tmp.y);
				if (tileTerritoryCoordDataCache.ContainsKey (blockId) == false) {
					tileTerritoryCoordDataCache [blockId] = new List<CoordWithColor> ();
				} else {
					int index = tileTerritoryCoordDataCache [blockId].FindIndex ((CoordWithColor c) => { return c.coord == tmp; });
					if (index >= 0) {
						tileTerritoryCoordDataCache [blockId].RemoveAt (index);
					}
				}
			}
		}
	}


	/// <summary>
	/// Returns null for a null or empty id; any other id gets an entry created on demand, so the
	/// result is non-null.
	/// </summary>
	public TerritoryAllianceData GetAllianceDataByID (string allianceId)
	{
		if (string.IsNullOrEmpty (allianceId)) {
			return null;
		}

		if (territoryAllianceDataList.ContainsKey (allianceId) == false) {
			territoryAllianceDataList [allianceId] = new TerritoryAllianceData ();
		}

		return territoryAllianceDataList [allianceId];
	}

	/// <summary>
	/// Green when the tile is a free Camp tile, is not in another camp and is not in another
	/// alliance's territory; red otherwise.
	/// </summary>
	public Color GetBuildTileColor (Coord pos, string buildingType = "")
	{
		if (IsCoordInTileCanBuild (pos) == true && IsCoordInOtherCamp (pos) == false && IsTileInOtherTerritory (pos) == false) {
			return new Color (0f, 1f, 0f, 1f);
		} else {
			return new Color (1f, 0f, 0f, 1f);
		}
	}

	/// <summary>
	/// Same green and red scheme at half alpha, for the whole territory area of the building.
	/// </summary>
	public Color GetCurrentBuildTerritoryColor (Coord pos, string buildname)
	{
		bool canBuild = App.ProxyMgr.MapProxy.territoryData.IsBuildTerritoryCanBuild (pos, buildname);
		if (canBuild) {
			return new Color (0f, 1f, 0f, 0.5f);
		} else {
			return new Color (1f, 0f, 0f, 0.5f);
		}
	}

	/// <summary>
	/// A tile whose camp is 4 is never treated as another camp.
	/// </summary>
	public bool IsCoordInOtherCamp (Coord pos)
	{

		MapTileVO tileData = App.ProxyMgr.MapProxy.GetTile (pos);
		return (tileData.camp != (int)App.ProxyMgr.PlayerProxy.player.campType) && (tileData.camp != 4);
	}

	/// <summary>
	/// The alliance territory proxy is asked first about the main position and rejects it when its
	/// camp output is true; then every main and sub tile must pass IsCoordInTileCanBuild.
	/// </summary>
	public bool IsBuildTilesCanBuild (Coord mainPos, string buildingType)
	{
		List<Coord> tileList = TerritoryBuildHelper.GetMainAndSubTiles (mainPos, buildingType);
		bool result = true;
		bool camp = false;
		Coord outTile = new Coord (-1, -1);
		App.ProxyMgr.AllianceTerritoryProxy.CheckTerritorySubCoord (mainPos, out camp, out outTile);
		if (camp) {
			return false;
		}

		//CHECK IF BUILD ON NORMAL CITY TILE
		for (int i = 0; i < tileList.Count; i++) {
			if (IsCoordInTileCanBuild (tileList [i]) == false) {
				result = false;
				break;
			}
		}

		return result;
	}



	/// <summary>
	/// Buildable only when no TileData object occupies the position, a MapTileVO exists and its
	/// type is Camp.
	/// </summary>
	public bool IsCoordInTileCanBuild (Coord pos)
	{
		MapTileVO tileVo = App.ProxyMgr.MapProxy.GetTile (pos);
		TileData tileData = App.ProxyMgr.MapProxy.GetTileData (pos);
		if (tileData != null) {
			return false;
		}
		if (tileVo == null) {
			return false;
		}
		if (tileVo.type != MapTileType.Camp) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// True as soon as any main or sub tile of the building is in another camp.
	/// </summary>
	public bool IsBuildInOtherCamp (Coord pos, string buildname)
	{
		alliance_building data = alliance_building.GetInstance (buildname);
		List<Coord> tileList = TerritoryBuildHelper.GetMainAndSubTiles (pos, buildname);
		bool result = false;
		for (int i = 0; i < tileList.Count; i++) {
			if (IsCoordInOtherCamp (tileList [i])) {
				result = true;
				break;
			}
		}
		return result;
	}

	public bool IsBuildTerritoryCanBuild (Coord pos, string buildname)
	{
		return IsBuildTerritoryConectedSelfTerritory (pos, buildname) && !IsBuildTerritoryInOtherTerritory (pos, buildname);
	}

	/// <summary>
	/// A main hall always counts as connected; any other building needs at least one coordinate in
	/// its range to be in the player's alliance built set, and unfinished buildings do not count.
	/// </summary>
	public bool IsBuildTerritoryConectedSelfTerritory (Coord pos, string buildname)
	{
		if (App.ProxyMgr.AllianceTerritoryProxy.IsMainHall (buildname)) {
			return true;
		}

		alliance_building data = GDSKit.alliance_building.GetInstance (buildname);
		TerritoryAllianceData myAllianceData = GetAllianceDataByID (App.ProxyMgr.PlayerProxy.player.allianceId);
		bool result = false;
		HashSet<Coord> coordList = TerritoryBuildBase.GetCoordList (pos, data.range);
		foreach (var tmpCoord in coordList) {
			HashSet<Coord> buildList = myAllianceData.GetBuiltCoordList ();
			if (result == false && buildList.Contains (tmpCoord)) {
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses data.range - 1 where the connection check uses data.range; with range 3 the overlap
	/// test looks at GetCoordList(pos, 2) and the connection test at GetCoordList(pos, 3).
	/// </summary>
	public bool IsBuildTerritoryInOtherTerritory (Coord pos, string buildname)
	{
		alliance_building data = GDSKit.alliance_building.GetInstance (buildname);
		HashSet<Coord> coordList = TerritoryBuildBase.GetCoordList (pos, data.range - 1);

		bool result = false;
		foreach (var tmpCoord in coordList) {
			bool isOtherTerritory = IsTileInOtherTerritory (tmpCoord);
			if (result == false && isOtherTerritory) {
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Both completed and unfinished buildings of every alliance except the player's count as
	/// another territory.
	/// </summary>
	private bool IsTileInOtherTerritory (Coord pos)
	{
		var enu = territoryAllianceDataList.GetEnumerator ();
		while (enu.MoveNext ()) {
			if (enu.Current.Key == App.ProxyMgr.PlayerProxy.player.allianceId) {
				continue;
			}
			HashSet<Coord> buildList = enu.Current.Value.GetBuiltCoordList ();
			if (buildList.Contains (pos)) {
				return true;
			}
			HashSet<Coord> buildingList = enu.Current.Value.GetBuildingCoordList ();
			if (buildingList.Contains (pos)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Mirror of IsTileInOtherTerritory that looks only at the player's own alliance, again
	/// counting built and unfinished coordinates.
	/// </summary>
	public bool IsTileInMyTerritory (Coord pos)
	{
		var enu = territoryAllianceDataList.GetEnumerator ();
		while (enu.MoveNext ()) {
			if (enu.Current.Key != App.ProxyMgr.PlayerProxy.player.allianceId) {
				continue;
			}
			HashSet<Coord> buildList = enu.Current.Value.GetBuiltCoordList ();
			if (buildList.Contains (pos)) {
				return true;
			}
			HashSet<Coord> buildingList = enu.Current.Value.GetBuildingCoordList ();
			if (buildingList.Contains (pos)) {
				return true;
			}
		}
		return false;
	}

	private void updateBlockTerritoryBorderRenderData ()
	{
		var enu = territoryAllianceDataList.GetEnumerator ();
		while (enu.MoveNext ()) {
			enu.Current.Value.UpdateBorderData ();
		}
	}

	/// <summary>
	/// Expects AllianceProxy.allianceInfo to be set; without cached data for that alliance it
	/// returns before posting any event.
	/// </summary>
	public void UpdateSelfTerritoryWhenChangeFlag ()
	{
		string myAllianceId = App.ProxyMgr.AllianceProxy.allianceInfo.id;
		if (territoryAllianceDataList.ContainsKey (myAllianceId) == false) {
			return;
		}

		territoryAllianceDataList [myAllianceId].UpdateTerritoryDateWhenChangeFlag ();
		territoryAllianceDataList [myAllianceId].UpdateBorderData ();

		// Listeners hear TerritoryDataUpdate after the alliance's territory and border data have
		// been recomputed.
		App.EventMgr.Post (EventId.TerritoryDataUpdate, null);
		if (App.SceneMgr.IsInMapScene) {
			if (GDSKit.parameter.HasInstance ("alliance_stripe_swith") && Convert.ToInt32 (GDSKit.parameter.GetInstance ("alliance_stripe_swith").parameter_value) == 1) {
				var subMapViews = MapView.Current.Lod0.CurSubMapViews;
				foreach (var item in subMapViews.Values) {
					if (item.inUse) {
						item.UpdateTerritoryShade ();
					}
				}
			}
		}

	}
}
