/*
 * Turns battle-watch events into scene switches. A realtime battle or a playback streak arrives as
 * an event and is wrapped in a Ticket that records how and from where it is watched. Distribute
 * then runs the worker picked from a delegate table by run type and watch type. Each worker builds
 * a scene argument and starts a cloud mask that switches scene once covered and lifts on a ready
 * or scene-loaded event. The scene reports its exit through ExitRealtime or ExitPlayback, which
 * either re-run a worker for the next battle or call CurtainCall to return to the entry scene;
 * curTicket carries the session across these steps, and Start must run first to build the table
 * and subscribe the handlers.
 */
using proto_structs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleSpectatorModule : Module
{
	/// <summary>
	/// Signature of the single end callback set through BattleSpectatorAddCallback; CurtainCall
	/// runs it once on the final exit and then clears it.
	/// </summary>
	public delegate void BattleEndCallback();

	/// <summary>
	/// Where watching began, which CurtainCall uses to pick the return scene; only MAP_VIEW returns
	/// to the map, every other value returns to the city.
	/// </summary>
	public enum EntryPoint
	{
		UNKNOWN = -1,
		CITY_VIEW,
		MAP_VIEW,
		/// <summary>
		/// Set when a realtime battle arrives while a battle scene is open; if a ticket is already
		/// active, Distribute replaces it with that ticket's entry point.
		/// </summary>
		OTHER_BATTLE
	}

	/// <summary>
	/// State of one watch session: a realtime ticket holds one battle in proto, while a playback
	/// ticket holds the streak with proto set to its first remaining battle, plus per-side status
	/// lists marking who fights, waits or has died.
	/// </summary>
	private class Ticket
	{
		public proto_structs.Battle proto;

		public List<proto_structs.Battle> protoStreak;

		public BattleV3.RunType runType;

		public BattleV3.WatchType watchType;

		public BattleSpectatorModule.EntryPoint entrypoint;

		/// <summary>
		/// UNSPECIFIED keeps each worker's own uncover event; any other value, together with the
		/// checker, replaces it in StartCloud.
		/// </summary>
		public EventId specifiedUncoverEvtId = EventId.UNSPECIFIED;

		public Predicate<object> specifiedUncoverChecker;

		/// <summary>
		/// Passed to the scene switch in CurtainCall, which also appends the end callback to it.
		/// </summary>
		public Action onAllExit;

		public Action onSwitchedTo;

		public Action onSwitchedBack;

		/// <summary>
		/// Copied from the playback argument; InitPlayers reduces both for arena playbacks.
		/// </summary>
		public int absentAttackerNum;

		public int absentDefenderNum;

		public List<PlayerBattleStatus> attackers;

		public List<PlayerBattleStatus> defenders;

		public int roundIndex;

		public bool showBattleCtrlWhenPlayBack = true;

		/// <summary>
		/// -1 means no map tile was recorded, and CurtainCall then focuses on the battle's own
		/// coordinates instead.
		/// </summary>
		public int mapX = -1;

		public int mapY = -1;

		public bool lastBattle = true;

		/// <summary>
		/// Builds one status entry per participant the streak needs, in streak order. Example:
		/// battles with winner_faction_id 1, then 0, then a lastTurn battle give attackers
		/// [Waiting, Waiting] and defenders [Waiting, Waiting], and then index 0 of each list
		/// becomes InBattle.
		/// </summary>
		public void InitPlayers()
		{
			this.attackers = new List<PlayerBattleStatus>();
			this.defenders = new List<PlayerBattleStatus>();
			// Realtime tickets and tickets without a streak keep both lists empty.
			if (this.runType == BattleV3.RunType.REALTIME || this.protoStreak == null)
			{
				return;
			}
			for (int i = 0; i < this.protoStreak.Count; i++)
			{
				proto_structs.Battle battle = this.protoStreak[i];
				// A lastTurn battle, or a streak of one, adds an entry to each side; any other
				// battle adds to the defenders when winner_faction_id is 0 and to the attackers
				// otherwise.
				if (battle.lastTurn || this.protoStreak.Count == 1)
				{
					PlayerBattleStatus playerBattleStatus = new PlayerBattleStatus();
					playerBattleStatus.battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
					this.attackers.Add(playerBattleStatus);
					PlayerBattleStatus playerBattleStatus2 = new PlayerBattleStatus();
					playerBattleStatus2.battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
					this.defenders.Add(playerBattleStatus2);
					this.attackers[0].battleStatus = PlayerBattleStatus.BattleStatus.InBattle;
					this.defenders[0].battleStatus = PlayerBattleStatus.BattleStatus.InBattle;
				}
				else if (battle.result.winner_faction_id == 0)
				{
					PlayerBattleStatus playerBattleStatus3 = new PlayerBattleStatus();
					playerBattleStatus3.battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
					this.defenders.Add(playerBattleStatus3);
				}
				else
				{
					PlayerBattleStatus playerBattleStatus4 = new PlayerBattleStatus();
					playerBattleStatus4.battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
					this.attackers.Add(playerBattleStatus4);
				}
			}
			// Only when both absent counts are positive are the listed entries subtracted, e.g. 5
			// absent attackers with 2 listed leaves 3.
			if (this.watchType == BattleV3.WatchType.PVP_ARENA && this.absentAttackerNum > 0 && this.absentDefenderNum > 0)
			{
				this.absentAttackerNum -= this.attackers.Count;
				this.absentDefenderNum -= this.defenders.Count;
			}
		}

		/// <summary>
		/// Called after ExitPlayback drops the finished battle, and relies on the lists built by
		/// InitPlayers over the full streak. It marks everyone Died, then revives the tail still
		/// owed to the remaining battles. Example: from the 3-battle streak above, dropping the
		/// first battle leaves num 1 and num2 2, so attackers become [Died, InBattle] and defenders
		/// [InBattle, Waiting].
		/// </summary>
		public void UpdatePlayer()
		{
			if (this.protoStreak == null || this.protoStreak.Count <= 0 || (this.attackers.Count <= 0 && this.defenders.Count <= 0))
			{
				return;
			}
			for (int i = 0; i < this.attackers.Count; i++)
			{
				this.attackers[i].battleStatus = PlayerBattleStatus.BattleStatus.Died;
			}
			for (int j = 0; j < this.defenders.Count; j++)
			{
				this.defenders[j].battleStatus = PlayerBattleStatus.BattleStatus.Died;
			}
			// num and num2 count the attacker and defender entries the remaining battles still
			// need, using the same rule as InitPlayers.
			int num = 0;
			int num2 = 0;
			for (int k = 0; k < this.protoStreak.Count; k++)
			{
				proto_structs.Battle battle = this.protoStreak[k];
				if (battle.lastTurn || this.protoStreak.Count <= 1)
				{
					num++;
					num2++;
				}
				else if (battle.result.winner_faction_id == 0)
				{
					num2++;
				}
				else
				{
					num++;
				}
			}
			// The first entry of each side's tail fights, later ones wait, and entries before it
			// stay Died.
			this.attackers[this.attackers.Count - num].battleStatus = PlayerBattleStatus.BattleStatus.InBattle;
			this.defenders[this.defenders.Count - num2].battleStatus = PlayerBattleStatus.BattleStatus.InBattle;
			for (int l = this.attackers.Count - num + 1; l < this.attackers.Count; l++)
			{
				this.attackers[l].battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
			}
			for (int m = this.defenders.Count - num2 + 1; m < this.defenders.Count; m++)
			{
				this.defenders[m].battleStatus = PlayerBattleStatus.BattleStatus.Waiting;
			}
		}

		/// <summary>
		/// A multi-battle streak starts at round 1 with lastBattle false; a single battle or
		/// realtime run uses round 0.
		/// </summary>
		public void InitRoundIndex()
		{
			if (this.runType == BattleV3.RunType.REALTIME || this.protoStreak == null)
			{
				this.roundIndex = 0;
				return;
			}
			if (this.protoStreak.Count <= 1)
			{
				this.lastBattle = true;
				this.roundIndex = 0;
			}
			else
			{
				this.lastBattle = false;
				this.roundIndex = 1;
			}
		}

		/// <summary>
		/// Round 0 never advances, so single battles stay at 0. For a 3-battle streak the rounds go
		/// 1, 2, 3, and lastBattle turns true once one battle is left.
		/// </summary>
		public void NextRound()
		{
			if (this.roundIndex > 0)
			{
				this.roundIndex++;
			}
			if (this.protoStreak.Count <= 1)
			{
				this.lastBattle = true;
			}
		}
	}

	/// <summary>
	/// Retry limit for refetching a realtime battle; ExitRealtime checks the same value written as
	/// a literal.
	/// </summary>
	private const int MAX_RETRY_TIMES = 3;

	private BattleSpectatorModule.BattleEndCallback endCallBack;

	private BattleSpectatorModule.Ticket curTicket;

	/// <summary>
	/// Worker table indexed by [(int)runType, (int)watchType].
	/// </summary>
	private Action[,] workers;

	private bool preventSelf;

	public BattleSpectatorModule()
	{
	}

	private void Start()
	{
		if (this.workers == null)
		{
			// Row 0 serves realtime and row 1 playback, and column order follows WatchType, so
			// both orders must match those enums' integer values. Playback columns 0 and 1 share
			// the city worker, and the realtime arena slot runs the playback arena worker.
			this.workers = new Action[,]
			{	
				{
					new Action(this.Worker_Realtime_SELF_CITY),
					new Action(this.Worker_Realtime_PVP_CITY),
					new Action(this.Worker_Realtime_PVP_WILD),
					new Action(this.Worker_Realtime_PVE_WILD),
					new Action(this.Worker_Playback_PVP_ARENA)
				},
				{
					new Action(this.Worker_Playback_PVP_CITY),
					new Action(this.Worker_Playback_PVP_CITY),
					new Action(this.Worker_Playback_PVP_WILD),
					new Action(this.Worker_Playback_PVE_WILD),
					new Action(this.Worker_Playback_PVP_ARENA)
				}
			};
		}
		// Handlers run on events posted through EventMgr, so curTicket and endCallBack only change
		// when one of these events arrives.
		this.AddListener(EventId.BattleSpectatorAddCallback, new EventKit.EventHandler(this.OnAddCallback));
		this.AddListener(EventId.BattleSpectatorRealtime, new EventKit.EventHandler(this.DistributeRealTime));
		this.AddListener(EventId.BattleSpectatorPlayback, new EventKit.EventHandler(this.DistributePlayback));
		this.AddListener(EventId.ReloginSuccess, new EventKit.EventHandler(this.OnReLoginSuccess));
		this.AddListener(EventId.ReloginQuitBattleCall, new EventKit.EventHandler(this.OnReLoginQuitBattleCall));
		this.AddListener(EventId.StartGlobalCloudMask, delegate(object param)
		{
			if (!this.preventSelf)
			{
				this.curTicket = null;
			}
			this.preventSelf = false;
		});
		// Dropping the callback here means CurtainCall adds nothing to onAllExit.
		this.AddListener(EventId.ClearBattleEndCallBack, delegate(object param)
		{
			this.endCallBack = null;
		});
	}

	/// <summary>
	/// Leaving a realtime battle after relogin goes through the normal refetch path, so the next
	/// battle on the same tile may be shown instead of exiting.
	/// </summary>
	private void OnReLoginQuitBattleCall(object param)
	{
		if (this.curTicket != null && this.curTicket.runType == BattleV3.RunType.REALTIME)
		{
			this.ExitRealtime(false);
		}
	}

	private void OnReLoginSuccess(object param)
	{
		if (this.curTicket != null && this.curTicket.runType == BattleV3.RunType.REALTIME)
		{
			App.EventMgr.Post(EventId.ReloginQuitBattleCheckCloudFinish, null);
		}
	}

	/// <summary>
	/// The cast yields null for any other parameter type, which clears the callback; a new callback
	/// replaces the previous one.
	/// </summary>
	private void OnAddCallback(object param)
	{
		this.endCallBack = (param as BattleSpectatorModule.BattleEndCallback);
	}

	private void DistributeRealTime(object param)
	{
		proto_structs.Battle battle = param as proto_structs.Battle;
		// A repeat event for the battle already being watched is ignored, so the scene is not
		// reloaded.
		if (this.curTicket != null && this.curTicket.proto.id == battle.id)
		{
			return;
		}
		BattleSpectatorModule.Ticket ticket = new BattleSpectatorModule.Ticket();
		ticket.proto = (param as proto_structs.Battle);
		ticket.runType = BattleV3.RunType.REALTIME;
		proto_structs.BattleType type = battle.type;
		switch (type)
		{
		case BattleType.BATTLE_TYPE_WILD:
		case BattleType.BATTLE_TYPE_BOSS_SUMMON:
		case BattleType.BATTLE_TYPE_TREASURE:
		case BattleType.BATTLE_TYPE_ALLIANCE_TERRITORY:
			ticket.watchType = BattleV3.WatchType.PVP_WILD;
			break;
		case BattleType.BATTLE_TYPE_PRIVATE_RAID:
		case BattleType.BATTLE_TYPE_PVE_BOSS:
			ticket.watchType = BattleV3.WatchType.PVE_WILD;
			break;
		default:
			// Types not listed here, arena and challenge mission among them, throw for realtime
			// watching.
			if (type != BattleType.BATTLE_TYPE_CITY)
			{
				if (type != BattleType.BATTLE_TYPE_CITY_MASS)
				{
					if (type != BattleType.BATTLE_TYPE_FRONTIER_FORTRESS)
					{
						throw new NotImplementedException();
					}
					ticket.watchType = BattleV3.WatchType.PVP_WILD;
				}
				else
				{
					ticket.watchType = BattleV3.WatchType.PVP_CITY;
				}
			}
			else
			{
				ticket.watchType = BattleV3.WatchType.PVP_CITY;
			}
			break;
		}
		// OTHER_BATTLE is resolved in Distribute; an unrecognised scene falls back to the city.
		if (App.SceneMgr.IsInCityScene)
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.CITY_VIEW;
		}
		else if (App.SceneMgr.IsInMapScene)
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.MAP_VIEW;
		}
		else if (App.SceneMgr.IsInBattleScene)
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.OTHER_BATTLE;
		}
		else
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.CITY_VIEW;
		}
		// The battle UI is disposed before the worker starts so the next scene builds its own.
		App.ProxyMgr.BattleUIProxy.Dispose();
		this.Distribute(ticket);
	}

	/// <summary>
	/// Expects a BattleSpectatorArg whose BattleList holds at least one battle, since index 0 is
	/// read without a check.
	/// </summary>
	private void DistributePlayback(object param)
	{
		BattleSpectatorArg param2 = param as BattleSpectatorArg;
		BattleSpectatorModule.Ticket ticket = new BattleSpectatorModule.Ticket();
		// Copying into a new list lets ExitPlayback remove finished battles without touching the
		// caller's list.
		ticket.protoStreak = new List<proto_structs.Battle>();
		ticket.protoStreak.AddRange(param2.BattleList);
		ticket.absentAttackerNum = param2.AbsentAttackerNum;
		ticket.absentDefenderNum = param2.AbsentDefenderNum;
		ticket.showBattleCtrlWhenPlayBack = param2.showBattleCtrlWhenPlayBack;
		ticket.proto = ticket.protoStreak[0];
		proto_structs.Battle battle = ticket.protoStreak[0];
		proto_structs.BattleType type = battle.type;
		switch (type)
		{
		case BattleType.BATTLE_TYPE_WILD:
		case BattleType.BATTLE_TYPE_BOSS_SUMMON:
		case BattleType.BATTLE_TYPE_TREASURE:
		case BattleType.BATTLE_TYPE_ALLIANCE_TERRITORY:
			ticket.watchType = BattleV3.WatchType.PVP_WILD;
			break;
		case BattleType.BATTLE_TYPE_PRIVATE_RAID:
		case BattleType.BATTLE_TYPE_PVE_BOSS:
			ticket.watchType = BattleV3.WatchType.PVE_WILD;
			break;
		default:
			if (type != BattleType.BATTLE_TYPE_CITY)
			{
				if (type != BattleType.BATTLE_TYPE_CITY_MASS)
				{
					if (type != BattleType.BATTLE_TYPE_FRONTIER_FORTRESS)
					{
						if (type != BattleType.BATTLE_TYPE_ARENA)
						{
							if (type != BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
							{
								throw new NotImplementedException();
							}
							ticket.watchType = BattleV3.WatchType.PVP_CITY;
						}
						else
						{
							ticket.watchType = BattleV3.WatchType.PVP_ARENA;
						}
					}
					else
					{
						ticket.watchType = BattleV3.WatchType.PVP_WILD;
					}
				}
				else
				{
					ticket.watchType = BattleV3.WatchType.PVP_CITY;
				}
			}
			else
			{
				ticket.watchType = BattleV3.WatchType.PVP_CITY;
			}
			break;
		}
		ticket.runType = BattleV3.RunType.PLAYBACK;
		// From the map, the current tile is saved so CurtainCall can return focus to it.
		if (App.SceneMgr.IsInCityScene)
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.CITY_VIEW;
		}
		else if (App.SceneMgr.IsInMapScene)
		{
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.MAP_VIEW;
			ticket.mapX = MapView.Current.At.x;
			ticket.mapY = MapView.Current.At.y;
		}
		else
		{
			// Any other scene, a battle scene included, is stored as UNKNOWN, which CurtainCall
			// treats like the city.
			ticket.entrypoint = BattleSpectatorModule.EntryPoint.UNKNOWN;
		}
		// InitPlayers needs runType and the streak to be set first, which is why it runs only now.
		ticket.InitPlayers();
		ticket.InitRoundIndex();
		App.ProxyMgr.BattleUIProxy.Dispose();
		// Distribution is deferred until every dialog has closed; the ticket is captured by the
		// delegate.
		App.GUIMgr.CloseAllDialogs(delegate
		{
			this.Distribute(ticket);
		});
	}

	/// <summary>
	/// Makes the ticket current and runs its worker. ExitPlayback passes the same ticket back here
	/// for each next battle.
	/// </summary>
	private void Distribute(BattleSpectatorModule.Ticket newTicket)
	{
		// A battle started from inside another battle inherits the first one's return target and
		// exit callbacks, so leaving the chain returns to where watching first began.
		if (this.curTicket != null && newTicket.entrypoint == BattleSpectatorModule.EntryPoint.OTHER_BATTLE)
		{
			Utils.Assert(newTicket.runType == BattleV3.RunType.REALTIME, string.Empty);
			newTicket.entrypoint = this.curTicket.entrypoint;
			newTicket.mapX = this.curTicket.mapX;
			newTicket.mapY = this.curTicket.mapY;
			newTicket.onAllExit = this.curTicket.onAllExit;
			newTicket.onSwitchedBack = this.curTicket.onSwitchedBack;
		}
		this.curTicket = newTicket;
		// Throws if either enum value falls outside the table's 2 rows or 5 columns.
		this.workers[(int)this.curTicket.runType, (int)this.curTicket.watchType]();
	}

	/// <summary>
	/// Every worker ends here; a ticket-specified uncover event overrides the one the worker chose.
	/// </summary>
	private void StartCloud(CloudMaskArg cloudArg)
	{
		if (this.curTicket.specifiedUncoverEvtId != EventId.UNSPECIFIED)
		{
			cloudArg.uncoverEventId = this.curTicket.specifiedUncoverEvtId;
			cloudArg.uncoverPredicate = this.curTicket.specifiedUncoverChecker;
		}
		// The flag stays true until the StartGlobalCloudMask listener takes this cloud (EventMgr
		// delivers an event posted during another's delivery after it), so the listener keeps
		// curTicket for a cloud this module starts, and drops it for a cloud started anywhere else.
		this.preventSelf = true;
		App.EventMgr.Post(EventId.StartGlobalCloudMask, cloudArg);
	}

	/// <summary>
	/// Switches to the city battle scene with no argument and lifts the cloud when
	/// RealtimeBattleReadyToPlay arrives.
	/// </summary>
	private void Worker_Realtime_SELF_CITY()
	{
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_city, null);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.RealtimeBattleReadyToPlay;
		this.StartCloud(cloudMaskArg);
	}

	/// <summary>
	/// Realtime workers share this shape: the scene receives the battle and ExitRealtime as its
	/// exit callback, and the cloud lifts on RealtimeBattleReadyToPlay.
	/// </summary>
	private void Worker_Realtime_PVP_CITY()
	{
		ScenePvP_CITY.PVPCityArg arg = new ScenePvP_CITY.PVPCityArg();
		arg.retp = BattleV3.RunType.REALTIME;
		arg.attackerPlayerId = this.curTicket.proto.attacker.player_id;
		arg.defenderPlayerId = this.curTicket.proto.defender.player_id;
		arg.defenderCampType = (proto_structs.CampType)this.curTicket.proto.defender_camp;
		arg.battleData = this.curTicket.proto;
		arg.exitCallback = new Action<bool>(this.ExitRealtime);
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_city, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.RealtimeBattleReadyToPlay;
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	private void Worker_Realtime_PVE_WILD()
	{
		ScenePvE.PVEWildArg arg = new ScenePvE.PVEWildArg();
		arg.retp = BattleV3.RunType.REALTIME;
		arg.attackerPlayerId = this.curTicket.proto.attacker.player_id;
		arg.battleData = this.curTicket.proto;
		arg.exitCallback = new Action<bool>(this.ExitRealtime);
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pve_wild, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.RealtimeBattleReadyToPlay;
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	private void Worker_Realtime_PVP_WILD()
	{
		ScenePvP_Wild.PVPWildArg arg = new ScenePvP_Wild.PVPWildArg();
		arg.retp = BattleV3.RunType.REALTIME;
		arg.attackerPlayerId = this.curTicket.proto.attacker.player_id;
		arg.defenderPlayerId = this.curTicket.proto.defender.player_id;
		arg.battleData = this.curTicket.proto;
		arg.exitCallback = new Action<bool>(this.ExitRealtime);
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_wild, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.RealtimeBattleReadyToPlay;
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	/// <summary>
	/// Playback workers pass the ticket's round, status lists and absent counts, and use
	/// ExitPlayback as the exit callback.
	/// </summary>
	private void Worker_Playback_PVP_CITY()
	{
		ScenePvP_CITY.PVPCityArg arg = new ScenePvP_CITY.PVPCityArg
		{
			retp = BattleV3.RunType.PLAYBACK,
			defenderCampType = (proto_structs.CampType)this.curTicket.proto.defender_camp,
			battleData = this.curTicket.proto,
			exitCallback = new Action<bool>(this.ExitPlayback),
			absentAttackerNum = this.curTicket.absentAttackerNum,
			absentDefenderNum = this.curTicket.absentDefenderNum,
			attackers = this.curTicket.attackers,
			defenders = this.curTicket.defenders,
			roundIndex = this.curTicket.roundIndex,
			lastBattle = this.curTicket.lastBattle,
			showBattleCtrlWhenPlayBack = this.curTicket.showBattleCtrlWhenPlayBack
		};
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_city, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.SceneLoaded;
		// SceneLoaded carries the loaded SceneId, so the cloud lifts only once this exact scene
		// has loaded.
		cloudMaskArg.uncoverPredicate = ((object obj) => (SceneId)obj == SceneId.scn_pvp_city);
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	private void Worker_Playback_PVE_WILD()
	{
		ScenePvE.PVEWildArg arg = new ScenePvE.PVEWildArg
		{
			retp = BattleV3.RunType.PLAYBACK,
			battleData = this.curTicket.proto,
			exitCallback = new Action<bool>(this.ExitPlayback),
			absentAttackerNum = this.curTicket.absentAttackerNum,
			absentDefenderNum = this.curTicket.absentDefenderNum,
			attackers = this.curTicket.attackers,
			defenders = this.curTicket.defenders,
			roundIndex = this.curTicket.roundIndex,
			lastBattle = this.curTicket.lastBattle,
			showBattleCtrlWhenPlayBack = this.curTicket.showBattleCtrlWhenPlayBack
		};
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pve_wild, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.SceneLoaded;
		cloudMaskArg.uncoverPredicate = ((object obj) => (SceneId)obj == SceneId.scn_pve_wild);
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	private void Worker_Playback_PVP_WILD()
	{
		ScenePvP_Wild.PVPWildArg arg = new ScenePvP_Wild.PVPWildArg
		{
			retp = BattleV3.RunType.PLAYBACK,
			battleData = this.curTicket.proto,
			exitCallback = new Action<bool>(this.ExitPlayback),
			absentAttackerNum = this.curTicket.absentAttackerNum,
			absentDefenderNum = this.curTicket.absentDefenderNum,
			attackers = this.curTicket.attackers,
			defenders = this.curTicket.defenders,
			roundIndex = this.curTicket.roundIndex,
			lastBattle = this.curTicket.lastBattle,
			showBattleCtrlWhenPlayBack = this.curTicket.showBattleCtrlWhenPlayBack
		};
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_wild, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.SceneLoaded;
		cloudMaskArg.uncoverPredicate = ((object obj) => (SceneId)obj == SceneId.scn_pvp_wild);
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	private void Worker_Playback_PVP_ARENA()
	{
		ScenePvP_Arena.PVPCityArenaArg arg = new ScenePvP_Arena.PVPCityArenaArg
		{
			retp = BattleV3.RunType.PLAYBACK,
			battleData = this.curTicket.proto,
			exitCallback = new Action<bool>(this.ExitPlayback),
			absentAttackerNum = this.curTicket.absentAttackerNum,
			absentDefenderNum = this.curTicket.absentDefenderNum,
			attackers = this.curTicket.attackers,
			defenders = this.curTicket.defenders,
			roundIndex = this.curTicket.roundIndex,
			lastBattle = this.curTicket.lastBattle,
			showBattleCtrlWhenPlayBack = this.curTicket.showBattleCtrlWhenPlayBack
		};
		CloudMaskArg cloudMaskArg = new CloudMaskArg();
		cloudMaskArg.onFinishCover = delegate
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_pvp_arena, arg);
		};
		cloudMaskArg.onStartUncover = this.curTicket.onSwitchedTo;
		cloudMaskArg.uncoverEventId = EventId.SceneLoaded;
		cloudMaskArg.uncoverPredicate = ((object obj) => (SceneId)obj == SceneId.scn_pvp_arena);
		cloudMaskArg.onFinishUncover = delegate
		{
		};
		this.StartCloud(cloudMaskArg);
	}

	/// <summary>
	/// Looks for another battle on the same tile. A new, unexpired battle with a different id
	/// replaces proto and reruns the same worker; otherwise the fetch is repeated up to 3 times,
	/// giving at most 4 fetches, before CurtainCall. The exitAll argument is not read.
	/// </summary>
	private void ExitRealtime(bool exitAll = false)
	{
		if (this.curTicket == null)
		{
			return;
		}
		int iX;
		int iY;
		int retry = 0;
		// Coordinates are captured once, so retries keep querying the original tile even if proto
		// changes.
		iX = (int)this.curTicket.proto.x;
		iY = (int)this.curTicket.proto.y;
		SocketMgr.FailCallbak onFail = delegate
		{
			this.CurtainCall();
		};
		// Declared as null first so the delegate can pass itself to the retry fetch.
		BattleProxy.OnBattleDataCallback onData = null;
		onData = delegate(RpBattleInfo bi)
		{
			proto_structs.Battle battle = this.curTicket.proto;
			// A missing, expired or identical battle counts as no new battle and leads to a retry.
			if (bi.info != null && !BattleProxy.IsBattleExpired(bi.info) && bi.info.id != battle.id)
			{
				this.curTicket.proto = bi.info;
				this.workers[(int)this.curTicket.runType, (int)this.curTicket.watchType]();
			}
			else if (retry < 3)
			{
				retry++;
				FetchBattleTask.Arg arg = new FetchBattleTask.Arg();
				arg.x = iX;
				arg.y = iY;
				arg.interruptedEventId = EventId.StartGlobalCloudMask;
				// Only retries wait a second; the first fetch below sets no delay.
				arg.delay = 1f;
				arg.onFail = onFail;
				arg.onData = onData;
				App.TaskMgr.Exec(new FetchBattleTask(arg));
			}
			else
			{
				this.CurtainCall();
			}
		};
		FetchBattleTask.Arg arg2 = new FetchBattleTask.Arg();
		arg2.x = iX;
		arg2.y = iY;
		arg2.interruptedEventId = EventId.StartGlobalCloudMask;
		arg2.onFail = onFail;
		arg2.onData = onData;
		App.TaskMgr.Exec(new FetchBattleTask(arg2));
	}

	/// <summary>
	/// With exitAll the whole streak is abandoned; otherwise the finished battle is dropped and the
	/// next one is shown, or CurtainCall runs when the streak is empty.
	/// </summary>
	private void ExitPlayback(bool exitAll = false)
	{
		if (exitAll)
		{
			this.CurtainCall();
			return;
		}
		// Removal must come before UpdatePlayer and NextRound, because both read the remaining
		// streak count.
		this.curTicket.protoStreak.RemoveAt(0);
		if (this.curTicket.protoStreak.Count <= 0)
		{
			this.CurtainCall();
			return;
		}
		this.curTicket.proto = this.curTicket.protoStreak[0];
		this.curTicket.UpdatePlayer();
		this.curTicket.NextRound();
		this.Distribute(this.curTicket);
	}

	/// <summary>
	/// Coroutine form of CurtainCall that finishes after a single step.
	/// </summary>
	private IEnumerator StopWatching()
	{
		this.CurtainCall();
		yield break;
	}

	/// <summary>
	/// Ends the session: it needs a non-null curTicket, returns to the entry scene, disposes the
	/// battle UI and clears the ticket.
	/// </summary>
	private void CurtainCall()
	{
		// The end callback is chained onto onAllExit so it runs only after the return switch
		// finishes, then clears itself.
		if (this.endCallBack != null)
		{
			Action action = delegate
			{
				this.endCallBack();
				this.endCallBack = null;
			};
			if (this.curTicket.onAllExit == null)
			{
				this.curTicket.onAllExit = action;
			}
			else
			{
				this.curTicket.onAllExit += action;
			}
		}
		if (this.curTicket.entrypoint == BattleSpectatorModule.EntryPoint.CITY_VIEW)
		{
			GameUtils.SwitchToCityScene(this.curTicket.onSwitchedBack, this.curTicket.onAllExit, null);
		}
		else if (this.curTicket.entrypoint == BattleSpectatorModule.EntryPoint.MAP_VIEW)
		{
			SceneMap.EnterArg enterArg = new SceneMap.EnterArg
			{
				action = SceneMap.EnterArg.Action.FocusOnTile
			};
			// Saved coordinates win when both are non-negative; otherwise the battle's own x and y
			// are used.
			if (this.curTicket.mapX >= 0 && this.curTicket.mapY >= 0)
			{
				enterArg.coord = new Coord(this.curTicket.mapX, this.curTicket.mapY);
			}
			else
			{
				enterArg.coord = new Coord((int)this.curTicket.proto.x, (int)this.curTicket.proto.y);
			}
			GameUtils.SwitchToMapScene(enterArg, this.curTicket.onSwitchedBack, this.curTicket.onAllExit, null, null);
		}
		else
		{
			GameUtils.SwitchToCityScene(this.curTicket.onSwitchedBack, this.curTicket.onAllExit, null);
		}
		// Cleared last because the switch calls above read the ticket's callbacks and coordinates.
		App.ProxyMgr.BattleUIProxy.Dispose();
		this.curTicket = null;
	}
}
