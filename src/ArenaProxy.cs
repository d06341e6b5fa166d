/*
 * Keeps the client's arena state in step with the server. Request methods send arena protos, and
 * the socket handlers registered in DoInit store the replies in properties and post events for the
 * UI. The saved line-up lives in arenaMarchTeamList and is turned into or built from a grid of 4
 * teams by 10 slots of ArenaSquadInfo. Generals are resolved through a name dictionary of filled
 * copies, so InitArenaGeneralDic has to run before the grid, power or save helpers that look names
 * up. The file also works out rank rows, robot power, the challenge cooldown and a report stamp
 * kept in player config.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using common;
using UnityEngine;

public class ArenaProxy : Proxy
{
	/// <summary>
	/// Slot count per team; every grid built or read here has exactly this many entries per team,
	/// indexed by squad position.
	/// </summary>
	public const int SQUAD_MAX_COUNT = 10;
	/// <summary>
	/// Team count in every grid; SetArenaTeamList reads this many entries from its argument.
	/// </summary>
	public const int TEAM_MAX_COUNT = 4;
	/// <summary>
	/// Cap on how many generals PreparePveArenaTeam places in one team, even when more slots are
	/// free.
	/// </summary>
	public const int MAX_SQUAD_GENERALS = 5;

	public ArenaInfo ArenaInfo { get; private set; }
	public ArenaSimpleInfo ArenaSimpleInfo { get; private set; }
	public int RefreshCD;
	/// <summary>
	/// Keyed by general name and holding the filled copies made by InitArenaGeneralDic, not the
	/// GeneralProxy objects.
	/// </summary>
	private Dictionary<string, General> generalDic = new Dictionary<string, General>();
	public List<General> GeneralListInOrder { get; private set; }
	/// <summary>
	/// Null until a squad reply arrives or SetArenaTeamList runs; IsArenaTeamReady checks exactly
	/// this.
	/// </summary>
	private List<ArenaMarchTeam> arenaMarchTeamList;
	
	public string ArenaChampionTag { get; set; }
	public string ArenaChampionName { get; set; }

	/// <summary>
	/// Config rows cached on first use by GetArenaRank and sorted by rank_low.
	/// </summary>
	private List<GDSKit.arena_rank> allRanks;
	/// <summary>
	/// Config rows cached on first use by CalcRobotPower and sorted by rank_low.
	/// </summary>
	private List<GDSKit.arena_robot> allRobots;

	public RpArenaFightInfo arenaFightInfo { get; set; }
	public List<ArenaShopRecord> ArenaShopTimes { get; private set; }

	/// <summary>
	/// Each listener added here has a matching RmListener in DoDestroy; keep the two lists paired
	/// when adding a response.
	/// </summary>
	public override void DoInit()
	{
		App.SocketMgr.AddListener(ResponseId.ARENA_INFO, OnRpArenaInfo);
		App.SocketMgr.AddListener(ResponseId.ARENA_SIMPLE_INFO, OnRpSimpleInfo);
		App.SocketMgr.AddListener(ResponseId.ARENA_SQUAD_INFO, OnRpTeamReceived);
		App.SocketMgr.AddListener(ResponseId.ARENA_FIGHT_INFO, OnRpBattleReceived);
		App.SocketMgr.AddListener(ResponseId.ARENA_BUY_TIMES, OnRpArenaShopInfo);
		App.SocketMgr.AddListener(ResponseId.ARENA_HISTORY_LIST, OnRpArenaHistory);
		App.SocketMgr.AddListener(ResponseId.ARENA_RANK_LIST, OnRpArenaRank);
		App.SocketMgr.AddListener(ResponseId.ARENA_CHAMPION_INFO, OnRpArenaChampion);
		App.SocketMgr.AddListener(ResponseId.ARENA_BE_CHALLENGED, OnRpArenaBeChallenged);

	}

	public override void DoDestroy()
	{
		App.SocketMgr.RmListener(ResponseId.ARENA_INFO, OnRpArenaInfo);
		App.SocketMgr.RmListener(ResponseId.ARENA_SIMPLE_INFO, OnRpSimpleInfo);
		App.SocketMgr.RmListener(ResponseId.ARENA_SQUAD_INFO, OnRpTeamReceived);
		App.SocketMgr.RmListener(ResponseId.ARENA_FIGHT_INFO, OnRpBattleReceived);
		App.SocketMgr.RmListener(ResponseId.ARENA_BUY_TIMES, OnRpArenaShopInfo);
		App.SocketMgr.RmListener(ResponseId.ARENA_HISTORY_LIST, OnRpArenaHistory);
		App.SocketMgr.RmListener(ResponseId.ARENA_RANK_LIST, OnRpArenaRank);
		App.SocketMgr.RmListener(ResponseId.ARENA_CHAMPION_INFO, OnRpArenaChampion);
		App.SocketMgr.RmListener(ResponseId.ARENA_BE_CHALLENGED, OnRpArenaBeChallenged);
	}

	#region 请求获取状态
	/// <summary>
	/// isLock is passed straight to SendProto; RqArenaShopInfo is the only request here that always
	/// sends false.
	/// </summary>
	public void RqArenaInfo(bool isLock = true)
	{
		var rqNormalData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_GET_ARENA_INFO, rqNormalData.seqNum, rqNormalData, isLock);
	}

	public void RqRankList()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_GET_ARENA_RANK_LIST, rqData.seqNum, rqData);
	}

	public void RqHistory()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_GET_ARENA_HISTORY_LIST, rqData.seqNum, rqData);
	}

	/// <summary>
	/// The success callback replays whatever arenaFightInfo holds when it runs; that field is
	/// filled by OnRpBattleReceived from ARENA_FIGHT_INFO responses.
	/// </summary>
	public void RqBattleInfo(string id)
	{
		var msg = RequestVO.Create<RqArenaBattleInfo>();
		msg.id = id;

		SocketMgr.SuccessCallback playBack = delegate ()
		{
			GameUtils.PlaybackArenaBattle(arenaFightInfo, false);
		};

		App.SocketMgr.SendProto(RequestId.H_GET_ARENA_BATTLE_INFO, msg.rqData.seqNum, msg, true, playBack);
	}
	
	public void RqChangeOpponents()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_PUT_CHANGE_ARENA_OPPONENTS, rqData.seqNum, rqData);
	}

	/// <summary>
	/// Same replay path as RqBattleInfo; failCallback from the caller goes to SendProto unchanged.
	/// </summary>
	public void RqFight(string pid, int rank, SocketMgr.FailCallbak failCallback)
    {
        var msg = RequestVO.Create<RqArenaFight>();
        msg.pid = pid;
        msg.rank = rank;
        
        SocketMgr.SuccessCallback playBack = delegate ()
        {
            GameUtils.PlaybackArenaBattle(arenaFightInfo, false);
        };

        App.SocketMgr.SendProto(RequestId.H_POST_ARENA_FIGHT, msg.rqData.seqNum, msg, true, playBack, failCallback);
    }
  
	public void RqBuyTimes()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_BUY_ARENA_TIMES, rqData.seqNum, rqData);
	}
        
	public void RqResetCD()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_RESET_ARENA_FIGHT_TIME, rqData.seqNum, rqData);
	}

	public void RqArenaTeam()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_GET_ARENA_SQUAD_INFO, rqData.seqNum, rqData);
	}
	/// <summary>
	/// Sends the current arenaMarchTeamList as it stands, so SetArenaTeamList or
	/// RemoveAndSaveArenaTeamForRebirth must update it first.
	/// </summary>
	public void RqSaveTeam(SocketMgr.SuccessCallback sc)
	{
		var msg = RequestVO.Create<RqUpdateArenaMarchTeamList>();
		msg.teamList.AddRange(arenaMarchTeamList);

		App.SocketMgr.SendProto(RequestId.H_PUT_SAVE_ARENA_SQUAD, msg.rqData.seqNum, msg, true, sc);
	}

	
	public void RqArenaShopInfo()
	{
		var rqData = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(RequestId.H_BUY_ARENA_WARE_TIMES, rqData.seqNum, rqData, false);
	}

	/// <summary>
	/// On success posts the ware id and quantity as a pair, so listeners know which purchase
	/// finished.
	/// </summary>
	public void RqBuyArenaShop(int id, int itemCount)
	{
		var rqData = RequestVO.Create<RqBuyArenaWare>();
		rqData.id = id;
		rqData.quantity = itemCount;

		App.SocketMgr.SendProto(RequestId.H_PUT_BUY_ARENA_WARE, rqData.rqData.seqNum, rqData, true, delegate ()
		{
			App.EventMgr.Post(EventId.ArenaShopOnFinishBuy, new Tupple<int, int>(id, itemCount));
		});
	}

	#endregion

	#region 响应获取状态

	/// <summary>
	/// Rebuilds ArenaInfo from scratch on each reply and sorts opponents by ascending rank, e.g.
	/// ranks 30, 12, 25 become 12, 25, 30.
	/// </summary>
	private void OnRpArenaInfo(object vo)
	{
		var value = vo as RpArenaInfo;
		this.ArenaInfo = new ArenaInfo();
		this.ArenaInfo.Rank = value.Rank;
		this.ArenaInfo.Score = value.Score;
		this.ArenaInfo.UpdatedAt = value.UpdatedAt;
		this.ArenaInfo.LastFightAt = value.LastFightAt;
		this.ArenaInfo.Opponents = value.opponents;
		this.ArenaInfo.Opponents.Sort((x, y) => x.Rank - y.Rank);
		App.EventMgr.Post(EventId.ArenaInfoUpdated);
	}

	/// <summary>
	/// Replaces the whole object, so a later reply never keeps fields from an earlier one.
	/// </summary>
	private void OnRpSimpleInfo(object vo)
	{
		var value = vo as RpArenaSimpleInfo;
		this.ArenaSimpleInfo = new ArenaSimpleInfo();
		this.ArenaSimpleInfo.RemainTimes = value.remainFightTimes;
		this.ArenaSimpleInfo.PurchaseTimes = value.todayBuyTimes;
		App.EventMgr.Post(EventId.ArenaSimpleInfoUpdated);
	}

	/// <summary>
	/// Stores the server's team list as received; GetArenaTeamList later spreads it into the fixed
	/// grid.
	/// </summary>
	private void OnRpTeamReceived(object vo)
	{
		var rpData = vo as RpArenaMarchTeamList;
		arenaMarchTeamList = rpData.teamList;
		App.EventMgr.Post(EventId.ArenaTeamReceived);
	}

	/// <summary>
	/// Posts no event; the stored fight is consumed by the replay callbacks in RqBattleInfo and
	/// RqFight.
	/// </summary>
	private void OnRpBattleReceived(object vo)
	{
		var rpData = vo as RpArenaFightInfo;
		this.arenaFightInfo = rpData;
	}

	private void OnRpArenaShopInfo(object vo)
	{
		var rpData = vo as RpArenaShopBuyTimes;
		this.ArenaShopTimes = rpData.records;
		App.EventMgr.Post(EventId.ArenaShopInfo, vo);
	}

	/// <summary>
	/// Sorts newest first, then writes ArenaInfo.UpdatedAt as the seen stamp, so opening the
	/// history clears the notice that CheckHasNotify reports for that stamp. ArenaInfo must already
	/// be set here.
	/// </summary>
	private void OnRpArenaHistory(object vo)
	{
		var rpData = vo as RpArenaHistoryList;
		rpData.list.Sort((x, y) => (int)(y.createdAt - x.createdAt));
		SetLastFightTimestamp(this.ArenaInfo.UpdatedAt);
		App.EventMgr.Post(EventId.ArenaHistoryUpdated, rpData.list);
	}

	private void OnRpArenaRank(object vo)
	{
		var rpData = vo as RpArenaRankList;
		App.EventMgr.Post(EventId.ArenaRankUpdated, rpData);
	}

	private void OnRpArenaChampion(object vo)
	{
		var rpData = vo as RpArenaChampionInfo;
		this.ArenaChampionTag = rpData.allianceTag;
		this.ArenaChampionName = rpData.name;
	}

	/// <summary>
	/// Only UpdatedAt changes, so a stamp taken from ArenaInfo now differs from the stored one
	/// until the history is fetched again.
	/// </summary>
	private void OnRpArenaBeChallenged(object vo)
	{
		var rpData = vo as RpArenaBeChallenged;
		this.ArenaInfo.UpdatedAt = rpData.updatedAt;
		App.EventMgr.Post(EventId.ArenaBeChallenged);
	}

	#endregion

	/// <summary>
	/// Each entry of GeneralListInOrder is replaced by its filled copy, so list and dictionary hold
	/// the same objects. Dictionary.Add throws if two generals share a name.
	/// </summary>
	public void InitArenaGeneralDic()
	{
		this.generalDic.Clear();
		this.GeneralListInOrder = App.ProxyMgr.GeneralProxy.GetGeneralListForGeneralHall();
		for (int i = 0; i < this.GeneralListInOrder.Count; ++i)
		{
			var oriGeneral = this.GeneralListInOrder[i];
			var general = this.FullfilGeneral(oriGeneral);
			this.GeneralListInOrder[i] = general;
			this.generalDic.Add(general.name, general);
		}

	}

	/// <summary>
	/// Returns null both for a null name and for a name not in the dictionary.
	/// </summary>
	public General GetGeneralByName(string name)
	{
		if(name != null && this.generalDic.ContainsKey(name))
		{
			return this.generalDic[name];
		}
		return null;
	}

	public bool IsArenaTeamReady()
	{
		return this.arenaMarchTeamList != null;
	}

	/// <summary>
	/// Builds 4 teams of 10 null slots, then places each saved squad at its pos, so empty positions
	/// stay null. With a saved team holding squads at pos 0 and 3, slots 1, 2 and 4 to 9 are null.
	/// Needs arenaMarchTeamList set and the general dictionary built.
	/// </summary>
	public List<List<ArenaSquadInfo>> GetArenaTeamList()
	{
		var result = new List<List<ArenaSquadInfo>>();
		for (int i = 0; i < TEAM_MAX_COUNT; ++i)
		{
			var team = new List<ArenaSquadInfo>();
			for (int j = 0; j < SQUAD_MAX_COUNT; ++j)
			{
				team.Add(null);
			}
			if (i < this.arenaMarchTeamList.Count)
			{
				var rpTeam = this.arenaMarchTeamList[i];
				for (int j = 0; j < rpTeam.list.Count; ++j)
				{
					var rpSquad = rpTeam.list[j];
					var general = App.ProxyMgr.GeneralProxy.GetGeneral(rpSquad.gid);
					// Swaps the GeneralProxy object for the filled copy so unit type, level and
					// quantity come from FullfilGeneral.
					general = GetGeneralByName(general.name);
					var squadInfo = ArenaSquadInfo.Create(general.name, rpSquad.pos, general.unitType, general.unitLevel, (int)general.unitQty);
					team[squadInfo.pos] = squadInfo;
				}
			}
			result.Add(team);
		}
		return result;
	}

	/// <summary>
	/// Converts the grid back to server form and stores it locally only; nothing is sent until
	/// RqSaveTeam. A null team becomes an empty ArenaMarchTeam, and the grid is expected to hold at
	/// least 4 teams of 10 slots.
	/// </summary>
	public void SetArenaTeamList(List<List<ArenaSquadInfo>> squadInfos)
	{
		var rqList = new List<ArenaMarchTeam>();
		for (int i = 0; i < TEAM_MAX_COUNT; ++i)
		{
			var team = squadInfos[i];
			var rqTeam = new ArenaMarchTeam();
			if(team != null)
			{
				for(int j = 0; j < SQUAD_MAX_COUNT; ++j)
				{
					var squad = team[j];
					if (squad != null)
					{
						var rqSquad = new ArenaGeneral();
						var general = GetGeneralByName(squad.GeneralName);
						rqSquad.gid = general.id;
						rqSquad.pos = squad.pos;
						rqTeam.list.Add(rqSquad);
					}
				}
			}
			rqList.Add(rqTeam);
		}
		this.arenaMarchTeamList = rqList;
	}

	public bool HasUnLock()
	{
		return App.ProxyMgr.PlayerProxy.player.level >= GetUnlockPlayerLevel();
	}
	public int GetUnlockPlayerLevel()
	{
		return App.GDSMgr.Getfunction_unlock("arena").player_level;
	}

	/// <summary>
	/// Returns seconds left, going negative once the cooldown has passed. With LastFightAt 1000, a
	/// configured cooldown of 600 and server time 1300, the result is 300. Returns 0 before any
	/// arena info has arrived.
	/// </summary>
	public long GetChallengeCD()
	{

		if (this.ArenaInfo == null)
			return 0;

		var now = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		var challengeCD = int.Parse(GDSKit.parameter.GetInstance("arena_change_cd").parameter_value);
		return this.ArenaInfo.LastFightAt + challengeCD - now;
	}

	/// <summary>
	/// Matches by name through GeneralProxy, since saved squads carry only gid.
	/// </summary>
	public bool IsGeneralInArenaTeam(string generalName)
	{
		for (int i = 0; i < this.arenaMarchTeamList.Count; ++i)
		{
			var team = this.arenaMarchTeamList[i];
			for (int j = 0; j < team.list.Count; ++j)
			{
				var squad = team.list[j];
				General know = App.ProxyMgr.GeneralProxy.GetGeneral(squad.gid);
				if(know.name == generalName)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts only the first teams up to ActiveSquadCount, e.g. 4 saved teams with 2 active counts
	/// squads in teams 0 and 1.
	/// </summary>
	public int GetArenaInTroopGeneralCount()
	{
		int count = 0;
		for (int i = 0; i < Math.Min(App.ProxyMgr.MarchTeamProxy.ActiveSquadCount, this.arenaMarchTeamList.Count); ++i)
		{
			count += this.arenaMarchTeamList[i].list.Count;
		}
		return count;
	}

	/// <summary>
	/// Each team is rebuilt without squads whose general has that name, keeping the other squads'
	/// order, then the whole list is saved and ArenaInfoUpdated is posted on success.
	/// </summary>
	public void RemoveAndSaveArenaTeamForRebirth(string generalName)
	{
		for (int i = 0; i < this.arenaMarchTeamList.Count; ++i)
		{
			var oldTeam = this.arenaMarchTeamList[i];
			var newTeam = new ArenaMarchTeam();
			for (int j = 0; j < oldTeam.list.Count; ++j)
			{
				var squad = oldTeam.list[j];
				General know = App.ProxyMgr.GeneralProxy.GetGeneral(squad.gid);
				if (know.name != generalName)
				{
					newTeam.list.Add(squad);
				}
			}
			this.arenaMarchTeamList[i] = newTeam;
		}
		this.RqSaveTeam(delegate ()
		{
			App.EventMgr.Post(EventId.ArenaInfoUpdated);
		});

	}

	/// <summary>
	/// Returns the first row whose range runs from rank_up up to rank_low, where rank_low is the
	/// larger number; with rank_up 11 and rank_low 20, rank 15 matches. Returns null when no row
	/// covers the rank.
	/// </summary>
	public GDSKit.arena_rank GetArenaRank(int rank)
	{
		if (allRanks == null)
		{
			allRanks = GDSKit.arena_rank.Find(gds => true);
			allRanks.Sort((rankA, rankB) => rankA.rank_low - rankB.rank_low);
		}
		for (int i = 0; i < allRanks.Count; ++i)
		{
			if(rank <= allRanks[i].rank_low && rank >= allRanks[i].rank_up)
			{
				return allRanks[i];
			}
		}
		return null;
	}

	public RpPlayerRankInfo GetSelfRankInfo(int rank, ulong power)
	{
		var player = App.ProxyMgr.PlayerProxy.player;
		var alliance = App.ProxyMgr.AllianceProxy.allianceInfo;
		return new RpPlayerRankInfo()
		{
			rank = rank,
			name = player.name,
			camp = (int)player.campType,
			allianceName = alliance.name,
			allianceTag = alliance.tag,
			allianceFlag = alliance.flag,
			info = power.ToString(),
			playerId = player.id
		};
	}

	public RpPlayerRankInfo GetRobotRankInfo(int rank)
	{
		return new RpPlayerRankInfo()
		{
			rank = rank,
			info = CalcRobotPower(rank).ToString()
		};
	}

	/// <summary>
	/// Picks row i when the rank lies between its rank_low and the next row's rank_low. Later
	/// matches overwrite earlier ones, so with rows starting at 1, 11 and 21, rank 11 matches both
	/// the first and second row and gets the second. Power is the sum of the four squad arrays.
	/// </summary>
	private ulong CalcRobotPower(int rank)
	{
		if(allRobots == null)
		{
			allRobots = GDSKit.arena_robot.Find(gds => true);
			allRobots.Sort((robotA, robotB) => robotA.rank_low - robotB.rank_low);
		}

		GDSKit.arena_robot currentRobot = null;
		for (int i = 0; i < allRobots.Count - 1; ++i)
		{
			if(allRobots[i].rank_low <= rank && allRobots[i + 1].rank_low >= rank)
			{
				currentRobot = allRobots[i];
			}
		}
		ulong power = GetRobotTeamPower(currentRobot.squad_a) + GetRobotTeamPower(currentRobot.squad_b) + GetRobotTeamPower(currentRobot.squad_c) + GetRobotTeamPower(currentRobot.squad_d);
		return power;
	}

	/// <summary>
	/// Config squad rows are read by field name through reflection into throwaway General objects.
	/// A null or empty array contributes 0.
	/// </summary>
	private ulong GetRobotTeamPower(Array squadArr)
	{
		if(squadArr != null && squadArr.Length > 0)
		{
			MarchTeam team = new MarchTeam();
			for (int i = 0; i < squadArr.Length; ++i)
			{
				object squadGds = squadArr.GetValue(i);
				General general = new General();
				general.name = (string)squadGds.GetType().GetField("general_name").GetValue(squadGds);
				general.level = (int)squadGds.GetType().GetField("general_level").GetValue(squadGds);
				general.unitType = (string)squadGds.GetType().GetField("pvetroop_name").GetValue(squadGds);
				general.unitQty = (ulong)((int)squadGds.GetType().GetField("pvetroop_quantity").GetValue(squadGds));
				team.generalList.Add(general);
			}

			ulong power = App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(team, true);
			return power;
		}
		return 0;
	}

	/// <summary>
	/// Sums per-team power using the filled copies, so power reflects recommended troops and
	/// leadership rather than the generals' own armies.
	/// </summary>
	public ulong CalcArenaPower()
	{
		ulong power = 0;
		for (int i = 0; i < this.arenaMarchTeamList.Count; ++i)
		{
			var arenaTeam = this.arenaMarchTeamList[i];
			var marchTeam = new MarchTeam();
			for (int j = 0; j < arenaTeam.list.Count; ++j)
			{
				var arenagGeneral = arenaTeam.list[j];
				if (arenagGeneral != null)
				{
					var oriGeneral = App.ProxyMgr.GeneralProxy.GetGeneral(arenagGeneral.gid);
					var general = GetGeneralByName(oriGeneral.name);
					marchTeam.generalList.Add(general);
				}
			}
			power += App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(marchTeam, false);
		}
		return power;
	}

	/// <summary>
	/// True whenever the given stamp differs from the stored one, including when nothing is stored
	/// and the stored value reads as 0.
	/// </summary>
	public bool CheckHasNotify(long stamp)
	{
		var lastStamp = GetLastFightTimestamp();
		return stamp != lastStamp;
	}

	private long GetLastFightTimestamp()
	{
		// An empty stored string is read as 0 instead of being parsed.
		var str = Utils.GetPlayerConfig("arena_report", "last_fight", string.Empty);
		if (!string.IsNullOrEmpty(str))
		{
			var stamp = long.Parse(str);
			return stamp;
		}

		return 0;
	}

	private void SetLastFightTimestamp(long stamp)
	{
		Utils.WritePlayerConfig("arena_report", "last_fight", stamp.ToString());
	}

	/// <summary>
	/// VIP levels above 0 read the VIP table; level 0 falls back to a configured parameter.
	/// </summary>
	public int GetMaxBuyTimes()
	{
		var vipLevel = App.ProxyMgr.VIPProxy.VIPLevel();
		if (vipLevel > 0)
		{
			var vip = GDSKit.vip.GetInstance(vipLevel);
			return vip.buy_arena_times;
		}
		else
		{
			var parameter = int.Parse(GDSKit.parameter.GetInstance("arena_vip_0_buy_times").parameter_value);
			return parameter;
		}
	}

	/// <summary>
	/// Returns a new General copying the identity, level and skill fields, with army set from
	/// config. The troop type comes from recommend_troop, parsed ignoring case, its level is the
	/// highest the player has for that type, and quantity equals finalLeaderShip.
	/// </summary>
	public General FullfilGeneral(General general)
	{
		var stat = GDSKit.general_stats.GetInstance(general.name);
		var troopType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), stat.recommend_troop, true);
		var highestTroop = App.ProxyMgr.TroopProxy.GetTroopHighestLevel(troopType);
		var saveTroop = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(general.name);

		var result = new General();
		result.id = general.id;
		result.name = general.name;
		result.curexp = general.curexp;
		result.cityId = general.cityId;
		result.enhanseTimes = general.enhanseTimes;
		result.evolveTimes = general.evolveTimes;
		result.finalLeaderShip = general.finalLeaderShip;
		result.level = general.level;
		result.skillInfos.AddRange(general.skillInfos);
		result.teamPosition = general.teamPosition;
		result.unitType = stat.recommend_troop;
		result.unitLevel = highestTroop;
		result.unitQty = result.finalLeaderShip;
		return result;
	}

	public List<List<ArenaSquadInfo>> PreparePveArenaTeam()
	{
		var order = App.ProxyMgr.GeneralProxy.GetGeneralListForGeneralHall();
		// Only the filled copy is tested. The reassignment of g stays inside the lambda, so order
		// keeps the original generals, and each one is filled again when it is placed below.
		order = order.FindAll(g => {
			g = FullfilGeneral(g);
			return CheckGeneralArmyOpen(g);
		});
		// After filtering, the sort puts the strongest generals first, so slots are filled from
		// the front of order.
		order.Sort(CompareGeneral);

		var MAX_SQUAD_GENERAL_COUNT = ArenaProxy.MAX_SQUAD_GENERALS;
		var teamCount = App.ProxyMgr.MarchTeamProxy.ActiveSquadCount;
		var teamList = new List<List<ArenaSquadInfo>>();

		// Locked positions stay null in every active team, and teams from ActiveSquadCount onward
		// stay null entirely, unlike GetArenaTeamList, which always builds 10 slots.
		var lockedSquadPositions = App.ProxyMgr.MarchTeamProxy.GetLockedSquadPosition();
		for (int i = 0; i < TEAM_MAX_COUNT; ++i)
		{
			List<ArenaSquadInfo> squadList = null;
			var arenaSquadCount = 0;
			if (i < teamCount)
			{
				squadList = new List<ArenaSquadInfo>();
				for (int j = 0; j < ArenaProxy.SQUAD_MAX_COUNT; ++j)
				{
					// With position 0 locked and 6 usable generals, team 0 gets generals 1 to 5 at
					// positions 1 to 5, and team 1 gets general 6 at position 1.
					if (order.Count <= 0 || lockedSquadPositions.Contains(j) || arenaSquadCount == MAX_SQUAD_GENERAL_COUNT)
					{
						squadList.Add(null);
						continue;
					}

					var general = FullfilGeneral(order[0]);
					var squadInfo = ArenaSquadInfo.Create(general.name, j, general.unitType, general.unitLevel, (int)general.unitQty);
					squadList.Add(squadInfo);
					order.RemoveAt(0);
					arenaSquadCount++;
				}
			}
			teamList.Add(squadList);
		}
		return teamList;
	}

	/// <summary>
	/// False when there is no unit type, when the matching troop building is missing, or when its
	/// level is 0 or below.
	/// </summary>
	private bool CheckGeneralArmyOpen(General ge)
	{
		bool isOK = true;
		if (ge == null || string.IsNullOrEmpty(ge.unitType)) return false;
		var troopType = (TroopProxy.TroopType)Enum.Parse(typeof(TroopProxy.TroopType), ge.unitType, true);
		var buildingName = TroopProxy.TroopBuildingNameDic[(int)troopType];
		var building = App.ProxyMgr.CityProxy.GetBuilding(buildingName);
		if (building == null) return false;
		if (building.level <= 0) return false;

		return isOK;
	}

	/// <summary>
	/// Orders by level, then general_quality, then evolveTimes, each descending, then by name
	/// ascending. A level 30 general comes before a level 25 one whatever their quality.
	/// </summary>
	private int CompareGeneral(General a, General b)
	{
		int result;
		int aGradeRank = App.GDSMgr.Getgeneral_stats(a.name).general_quality;
		int bGradeRank = App.GDSMgr.Getgeneral_stats(b.name).general_quality;
		result = a.level.CompareTo(b.level);
		if (result != 0) return -result;
		result = aGradeRank.CompareTo(bGradeRank);
		if (result != 0) return -result;
		result = a.evolveTimes.CompareTo(b.evolveTimes);
		if (result != 0) return -result;
		return a.name.CompareTo(b.name);
	}

}
