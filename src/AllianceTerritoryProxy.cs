/*
 * Keeps the client's copy of the player's alliance territory state and answers queries about it.
 * Socket handlers registered in DoInit store the territory list, rank info and stronghold
 * troop-transition log as responses arrive. Single-territory responses patch that list, and each
 * handler posts an event so views can refresh. DoDestroy must remove the same handlers. Request
 * methods build request objects and send them, with results coming back through those handlers or
 * optional callbacks. The other helpers combine the stored list with building config, server time
 * and march data to work out construction progress, endurance, team station status and march
 * labels.
 */
using System;
using System.Collections.Generic;

using EventKit;

using GDSKit;

using proto_structs;

using UnityEngine;

using proto_structs;

public class AllianceTerritoryProxy : Proxy, IEventListener
{
	/// <summary>
	/// Numeric codes compared against alliance_building_type in building config to classify a
	/// territory type string.
	/// </summary>
	public enum TerritoryBuildType

	{
		MAIN_HALL = 1,

		FLAG = 2,

		STRONGHOLD = 3
	}

	/// <summary>
	/// Result of GetMarchTeamTerritoryStatus, describing what a reinforcing team is doing at an
	/// alliance building; None when no territory applies.
	/// </summary>
	public enum TeamStatus

	{
		None,

		Repair,

		Construnction,

		Station,

		StrongHoldStation
	}

	/// <summary>
	/// Territory type string for flags; RequestCreateTerritory sends count and index only for this
	/// type, and GetAllFlagStatus filters on it.
	/// </summary>
	public const string AllianceFlagName = "flag";

	public const string MainHallName = "main_hall";

	public const string AllianceStrongHoldType = "stronghold";

	/// <summary>
	/// (-1, -1) marks that no position has been chosen; the buildBuildingPos getter then falls back
	/// to the city coordinate.
	/// </summary>
	private Coord _buildBuildingPos = new Coord(-1, -1);

	/// <summary>
	/// Replaced whole by each list response and patched in place by single-territory responses;
	/// null until the first list arrives, which most readers check for.
	/// </summary>
	private RpAllianceTerritoryList _allianceTerritoryList;

	private RpAllianceTerritoryRankInfo _allianceTerritoryRankInfo;

	private RpAllianceStrongHoldTransitionTroopLogList _transportTroopLogList;

	private int lastHour;

	public RpAllianceTerritoryList allianceTerritoryList
	{
		get { return _allianceTerritoryList; }
	}

	public RpAllianceTerritoryRankInfo allianceTerritoryRankInfo
	{
		get { return _allianceTerritoryRankInfo; }
	}

	public Coord buildBuildingPos
	{
		get
		{
			// Either coordinate being negative counts as unset, so callers get either the chosen
			// position or the player's city.
			if (_buildBuildingPos.x < 0 || _buildBuildingPos.y < 0)
			{
				return App.ProxyMgr.CityProxy.city.Coord();
			}
			return _buildBuildingPos;
		}
		set { _buildBuildingPos = value; }
	}

	public RpAllianceStrongHoldTransitionTroopLogList tranportTroopLogList
	{
		get { return _transportTroopLogList; }
	}

