/*
 * Sends city-war march and tile-detail requests over App.SocketMgr, republishes tile-detail
 * responses through App.EventMgr, and builds team models both for picking a player team and for
 * showing a map defender. Network listeners are added in DoInit and removed in DoDestroy, so
 * OnRpTileDetailInfo only fires between those two calls. The team-picking helpers read shared
 * march, march-team and map state from other proxies. The two PvE builders instead fill a fresh
 * MarchTeam from game-data rows.
 */
using System;
using common;
using proto_structs;

public class CityWarProxy : Proxy
{
	public CityWarProxy() {
	}

	public override void DoInit() =>
		RegisterNetworkHandlers();

	public override void DoDestroy() =>
		UnRegisterNetworkHandlers();

	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(ResponseId.TILE_DETAILS_INFO, OnRpTileDetailInfo);
	}

	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(ResponseId.TILE_DETAILS_INFO, OnRpTileDetailInfo);
	}

	#region Network request handler methods
	/// <summary>
	/// Marches to a city-war tile. It differs from RequestBuffMapMarch only in the request id it
	/// sends.
	/// </summary>
	public void RequestMarch(uint x, uint y, string marchTeamId, SocketMgr.SuccessCallback cb)
	{
		var rq = RequestVO.Create<RqCityWarMarch>();
		rq.toX = x;
		rq.toY = y;
		rq.marchTeamId = marchTeamId;
		App.SocketMgr.SendProto(RequestId.H_PUT_CREATE_CITYWAR_TILE_MARCH, rq.rqData.seqNum, rq, true, cb, null);
	}

	public void RequestBuffMapMarch(uint x, uint y, string marchTeamId, SocketMgr.SuccessCallback cb)
	{
		var rq = RequestVO.Create<RqCityWarMarch>();
		rq.toX = x;
		rq.toY = y;
		rq.marchTeamId = marchTeamId;
		App.SocketMgr.SendProto(RequestId.H_PUT_CREATE_CITYWAR_BUFF_MARCH, rq.rqData.seqNum, rq, true, cb, null);
	}

	/// <summary>
	/// The callback defaults to null. Listeners of EventId.CityWarTileDetailInfo get the data
	/// whenever a TILE_DETAILS_INFO response is handled.
	/// </summary>
	public void RequestTileDetailInfo(uint x, uint y, SocketMgr.SuccessCallback cb = null)
	{
		var rq = RequestVO.Create<RqTile>();
		rq.x = x;
		rq.y = y;
		App.SocketMgr.SendProto(RequestId.H_GET_TILE_DETAILS_INFO, rq.rqData.seqNum, rq, true, cb, null); 
	}

	#endregion

	#region Network response handler methods

	public void OnRpTileDetailInfo(System.Object vo)
	{
		var rp = vo as RpTileDetailsInfo;
		// A payload that is not an RpTileDetailsInfo is dropped without posting anything.
		if (rp != null) {
			App.EventMgr.Post(EventId.CityWarTileDetailInfo, rp);
		}			
	}

	#endregion

	/// <summary>
	/// Returns the first team, in MarchTeamProxy's list order, that has troops and is either idle
	/// or reinforcing a march to a capital tile at coordinates other than (x, y). Returns null when
	/// no team qualifies.
	/// </summary>
	public MarchTeam GetCityWarAvailableTeamBySpotPosition(int x, int y)
	{
		// 获得可用队伍加入城市战的隊伍的话，
		// 1. 必須是空閒狀態
		// 2. or, 在主城或首都建築據點或聯盟城鎮或要塞駐紮的增援隊伍
		//		2.1 如果在要塞和聯盟城鎮，要檢查是否是城市戰目標揪團
		foreach(var marchTeam in App.ProxyMgr.MarchTeamProxy.marchTeamList.marchTeam) {
			// Team 必须有兵
			bool hasTroop = false;
			// A team with no generals, or whose generals' unitQty values sum to zero, is never
			// returned.
			if (marchTeam.generalList.Count > 0) {
				UInt64 totalTroop = 0;
				foreach (var general in marchTeam.generalList) {
					totalTroop += general.unitQty;
				}
				hasTroop = (totalTroop != 0);
			}

			bool isSameSpot = false;
			if (IsMarchTeamInCapital(marchTeam))  {
				var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
				if (march != null) {
					// isSameSpot becomes true only when the march destination differs from (x, y).
					// A reinforcing team at this very spot, or one whose march does not end on a
					// capital tile, is therefore excluded.
					isSameSpot = !((int)march.dst.x == x && (int)march.dst.y == y);
				}
			}

			if (MarchTeamProxy.IsTeamInIdle(marchTeam.status) || ((marchTeam.status == MarchTeamStatus.TEAM_REINFORCE) && isSameSpot)) {
				// 有兵的才可以丟進申請加入
				if (hasTroop) {
					return marchTeam;
				}
			}
		}

		return null;
	}

	public bool IsMarchTeamInCapital(MarchTeam marchTeam) 
	{
		var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
		if (march != null) {
			var tile = App.ProxyMgr.MapProxy.GetTile(new Coord((int)march.dst.x, (int)(march.dst.y)));
			if (tile != null) {
				// The tile counts as a capital only when its type code equals 5. A team with no
				// march, or a tile that is not loaded, gives false.
				return tile.GetTileType() == 5;
			}
		}

		return false;
	}

	/// <summary>
	/// Builds a display-only defender team for a buff tile from its citywar_buff_tile row. An
	/// unknown buffId yields an empty MarchTeam rather than null.
	/// </summary>
	public MarchTeam GetBuffTilePveTeam(MapBuff mbuff)
	{
		string buffId = mbuff.buffId;
		GDSKit.citywar_buff_tile buffGDS = GDSKit.citywar_buff_tile.GetInstance(buffId);
		if (buffGDS == null) {
			return new MarchTeam();
		}

		MarchTeam marchTeam = new MarchTeam();

		var squad = buffGDS.squad;
		var positionList = buffGDS.positions;
		for (var i = 0; i < squad.Length; i++) {
			var general = new General();
			general.name = squad[i].general_name;
			general.level = squad[i].general_level;
			general.unitType = squad[i].troop_name;
			general.unitQty = (UInt64)squad[i].troop_quantity;
			// positions is read at the same index as squad, so it must hold at least as many
			// entries as squad.
			general.teamPosition = positionList[i];
			marchTeam.generalList.Add(general);
		}

		// 算出戰力
		marchTeam.power = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(marchTeam, true); 


		// 把unitType 中 t 和 _ 去掉
		for (var i = 0; i < marchTeam.generalList.Count; i++) {
			// Runs after power is computed, so GetPowerByMarchTeam sees the raw troop_name. For a
			// 10-character name, unitType keeps characters 4 through 8 and unitLevel parses the
			// last character. A name shorter than 5 characters makes Substring throw, and a
			// non-digit last character makes Int32.Parse throw.
			var general = marchTeam.generalList[i];
			var unit_origin = general.unitType;
			general.unitType = unit_origin.Substring(4, unit_origin.Length - 5);
			general.unitLevel = Int32.Parse(unit_origin.Substring(unit_origin.Length - 1, 1));
		}

		return marchTeam;
	}

	/// <summary>
	/// Builds the defender the same way from the citywar_tile row, but takes power from the map's
	/// monsterPower instead of computing it.
	/// </summary>
	public MarchTeam GetCapitalTilePveTeam(MapCityWarCapital capitalData)
	{
		GDSKit.citywar_tile capitalGDS = GDSKit.citywar_tile.GetInstance(capitalData.tileId);
		if (capitalGDS == null) {
			return new MarchTeam();
		}

		MarchTeam marchTeam = new MarchTeam();

		var squad = capitalGDS.squad;
		var positionList = capitalGDS.positions;
		for (var i = 0; i < squad.Length; i++) {
			var general = new General();
			general.name = squad[i].general_name;
			general.level = squad[i].general_level;
			general.unitType = squad[i].troop_name;
			general.unitQty = (UInt64)squad[i].troop_quantity;
			general.teamPosition = positionList[i];
			marchTeam.generalList.Add(general);
		}

		marchTeam.power = capitalData.monsterPower;

		for (var i = 0; i < marchTeam.generalList.Count; i++) {
			var general = marchTeam.generalList[i];
			var unit_origin = general.unitType;
			// Uses the same trimming as the buff-tile team, with the same length and digit
			// requirements.
			general.unitType = unit_origin.Substring(4, unit_origin.Length - 5);
			general.unitLevel = Int32.Parse(unit_origin.Substring(unit_origin.Length - 1, 1));
		}

		return marchTeam;
	}

}
