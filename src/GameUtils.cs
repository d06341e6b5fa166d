/*
 * Holds static game helpers: relocation checks, battle playback launchers, scene switches behind a
 * global cloud mask, an unlock check and a dictionary sync. The static constructor fills
 * relocateVerifiers once. CanDoRandomRelocate then runs those checks in order and reports the i18n
 * key of the first one that holds. Each scene switch posts StartGlobalCloudMask with a
 * CloudMaskArg whose onFinishCover performs SwitchToScene, so the scene changes only after the
 * screen is covered. The playback helpers build a BattleSpectatorArg and post
 * BattleSpectatorPlayback, or show a confirmation if the battle list is empty.
 */
using System.Collections.Generic;
using System;
using proto_structs;
using UnityEngine;
using GDSKit;

public static class GameUtils
{
	/// <summary>
	/// Each entry pairs a blocking condition with the i18n key reported when it holds.
	/// </summary>
	private static List<Tupple<Func<bool>, string> >	relocateVerifiers;

	/// <summary>
	/// List order is check priority, because the first check that holds decides the reason. Two
	/// entries share the same key.
	/// </summary>
	static GameUtils()
	{
		List<Tupple<Func<bool>, string>>	verifiers = new List<Tupple<Func<bool>, string>>();
		
		// 己方正在被攻击
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.IsSelfCityUnderAttack, 
													 "popup.city_under_attack_cannot_move_city"));
		// 敌对行军正在前往
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.IsEnemyMarchingToSelfCity, 
													 "popup.enemy_march_coming_cannot_move_city"));
		// 同盟行军正在前往
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.IsAllianceMarchingToSelfCity, 
													 "popup.friend_march_coming_cannot_move_city"));
		// 正在集结
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.IsSelfMarchMass,
													 "mass.participant.prompt.relocate"));
		// 行军在外
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.IsSelfMarchBusy, 
													 "popup.march_outside_cannot_move_city"));
		// 被增援
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.HasReinfoTeam, 
													 "errors.being_reinforce_relocate_failed"));
		// 强行驻扎
		verifiers.Add(new Tupple<Func<bool>, string>(GameUtils.HasTeamGarrInAllianceStrongHold, 
													 "popup.march_outside_cannot_move_city"));
		
		relocateVerifiers = verifiers;
	}

	/// <summary>
	/// True only for a Camp tile that no march in AllMarches has as its destination.
	/// </summary>
	public static bool IsAnchorableTile(MapTileVO vo)
	{
		if (vo.type != MapTileType.Camp)
			return false;
			
		Dictionary<string, MarchVO> allMarchVOs = App.ProxyMgr.MarchProxy.AllMarches;
		foreach(KeyValuePair<string, MarchVO> kv in allMarchVOs)
		{
			if (kv.Value.dst == vo.coord)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// The coordinate is not used, so the result matches a random relocate.
	/// </summary>
	public static bool CanDoRelocate(Coord c, out string reason)
	{
		return GameUtils.CanDoRandomRelocate(out reason);
	}
	
	/// <summary>
	/// 检测是否可以随机搬家. 如果不可以随机搬家, 通过reason参数(i18n code)返回失败原因.
	/// </summary>
	/// <returns><c>true</c> if this instance can random relocate the specified reason; otherwise, <c>false</c>.</returns>
	/// <param name="reason">Reason.</param>
	public static bool CanDoRandomRelocate(out string reason)
	{
		// The first check that holds wins. For example, if a march is massing and also not idle,
		// the reason is "mass.participant.prompt.relocate", because IsSelfMarchMass runs before
		// IsSelfMarchBusy.
		foreach(Tupple<Func<bool>, string> kv in relocateVerifiers)
		{
			Func<bool>	verify = kv.Item1;
			if (verify())
			{
				reason = kv.Item2;
				return false;
			}
		}
		
		// The out parameter must be assigned on success too, so it gets an empty key.
		reason = string.Empty;
		
		return true;
	}

	private static bool IsSelfCityUnderAttack()
	{
		return App.ProxyMgr.BattleProxy.IsSelfCityInBattle();
	}
	
	/// <summary>
	/// Only AttackerMarches are scanned, and any single hostile march is enough.
	/// </summary>
	private static bool IsEnemyMarchingToSelfCity()
	{
		foreach(var kv in App.ProxyMgr.MarchProxy.AttackerMarches)
		{
			MarchVO vo = kv.Value;
			
			if (vo.IsHostileToCityMarch())
			{
				return true;
			}
		}
		
		return false;
	}
	
	private static bool IsAllianceMarchingToSelfCity()
	{
		return false;
	}
	
	/// <summary>
	/// Any own march that is not idle blocks relocation.
	/// </summary>
	private static bool IsSelfMarchBusy()
	{
		foreach(var kv in App.ProxyMgr.MarchProxy.Marches)
		{
			MarchVO vo = kv.Value;
			
			if (!vo.IsIdle())
			{
				return true;
			}
		}
		
		return false;
	}
	
	private static bool IsSelfMarchMass()
	{
		foreach(var kv in App.ProxyMgr.MarchProxy.Marches)
		{
			MarchVO vo = kv.Value;
			
			if (vo.IsMassing())
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// A null list is treated as having no reinforcements.
	/// </summary>
	private static bool HasReinfoTeam()
	{
		List<RpReinforceTeam> teams = App.ProxyMgr.MarchProxy.ReinforceTeams;
		
		return teams != null && teams.Count > 0;
	}
	
	/// <summary>
	/// True as soon as any march team is stationed at an alliance stronghold.
	/// </summary>
	private static bool HasTeamGarrInAllianceStrongHold()
	{
		List<MarchTeam> teamVOs = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
		
		for (int i = 0; i < teamVOs.Count; i++)
		{
			MarchTeam	teamVO = teamVOs[i];
			if (App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(teamVO))
			{
				return true;
			}
		}
		
		return false;
	}

	#region scene switch
	/// <summary>
	/// Only posts the event with the battle; the listener does the switching.
	/// </summary>
	public static void SwitchToRealtimeBattleScene(Battle b)
	{
		App.EventMgr.Post(EventId.BattleSpectatorRealtime, b);
	}
	
	/// <summary>
	/// 播出战斗记录
	/// </summary>
	/// <param name="report"></param>
	public static void PlaybackCommonBattle(BattleReportContent report, bool isShareBattle = false)
	{
		// On an empty list only a confirmation is shown, and the share flag stays as it was.
		if (report.battleList.Count <= 0)
		{
			App.GUIMgr.OpenConfirmation("战斗列表为空!");
			return;
		}
		// Set before the event is posted so the playback side reads the current share mode. The
		// absent attacker count is fixed at 0 here.
		App.ProxyMgr.BattleShareProxy.isShareBattle = isShareBattle;
		if (isShareBattle)
		{
			App.ProxyMgr.BattleShareProxy.SetSharerIsAttacker(report);
		}
		BattleSpectatorArg arg = new BattleSpectatorArg();
		arg.BattleList = report.battleList;
		arg.AbsentAttackerNum = 0;
		arg.AbsentDefenderNum = report.absenteeList.Count;
		App.EventMgr.Post(EventId.BattleSpectatorPlayback, arg);
	}
	
	/// <summary>
	/// The result fields are stored on the share proxy for playback to read. The absent counts come
	/// from ArenaProxy.arenaFightInfo, not from the battleInfo argument.
	/// </summary>
	public static void PlaybackArenaBattle(RpArenaFightInfo battleInfo, bool isShareBattle = false)
	{
		if (battleInfo.battleList.Count <= 0)
		{
			App.GUIMgr.OpenConfirmation("战斗列表为空!");
			return;
		}
		App.ProxyMgr.BattleShareProxy.isShareBattle = isShareBattle;
		if (isShareBattle)
		{
			App.ProxyMgr.BattleShareProxy.SetSharerIsAttacker(battleInfo);
		}
		AraneBattleResult araneBattleResult = new AraneBattleResult();
		araneBattleResult.beforeRank = battleInfo.beforeRank;
		araneBattleResult.lastRank = battleInfo.lastRank;
		araneBattleResult.winner = battleInfo.winner;
		araneBattleResult.rewardGold = battleInfo.rewardGold;
		App.ProxyMgr.BattleShareProxy.araneBattleResult = araneBattleResult;
		BattleSpectatorArg arg = new BattleSpectatorArg();
		arg.BattleList = battleInfo.battleList;
		arg.AbsentAttackerNum = App.ProxyMgr.ArenaProxy.arenaFightInfo.attUnitCount;
		arg.AbsentDefenderNum = App.ProxyMgr.ArenaProxy.arenaFightInfo.defUnitCount;
		App.EventMgr.Post(EventId.BattleSpectatorPlayback, arg);
	}
	
	/// <summary>
	/// 重播战斗记录
	/// </summary>
	/// <param name="battleList">Battle list.</param>
    public static void SwitchToPlaybackBattleScene(List<Battle> battleList, bool showBattleCtrlWhenPlayBack = true)
    {
		// Unlike the two helpers above, this leaves the share flag untouched and leaves the absent
		// counts at their defaults.
		if (battleList.Count <= 0)
		{
			App.GUIMgr.OpenConfirmation("战斗列表为空!");
			return;
		}
		
		BattleSpectatorArg arg = new BattleSpectatorArg();
		arg.BattleList = battleList;
        arg.showBattleCtrlWhenPlayBack = showBattleCtrlWhenPlayBack;
		App.EventMgr.Post(EventId.BattleSpectatorPlayback, arg);
    }

	public static void SwitchToCityScene(Action onStartUncover = null,
										 Action onCloudUncovered = null,
									     System.Collections.IEnumerator underCoverCor = null)
	{
		// Calling this while already in the city scene trips the assertion.
		Utils.Assert(!App.SceneMgr.IsInCityScene, "Attempting switch to self.");
		
		CloudMaskArg arg = new CloudMaskArg();
		// Runs once the cloud fully covers the screen. ExitMapScene is called only when the main
		// chrome exists.
		arg.onFinishCover = () =>
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_city);
            if (App.GUIMgr != null && App.GUIMgr.MainChrome != null)
            {
                App.GUIMgr.MainChrome.ExitMapScene();
            }
		};
        arg.onStartUncover = onStartUncover;
        arg.onFinishUncover = onCloudUncovered;
		arg.underCoverCor = underCoverCor;
		arg.uncoverEventId = EventId.CityViewUncoverCloud;
		App.EventMgr.Post(EventId.StartGlobalCloudMask, arg);
	}
	
	/// <summary>
	/// Has no self-switch assertion. The index is passed to SwitchToScene unchanged.
	/// </summary>
	public static void SwitchToOuterCity(int index, 
						Action onStartUncover = null, 
						Action onCloudUncovered = null,
						System.Collections.IEnumerator underCoverCor = null)
	{
		CloudMaskArg arg = new CloudMaskArg();
		arg.onFinishCover = () =>
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_outer_city, index);
		};
        arg.onStartUncover = onStartUncover;
        arg.onFinishUncover = onCloudUncovered;
		arg.underCoverCor = underCoverCor;
		arg.uncoverEventId = EventId.CityViewUncoverCloud;
		App.EventMgr.Post(EventId.StartGlobalCloudMask, arg);
	}
	
	public static bool CheckLuckyDrawUnlockWithToaster()
	{
		function_unlock	unlockConf = function_unlock.GetInstance("unlock_lucky_draw");
		int	stageLevel = App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel();
        // Unlocked only when the mission level strictly exceeds game_level. With game_level 5,
        // level 5 shows the toaster and returns false, while level 6 returns true.
        if (stageLevel > unlockConf.game_level)
        {
			return true;
        }
		else
		{
			Dictionary<string, object>	args = new Dictionary<string, object>();
			args.Add("game_level", unlockConf.game_level);
			
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.trigger_fte.luckydraw", args), -1, false);
			
			return false;
		}
	}

	public static void ShowLuckDraw(bool param = true)
	{
		App.EventMgr.PostLuaEvent("luckyDrawShow",param);
	}

	public static void SwitchToMapScene(SceneMap.EnterArg arg = null, 
							Action onStartUncover = null, 
							Action onCloudUncovered = null,
							System.Collections.IEnumerator underCoverCor = null,
							Action OnSwitchFinish = null)
	{
		Utils.Assert(!App.SceneMgr.IsInMapScene, "Attempting switch to self.");
		// Below the unlock level the player only gets a toaster naming the required level, and no
		// mask is posted.
		if (App.ProxyMgr.PlayerProxy.player.level < App.ProxyMgr.MapProxy.unlock_level)
		{
			Dictionary<string, object>	args = new Dictionary<string, object>();
			args.Add("unlock_level", App.ProxyMgr.MapProxy.unlock_level);
			
			string	toaster = DI18n.T("toaster_world_map_locked", args);
			App.GUIMgr.ShowTextToaster(toaster);
			
			return;
		}
	
		CloudMaskArg pArg = new CloudMaskArg();
		// Order inside the callback: switch the scene, run OnSwitchFinish, then tell the main
		// chrome it is in the map.
		pArg.onFinishCover = () =>
		{
			App.SceneMgr.SwitchToScene(SceneId.scn_map, arg);
            if (null != OnSwitchFinish)
            {
                OnSwitchFinish.Invoke();
            }
            if (App.GUIMgr != null && App.GUIMgr.MainChrome != null)
            {
                App.GUIMgr.MainChrome.EnterMapScene();
            }
		};
        pArg.onStartUncover = onStartUncover;
        pArg.onFinishUncover = onCloudUncovered;
		pArg.underCoverCor = underCoverCor;
		pArg.uncoverEventIds.Add(EventId.MapViewUncoverCloud);
		// The cloud lifts only once the scene manager reports that the map scene is active.
		pArg.uncoverPredicate = (object obj) =>
		{
			return App.SceneMgr.IsInMapScene;
		};
		
		App.EventMgr.Post(EventId.StartGlobalCloudMask, pArg);
	}
	#endregion

	#region utils
	public class PerfTimer : IDisposable
	{
		public PerfTimer(string name)
		{
			this.name = name;
			this.stamp = Environment.TickCount;
		}
		
		public void Dispose()
		{
			int	stamp = Environment.TickCount;
		}
			
		private int stamp;
		private string name;
	}
	
	/// <summary>
	/// Makes dst match src's keys. Keys missing from src are removed, new keys are added, and
	/// shared keys are overwritten or passed to updater. Example: dst {a,b} and src {b,c} leave dst
	/// as {b,c}, with b updated and c added. For reference types with an updater, the existing dst
	/// object is kept and updater(dstValue, srcValue) applies the change to it.
	/// </summary>
	public static void UpdateDictionary<K, T>(Dictionary<K, T> src, 
											  Dictionary<K, T> dst,
											  Action<T, T> updater = null)
	{
		Utils.AssertNotNull(src);
		Utils.AssertNotNull(dst);
		
		// Keys are copied to an array first because removing from a Dictionary while enumerating
		// its Keys throws InvalidOperationException.
		Dictionary<K, T>.KeyCollection	dstKeys = dst.Keys;
		K[]	copy = new K[dstKeys.Count];
		dstKeys.CopyTo(copy, 0);
		foreach(K key in copy)
		{
			if (!src.ContainsKey(key))
			{
				dst.Remove(key);
			}
		}
		
		foreach(KeyValuePair<K, T> kv in src)
		{
			if (!dst.ContainsKey(kv.Key))
			{
				dst.Add(kv.Key, kv.Value);
				
				continue;
			}
			
			Type	valueType = typeof(T);
			// Value types, and calls without an updater, always overwrite the entry.
			if (valueType.IsValueType || valueType.IsEnum || updater == null)
			{
				dst[kv.Key] = kv.Value;
			}
			else
			{
				updater(dst[kv.Key], kv.Value);
			}
		}
	}
	#endregion
}