	public override void DoInit()
	{
		// Every listener added here has a matching removal in DoDestroy; a handler added without
		// its removal would stay attached after teardown.
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TERRITORY_LIST, OnAllianceTerritoryList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TERRITORY_INFO, OnAllianceTerritoryInfo);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TERRITORY_REINFORCE_TEAM_LIST,
			OnAllianceTerritoryReinforceTeamList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TERRITORY_RANK_INFO, OnAllianceTerritoryRankInfo);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TERRIOTRY_DEDTORYED, OnTerritoryDestroyed);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_STRONGHOLD_TRANSITION_TROOPS_LOG,
			OnGetTroopTransitionLog);
		App.EventMgr.Register(EventId.OnEnterNewDay, this);
	}

	public override void DoDestroy()
	{
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TERRITORY_LIST, OnAllianceTerritoryList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TERRITORY_INFO, OnAllianceTerritoryInfo);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TERRITORY_REINFORCE_TEAM_LIST,
			OnAllianceTerritoryReinforceTeamList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TERRITORY_RANK_INFO, OnAllianceTerritoryRankInfo);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TERRIOTRY_DEDTORYED, OnTerritoryDestroyed);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_STRONGHOLD_TRANSITION_TROOPS_LOG,
			OnGetTroopTransitionLog);
		App.EventMgr.Remove(EventId.OnEnterNewDay, this);
	}

	public void OnEvent(EventId eventId, object param)
	{
		// Only OnEnterNewDay is handled; its parameter must be a boxed int hour, and at hour 22
		// the rank info is refreshed.
		if (eventId == EventId.OnEnterNewDay)
		{
			int hour = (int) param;
				if (hour == 22)
				{
					CheckTerritoryRankRewardUpdate();
				}
		}
	}

	private void OnAllianceTerritoryList(object rp)
	{
		// The response replaces the stored list outright; an object of another type becomes null
		// through the as cast, which IsExistAllianceTerritory and the other null checks treat as
		// no data.
		RpAllianceTerritoryList rpal = rp as RpAllianceTerritoryList;
		_allianceTerritoryList = rpal;
		App.EventMgr.Post(EventId.AllianceTrerritoryListUpdate, null);
	}

	private void OnTerritoryDestroyed(object param)
	{
		RpAllianceTerritoryDestoryed rp = param as RpAllianceTerritoryDestoryed;
		// Converts the reported position to a map coordinate and runs the destruction effect as a
		// task on the current map view; the stored list is not changed here.
		Coord masterCoord = new Coord((int) rp.x, (int) rp.y);

		App.TaskMgr.Exec(MapView.Current.ShowDestroyTerritoyEffect(masterCoord, rp.type));
	}

	private void OnAllianceTerritoryInfo(object rp)
	{
		RpAllianceTerritoryInfo rpti = rp as RpAllianceTerritoryInfo;
		// Patches one territory. A delete removes the first entry with the matching id; otherwise
		// any entry with the same id is removed and the new one appended, so updated territories
		// move to the end of the list. The list must already have been received, since
		// allianceTerritoryList is used without a null check.
		if (rpti.isDelete)
		{
			for (int i = 0; i < allianceTerritoryList.list.Count; i++)
			{
				AllianceTerritory territory = allianceTerritoryList.list[i];
				if (territory.id == rpti.id)
				{
					// Breaking right after Remove stops the loop from reading indices that shifted
					// when the list changed.
					allianceTerritoryList.list.Remove(territory);
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < allianceTerritoryList.list.Count; i++)
			{
				AllianceTerritory territory = allianceTerritoryList.list[i];
				if (territory.id == rpti.terr.id)
				{
					allianceTerritoryList.list.Remove(territory);
					break;
				}
			}
			allianceTerritoryList.list.Add(rpti.terr);
		}
		// Posted for both deletes and upserts, even when no entry matched the id.
		App.EventMgr.Post(EventId.AllianceTrerritoryListUpdate, null);
	}

	private void OnAllianceTerritoryReinforceTeamList(object rp)
	{
		RpAllianceTerritoryReinforceTeamList rpatr = rp as RpAllianceTerritoryReinforceTeamList;
		// The team list is not stored; it only travels as the event parameter.
		App.EventMgr.Post(EventId.AllianceTerritoryReinforceTeamUpdate, rpatr);
	}

	private void OnAllianceTerritoryRankInfo(object rp)
	{
		_allianceTerritoryRankInfo = rp as RpAllianceTerritoryRankInfo;
		App.EventMgr.Post(EventId.AllianceTerritoryRankInfoUpdate, _allianceTerritoryRankInfo);
	}

	private void OnGetTroopTransitionLog(object rp)
	{
		_transportTroopLogList = rp as RpAllianceStrongHoldTransitionTroopLogList;
		App.EventMgr.Post(EventId.AllianceStrongHoldLogUpdate, null);
	}

	public void ReqDeleteBuilding(string id, uint x, uint y, SocketMgr.SuccessCallback sc = null,
		SocketMgr.FailCallbak fc = null)
	{
		// The callbacks go straight to SendProto; the stored list is not touched here, and removal
		// arrives through OnAllianceTerritoryInfo.
		RqDeleteAllianceTerritory rq = RequestVO.Create<RqDeleteAllianceTerritory>();
		rq.id = id;
		rq.x = x;
		rq.y = y;

		App.SocketMgr.SendProto(common.RequestId.H_POST_DELETE_ALLIANCE_TERRITORY, rq.rqData.seqNum, rq, true, sc, fc);
	}

	public void RequestCreateTerritory(string type, uint x, uint y, bool useGold, int count = 0, int index = 0)
	{
		RqCreateAllianceTerritory rq = RequestVO.Create<RqCreateAllianceTerritory>();
		// The alliance id comes from the current player; count and index keep their defaults
		// unless type is the flag type, so callers creating other buildings need not pass them.
		rq.allianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
		rq.type = type;
		if (type == AllianceFlagName)
		{
			rq.count = count;
			rq.index = index;
		}

		rq.useGold = useGold;
		rq.x = x;
		rq.y = y;
		App.SocketMgr.SendProto(common.RequestId.H_POST_CREATE_ALLIANCE_TERRITORY, rq.rqData.seqNum, rq, true);
	}

	public void RequestAllianceTerritoryReinforceTeam(string id)
	{
		RqAllianceTerritory rq = RequestVO.Create<RqAllianceTerritory>();
		rq.id = id;
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_TERRITORY_REINFORECE_TEAMS, rq.rqData.seqNum, rq, true);
	}

	public void RequestAllianceTerritoryRankInfo()
	{
		RqData rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_TERRITORY_RANK_INFO, rqData.seqNum, rqData, true);
	}

	public void RequestClaimeAllianceTerritoryRankRewards()
	{
		RqData rqData = RequestVO.CreateEmpty();
		// Shows a toaster on success; no failure callback is given, and the stored rank info is
		// not updated here.
		App.SocketMgr.SendProto(common.RequestId.H_CLAIME_ALLIANCE_TERRITORY_RANK_REWARDS, rqData.seqNum, rqData, true,
			delegate
			{
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.territory_reward_get"));
				return;
			});
	}

	public void RequestDisMissStrongHoldUnit(string id, int level, string troopName, long quantity,
		SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
	{
		RqDismissUnit rq = RequestVO.Create<RqDismissUnit>();
		rq.targetId = id;
		// Quantity is converted from long to ulong, so callers must pass a non-negative value.
		rq.quantity = (ulong)quantity;
		rq.level = level;
		rq.type = troopName;
		App.SocketMgr.SendProto(common.RequestId.H_POST_DISMISS_ALLIANCE_STRONGHOLD_UNIT, rq.rqData.seqNum, rq, true,
			scb, fcb);
	}

	public void RequestTransitionLogList(string id, SocketMgr.SuccessCallback scb, SocketMgr.FailCallbak fcb)
	{
		RqAllianceStrongHoldTransitionTroopLogList rq =
			RequestVO.Create<RqAllianceStrongHoldTransitionTroopLogList>();
		rq.terrId = id;
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_STRONGHOLD_TROOP_TRANSITION_LOG, rq.rqData.seqNum, rq,
			true, scb, fcb);
	}

	public bool IsExistAllianceTerritory()
	{
		// True only when a list has been received and holds at least one territory.
		if (_allianceTerritoryList != null && _allianceTerritoryList.list.Count > 0)
		{
			return true;
		}
		return false;
	}

	public bool IsInTerritoryArea()
	{
		return _allianceTerritoryList != null && _allianceTerritoryList.isCityInTerritory == true;
	}

	public AllianceTerritory GetTerritoryStatusByType(string type)
	{
		// Returns the first territory whose type string matches, or null when none matches or no
		// list has been received.
		if (_allianceTerritoryList == null)
		{
			return null;
		}

		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.type == type)
			{
				return territory;
			}
		}

		return null;
	}

	public List<AllianceTerritory> GetAllFlagStatus()
	{
		if (_allianceTerritoryList == null)
		{
			// Returns null rather than an empty list when no territory list has been received, so
			// callers must tell the two apart.
			return null;
		}

		List<AllianceTerritory> flagList = new List<AllianceTerritory>();
		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.type == AllianceFlagName)
			{
				flagList.Add(territory);
			}
		}

		return flagList;
	}

	public int GetAllianceFlagCount()
	{
		int count = 0;
		// Compares against the type name read from the flag's building config rather than the
		// AllianceFlagName constant, and needs the list to have been received.
		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.type == alliance_building.GetInstance(AllianceFlagName).alliance_building_name)
			{
				count++;
			}
		}

		return count;
	}

	public int GetAllianceFlagIndex()
	{
		// One pass over all territory types that increments idx whenever an entry's index is at
		// least the current idx. Example: indexes 0, 1, 3 in that order give 0>=0 to 1, 1>=1 to 2,
		// 3>=2 to 3, returning 3. The result depends on list order: 1 then 0 returns 1.
		uint idx = 0;
		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.index >= idx)
			{
				idx++;
			}
		}
		return (int) idx;
	}

	public int GetAllianceBuildingCount()
	{
		// Counts every entry in the list that is not counted as a flag.
		return _allianceTerritoryList.list.Count - GetAllianceFlagCount();
	}

	public AllianceTerritory GetTerritoryStausBuyId(string id)
	{
		// Linear search by id; returns null when the id is absent or no list has been received.
		if (_allianceTerritoryList == null)
		{
			return null;
		}

		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.id.Equals(id))
			{
				return territory;
			}
		}

		return null;
	}

	public float GetCompletePercent(float total, float construction, long updateAt, float buff10K)
	{
		// Returns progress as a fraction of total and does not clamp it to 1. construction is a
		// percentage, updateAt is in seconds (multiplied by 1000 to compare with server
		// milliseconds), and buff10K is the per-second rate in ten-thousandths. Example: total
		// 1000, construction 50, 100 s elapsed and buff10K 10000 give (500 + 100) / 1000 = 0.6.
		float delta = ((long)App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS - updateAt * 1000) / 1000f;
		float percent = construction / 100f * total + delta * (buff10K / 10000f);
		percent = percent / total;
		return percent;
	}

	public int GetCompleteBuildNeedTime(float total, float construction, long updateAt, float buff10K)
	{
		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
		float delta = (serverTime - updateAt * 1000) / 1000f;
		// Seconds left is the remaining share of total divided by the per-second rate, minus the
		// time elapsed since updateAt, floored at 0. Example: total 1000, construction 50 and
		// buff10K 20000 (rate 2) give 250 s, and 100 s elapsed leaves 150.
		float left = total * (1 - construction / 100f) / (buff10K / 10000f) - delta;
		left = left > 0 ? left : 0;
		return (int) left;
	}

	public int GetCurrEndsure(int maxEndsure, int endsure, long updateAt, int buff10k, int recover)
	{
		// Uses the seconds clock, since updateAt here is compared directly rather than scaled by
		// 1000.
		long serverTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		float delta = serverTime - updateAt;
		// Endurance regenerates at recover per minute, scaled by buff10k / 10000. Example: endsure
		// 100, recover 60, buff10k 10000 and 120 s elapsed give 100 + 60 * 1 * 2 = 220, which is
		// then capped at maxEndsure.
		int endureNow = (int) (endsure + recover * (buff10k / 10000f) * (delta / 60f));
		if (endureNow > maxEndsure)
		{
			endureNow = maxEndsure;
		}
		return endureNow;
	}

	public int GetEndsureFullNeedTime(int maxEndsure, int endSure, long updateAt, int buff10K, int recover)
	{
		long delta = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime - updateAt;
		// Uses the same rate as GetCurrEndsure. Example: max 300, endSure 100, buff10K 10000 and
		// recover 60 give 200 / 1 = 200 s, and 50 s elapsed leaves 150.
		float left = (maxEndsure - endSure) / ((buff10K / 10000f) * ((float) recover / 60)) - delta;
		int time = (int) left;
		time = time < 0 ? 0 : time;
		return time;
	}

	public bool IsAllianceFlag(string type)
	{
		// These three checks look the type up in building config and return false when the type
		// has no config entry.
		alliance_building config = alliance_building.GetInstance(type);
		return config != null && config.alliance_building_type == (int) TerritoryBuildType.FLAG;
	}

	public bool IsMainHall(string type)
	{
		alliance_building config = alliance_building.GetInstance(type);
		return config != null && config.alliance_building_type == (int) TerritoryBuildType.MAIN_HALL;
	}

	public bool IsStrongHoldType(string type)
	{
		alliance_building config = alliance_building.GetInstance(type);
		return config != null && config.alliance_building_type == (int) TerritoryBuildType.STRONGHOLD;
	}

	/// <summary>
	/// Reports in rlst whether a tile in row y + 1 next to c holds a main hall territory, and gives
	/// that tile in masterCoord. Rows are offset, so the candidates depend on row parity: (x, y+1)
	/// and (x+1, y+1) for even y, and (x, y+1) and (x-1, y+1) for odd y. The first match wins;
	/// otherwise rlst stays false and masterCoord stays (-1, -1).
	/// </summary>
	public void CheckTerritorySubCoord(Coord c, out bool rlst, out Coord masterCoord)
	{
		rlst = false;
		masterCoord = new Coord(-1, -1);

		if (c.y % 2 == 0)
		{
			Coord coord = new Coord(c.x, c.y + 1);
			TileData tileData = null;
			tileData = App.ProxyMgr.MapProxy.GetTileData(coord);
			if (tileData != null && tileData.allianceTerritoryData != null &&
			    IsMainHall(tileData.allianceTerritoryData.terr.type))
			{
				rlst = true;
				masterCoord = coord;
				return;
			}

			tileData = null;
			Coord coord2 = new Coord(c.x + 1, c.y + 1);
			tileData = App.ProxyMgr.MapProxy.GetTileData(coord2);
			if (tileData != null && tileData.allianceTerritoryData != null &&
			    IsMainHall(tileData.allianceTerritoryData.terr.type))
			{
				rlst = true;
				masterCoord = coord2;
				return;
			}
		}
		else
		{
			Coord coord = new Coord(c.x, c.y + 1);
			TileData tileData = null;
			tileData = App.ProxyMgr.MapProxy.GetTileData(coord);
			if (tileData != null && tileData.allianceTerritoryData != null &&
			    IsMainHall(tileData.allianceTerritoryData.terr.type))
			{
				rlst = true;
				masterCoord = coord;
				return;
			}
			tileData = null;
			Coord coord2 = new Coord(c.x - 1, c.y + 1);
			tileData = App.ProxyMgr.MapProxy.GetTileData(coord2);
			if (tileData != null && tileData.allianceTerritoryData != null &&
			    IsMainHall(tileData.allianceTerritoryData.terr.type))
			{
				rlst = true;
				masterCoord = coord2;
				return;
			}
		}
	}

	public TeamStatus GetMarchTeamTerritoryStatus(MarchTeam marchTeam, MarchVO vo)
	{
		TeamStatus ret = TeamStatus.None;
		// Only a reinforcing team on an alliance-territory march whose destination matches a
		// stored territory's position gets a status; anything else is None.
		if (marchTeam != null && vo != null && marchTeam.status == MarchTeamStatus.TEAM_REINFORCE)
		{
			if (vo.MarchInfo.marchType != MarchType.ALLIANCE_TERRITORY_MARCH)
			{
				return ret;
			}

			Coord dstPos = vo.dst;
			if (_allianceTerritoryList == null)
			{
				return ret;
			}

			AllianceTerritory terrData = null;
			for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
			{
				AllianceTerritory territory = _allianceTerritoryList.list[i];
				if (territory.x == dstPos.x && territory.y == dstPos.y)
				{
					terrData = territory;
					break;
				}
			}

			if (terrData != null)
			{
				alliance_building config = alliance_building.GetInstance(terrData.type);

				// Construction takes priority over repair, so an unfinished, damaged building
				// reports Construnction. A finished, fully repaired one reports Station, or
				// StrongHoldStation for strongholds. IsEndureFull reads config limits, so the type
				// needs a config entry.
				bool isFinishConcrution = IsFinishConstruction(terrData, config);
				bool isEndure = IsEndureFull(terrData, config);
				if (!isFinishConcrution)
				{
					ret = TeamStatus.Construnction;
				}
				else if (!isEndure)
				{
					ret = TeamStatus.Repair;
				}
				else
				{
					ret = TeamStatus.Station;
					if (IsStrongHoldType(terrData.type))
					{
						ret = TeamStatus.StrongHoldStation;
					}
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// Unlike GetMarchTeamTerritoryStatus, this skips the march-type and endurance checks: any
	/// reinforcing team whose destination is a finished stronghold counts as stationed there.
	/// </summary>
	public bool CheckIsStrongHoldStation(MarchTeam marchTeam)
	{
		MarchVO vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
		if (vo == null)
		{
			return false;
		}

		if (marchTeam.status != MarchTeamStatus.TEAM_REINFORCE)
		{
			return false;
		}

		if (_allianceTerritoryList == null)
		{
			return false;
		}

		Coord dstPos = vo.dst;

		AllianceTerritory terrData = null;
		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.x == dstPos.x && territory.y == dstPos.y)
			{
				terrData = territory;
				break;
			}
		}

		if (terrData == null)
		{
			return false;
		}

		alliance_building building = alliance_building.GetInstance(terrData.type);

		bool isFinishConcrution = IsFinishConstruction(terrData, building);

		return isFinishConcrution && IsStrongHoldType(terrData.type);
	}

	public bool IsFinishConstruction(AllianceTerritory terrdata, alliance_building config)
	{
		// The server's completed flag is checked first; otherwise the building counts as finished
		// once the locally projected remaining time reaches 0, before the server reports it.
		bool done = terrdata.completed;
		if (done)
			return true;

		int limit = config.cocon_limit;
		int time = GetCompleteBuildNeedTime(limit, (int) terrdata.construction, (int) terrdata.constructionUpdatedAt,
			terrdata.conBuffIn10K);
		return done || time <= 0;
	}

	public bool IsEndureFull(AllianceTerritory terrdata, alliance_building config)
	{
		int limit = config.endure_limit;

		// Full when projected endurance, which GetCurrEndsure caps at the limit, has reached
		// endure_limit.
		int cur = GetCurrEndsure(limit, (int) terrdata.endurance, terrdata.enduranceUpdatedAt, terrdata.enduBuffIn10K,
			config.endure_recover);
		return limit <= cur;
	}

	public static string GetAllianceBuildingName(string key)
	{
		// Builds the localization key alliance_building.<key>.title, so the key flag looks up
		// alliance_building.flag.title.
		string t = "alliance_building." + key + ".title";
		return DI18n.T(t);
	}

	/// <summary>
	/// Returns a localization key, not display text. A march to the player's own city reads as
	/// station. For the player's or alliance members' marches, a target on a stored territory is
	/// station and anything else is attack, including when no list is loaded. For other players, a
	/// stored territory is attack and anything else is go_to, or an empty string when no list is
	/// loaded.
	/// </summary>
	public string GetTerritoryMarchAttackDesc(MarchInfo marchInfo)
	{
		if (marchInfo == null || marchInfo.marchType != MarchType.ALLIANCE_TERRITORY_MARCH)
		{
			return string.Empty;
		}

		Coord cityPos = App.ProxyMgr.CityProxy.city.Coord();

		Coord targetPos = new Coord((int) marchInfo.to.x, (int) marchInfo.to.y);

		if (targetPos == cityPos)
		{
			return "dialog.march.station";
		}

		string playerId = marchInfo.playerInfo.rpPlayerInfo.playerId;
		if (App.ProxyMgr.PlayerProxy.playerId.Equals(playerId))
		{
			if (_allianceTerritoryList == null)
			{
				return "dialog.march.attack";
			}

			for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
			{
				AllianceTerritory territory = _allianceTerritoryList.list[i];
				if (territory.x == targetPos.x && territory.y == targetPos.y)
				{
					return "dialog.march.station";
				}
			}

			return "dialog.march.attack";
		}

		string ownAliance = marchInfo.playerInfo.rpPlayerInfo.allianceId;
		if (App.ProxyMgr.AllianceProxy.IsSameAlliance(ownAliance))
		{
			if (_allianceTerritoryList == null)
			{
				return "dialog.march.attack";
			}

			for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
			{
				AllianceTerritory territory = _allianceTerritoryList.list[i];
				if (territory.x == targetPos.x && territory.y == targetPos.y)
				{
					return "dialog.march.station";
				}
			}

			return "dialog.march.attack";
		}

		if (_allianceTerritoryList == null)
		{
			return string.Empty;
		}

		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.x == targetPos.x && territory.y == targetPos.y)
			{
				return "dialog.march.attack";
			}
		}

		return "dialog.march.go_to";
	}

	/// <summary>
	/// Localized title of the territory at exactly c, or an empty string when there is none or no
	/// list has been received.
	/// </summary>
	public string GetAllianceBuildingNameByCoord(Coord c)
	{
		if (_allianceTerritoryList == null)
		{
			return string.Empty;
		}

		for (int i = 0; i < _allianceTerritoryList.list.Count; ++i)
		{
			AllianceTerritory territory = _allianceTerritoryList.list[i];
			if (territory.x == c.x && territory.y == c.y)
			{
				return GetAllianceBuildingName(territory.type);
			}
		}

		return string.Empty;
	}

	public bool HasMarchTeamStation(AllianceTerritory terr)
	{
		// Scans every march team's encamping territory ids for terr.id, so the answer depends on
		// march data rather than the territory list.
		List<MarchTeam> marchTeamList = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
		for (int i = 0; i < marchTeamList.Count; ++i)
		{
			MarchTeam marchTeam = marchTeamList[i];
			MarchVO vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
			if (vo != null && vo.MarchInfo.encampingAllianceTerrIds != null)
			{
				for (int j = 0; j < vo.MarchInfo.encampingAllianceTerrIds.Count; ++j)
				{
					if (vo.MarchInfo.encampingAllianceTerrIds[j].Equals(terr.id))
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public string GetStationMarchTeam(AllianceTerritory terr)
	{
		// Same scan as HasMarchTeamStation, but it keeps the first matching march team id; the
		// outer break stops once ret is set, and an empty string means no team was found.
		string ret = string.Empty;
		List<MarchTeam> marchTeamList = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
		for (int i = 0; i < marchTeamList.Count; ++i)
		{
			MarchTeam marchTeam = marchTeamList[i];
			MarchVO vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
			if (vo != null && vo.MarchInfo.encampingAllianceTerrIds != null)
			{
				for (int j = 0; j < vo.MarchInfo.encampingAllianceTerrIds.Count; ++j)
				{
					if (vo.MarchInfo.encampingAllianceTerrIds[j].Equals(terr.id))
					{
						ret = marchTeam.marchTeamId;
						break;
					}
				}
			}

			if (!string.IsNullOrEmpty(ret))
			{
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// Unlike the encamping-id scans above, this decides by destination: the team must be
	/// reinforcing on an alliance-territory march whose destination equals terr's position.
	/// </summary>
	public bool IsMarchTeamEncamp(AllianceTerritory terr, string marchTeamId)
	{
		if (string.IsNullOrEmpty(marchTeamId))
			return false;

		MarchTeam team = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(marchTeamId);
		if (team == null)
		{
			return false;
		}

		if (team.status == MarchTeamStatus.TEAM_REINFORCE)
		{
			MarchVO vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(team.marchTeamId);
			if (vo != null && vo.MarchInfo.marchType == MarchType.ALLIANCE_TERRITORY_MARCH &&
			    vo.dst.x == terr.x && vo.dst.y == terr.y)
			{
				return true;
			}
		}

		return false;
	}

	public void CheckTerritoryRankRewardUpdate()
	{
		// Refreshes rank info only when some has already been received and lastRank is non-zero;
		// the response lands in OnAllianceTerritoryRankInfo. Unlike
		// RequestAllianceTerritoryRankInfo, it passes false as SendProto's fourth argument.
		if (allianceTerritoryRankInfo == null || allianceTerritoryRankInfo.lastRank == 0)
		{
			return;
		}
		RqData rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_TERRITORY_RANK_INFO, rqData.seqNum, rqData, false);
	}

	public bool IsTerritoryRankRewardNotClaimed()
	{
		// A lastRank of 0 means there is no reward to claim, so the method returns false before
		// looking at claimed.
		if (allianceTerritoryRankInfo == null || allianceTerritoryRankInfo.lastRank == 0)
		{
			return false;
		}

		if (App.ProxyMgr.AllianceTerritoryProxy.allianceTerritoryRankInfo == null)
		{
			return false;
		}
		return allianceTerritoryRankInfo.claimed == false;
	}

	public int GetStrongHoldGarrisonArmLimit()
	{
		// Reads the limit from the stronghold_troops_max_number parameter and falls back to 50000
		// when that entry is missing; Convert.ToInt32 throws if the stored value is not an
		// integer.
		if (parameter.HasInstance("stronghold_troops_max_number"))
		{
			return Convert.ToInt32(parameter.GetInstance("stronghold_troops_max_number").parameter_value);
		}

		return 50000;
	}
	
	public int CountTotalStrongHoldArmyNum(AllianceTerritoryStrongHold hold)
	{
		// Uses the total reported in hold.all rather than summing units.
		return (int)hold.all;
	}

	public ulong CountStrongHoldGarrisonNum(AllianceStrongHoldUnits units)
	{
		// Sums the quantities at every level of the four troop types; null units gives 0. The
		// RpUnitList overload below does the same.
		ulong count = 0;
		if (units == null)
		{
			return count;
		}

		for (int i = 0; i < units.Archer.LevelList.Count; ++i)
		{
			count += (ulong) units.Archer.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Cavalry.LevelList.Count; ++i)
		{
			count += (ulong) units.Cavalry.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Infantry.LevelList.Count; ++i)
		{
			count += (ulong) units.Infantry.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Pikeman.LevelList.Count; ++i)
		{
			count += (ulong) units.Pikeman.LevelList[i].Quantity;
		}

		return count;
	}

	public ulong CountStrongHoldGarrisonNum(RpUnitList units)
	{
		ulong count = 0;
		if (units == null)
		{
			return count;
		}

		for (int i = 0; i < units.Archer.LevelList.Count; ++i)
		{
			count += (ulong) units.Archer.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Cavalry.LevelList.Count; ++i)
		{
			count += (ulong) units.Cavalry.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Infantry.LevelList.Count; ++i)
		{
			count += (ulong) units.Infantry.LevelList[i].Quantity;
		}

		for (int i = 0; i < units.Pikeman.LevelList.Count; ++i)
		{
			count += (ulong) units.Pikeman.LevelList[i].Quantity;
		}

		return count;
	}

	/// <summary>
	/// Flattens the four troop types into one TroopVO per level with a positive quantity, names
	/// each by its lower-cased enum name (PikeMan becomes pikeman), then sorts with
	/// SortLevelListFunc. Null input gives an empty list.
	/// </summary>
	public List<TroopVO> GetSortTroopListByUnitList(RpUnitList unitList)
	{
		List<TroopVO> ret = new List<TroopVO>();
		if (unitList == null)
		{
			return ret;
		}

		Unit info = unitList.Infantry;
		Unit spear = unitList.Pikeman;
		Unit cavalry = unitList.Cavalry;
		Unit archer = unitList.Archer;

		// infos holds a copy of one type's levels and is cleared and refilled before each loop.
		List<LevelInfo> infos = new List<LevelInfo>();
		infos.AddRange(info.LevelList);
		for (int i = 0; i < info.LevelList.Count; ++i)
		{
			if (infos[i].Quantity <= 0)
			{
				continue;
			}

			TroopProxy.TroopType type = TroopProxy.TroopType.Infantry;
			TroopVO vo = new TroopVO();
			vo.troopType = type;
			vo.ownCount = infos[i].Quantity;
			vo.troopLevel = infos[i].Level;
			vo.troopName = type.ToString().ToLower();
			ret.Add(vo);
		}

		infos.Clear();
		infos.AddRange(spear.LevelList);
		for (int i = 0; i < spear.LevelList.Count; ++i)
		{
			if (infos[i].Quantity <= 0)
			{
				continue;
			}

			TroopProxy.TroopType type = TroopProxy.TroopType.PikeMan;
			TroopVO vo = new TroopVO();
			vo.troopLevel = infos[i].Level;
			vo.troopType = type;
			vo.troopName = type.ToString().ToLower();
			vo.ownCount = infos[i].Quantity;
			ret.Add(vo);
		}

		infos.Clear();
		infos.AddRange(cavalry.LevelList);
		for (int i = 0; i < cavalry.LevelList.Count; ++i)
		{
			if (infos[i].Quantity <= 0)
			{
				continue;
			}

			TroopProxy.TroopType type = TroopProxy.TroopType.Cavalry;
			TroopVO vo = new TroopVO();
			vo.troopType = type;
			vo.troopName = type.ToString().ToLower();
			vo.troopLevel = infos[i].Level;
			vo.ownCount = infos[i].Quantity;
			ret.Add(vo);
		}

		infos.Clear();
		infos.AddRange(archer.LevelList);
		for (int i = 0; i < archer.LevelList.Count; ++i)
		{
			if (infos[i].Quantity <= 0)
			{
				continue;
			}

			TroopProxy.TroopType type = TroopProxy.TroopType.Archer;
			TroopVO vo = new TroopVO();
			vo.troopType = type;
			vo.troopName = type.ToString().ToLower();
			vo.ownCount = infos[i].Quantity;
			vo.troopLevel = infos[i].Level;
			ret.Add(vo);
		}

		ret.Sort(SortLevelListFunc);
		return ret;
	}

	/// <summary>
	/// Orders by troopLevel descending, then by troopType ascending in enum order. For example, a
	/// level 5 archer sorts before a level 3 infantry, and at equal levels the lower TroopType
	/// value comes first.
	/// </summary>
	private int SortLevelListFunc(TroopVO l, TroopVO r)
	{
		if (l.troopLevel > r.troopLevel)
		{
			return -1;
		}
		
		if (l.troopLevel == r.troopLevel)
		{
			if (l.troopType < r.troopType)
			{
				return -1;
			}

			if (l.troopType > r.troopType)
			{
				return 1;
			}

			return 0;
		}

		return 1;
	}
}
