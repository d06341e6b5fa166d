/*
 * Keeps the client's copy of the player's march teams and answers gameplay queries about them. The
 * list arrives whole through the MARCH_TEAM_LIST response and is then patched one team at a time
 * through MARCH_TEAM_INFO. Both handlers compare old and new status and post events, play a sound
 * or show a toaster. Other methods read the stored list: lookups, power and troop sums, march
 * readiness and status classification. Others build enemy teams from config rows by reflection,
 * rate squads through App.GameFormula and the buff proxy, and turn a distance into march seconds
 * from the slowest squad. Most queries need the list to have arrived first.
 */
using GDSKit;
using proto_structs;
using common;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// 军队
/// </summary>
public class MarchTeamProxy : Proxy
{
		/// <summary>
		/// Tag and key under which a player power value is stored in player config. Both response
		/// handlers read it with a default of "0" and parse it as a ulong, so a stored value that
		/// isn't a plain unsigned number makes ulong.Parse throw inside the handler.
		/// </summary>
		const string TAG_MARCH_TEAM = "TAG_MARCH_TEAM";
		const string KEY_PLAYER_POWER = "KEY_PLAYER_POWER";

		/// <summary>
		/// Stays null until the first list response or a call to the marchTeamList setter.
		/// OnRpMarchTeamList replaces it as a whole, while OnRpMarchTeamInfo edits its marchTeam
		/// list in place. GetMostPowerTeam, GetAvailableTeam, IsGeneralInTeam and OnRpMarchTeamInfo
		/// iterate it without a null check, so they need the list to be loaded.
		/// </summary>
		private RpMarchTeamList _marchTeamList;

		// 变化的参数
		private Tupple<ulong, ulong> delayedChangeParam;

		/// <summary>
		/// Nothing is set up here; network listeners are attached only in DoInit, so a new instance
		/// receives no team data until DoInit runs.
		/// </summary>
		public MarchTeamProxy ()
		{

		}

		#region IProxy
		/// <summary>
		/// Attaching the listeners here and detaching them in DoDestroy keeps the handlers alive
		/// exactly as long as the proxy itself.
		/// </summary>
		public override void DoInit ()
		{
				RegisterNetworkHandlers ();
		}
		
		public override void DoDestroy ()
		{
				UnRegisterNetworkHandlers ();
		}
		#endregion
		
		#region socket network
		/// <summary>
		/// The same method groups are passed to AddListener and RmListener. C# delegates built from
		/// the same instance method on the same object compare equal, so the removal in
		/// UnRegisterNetworkHandlers can match these registrations.
		/// </summary>
		public void RegisterNetworkHandlers ()
		{
				App.SocketMgr.AddListener (ResponseId.MARCH_TEAM_LIST, OnRpMarchTeamList);
				App.SocketMgr.AddListener (ResponseId.MARCH_TEAM_INFO, OnRpMarchTeamInfo);
		}
		
		public void UnRegisterNetworkHandlers ()
		{
				App.SocketMgr.RmListener (ResponseId.MARCH_TEAM_LIST, OnRpMarchTeamList);
				App.SocketMgr.RmListener (ResponseId.MARCH_TEAM_INFO, OnRpMarchTeamInfo);
		}
		
		#endregion

		#region Getter and Setter
		/// <summary>
		/// Linear search by string equality on marchTeamId. Returns null when the list or its inner
		/// team list is missing, or when no team matches. With duplicate ids the first team in list
		/// order wins.
		/// </summary>
		public MarchTeam GetMarchTeamById (string marchTeamId)
		{
				if (_marchTeamList != null && _marchTeamList.marchTeam != null) {
						return _marchTeamList.marchTeam.Find (mt => mt.marchTeamId == marchTeamId);
				}
				return null;
		}

		/// <summary>
		/// Only the default city is supported: any non-empty cityId throws UnityException. With no
		/// list loaded a new empty list is returned. Otherwise the stored list object itself is
		/// returned, so a caller that adds, removes or reorders entries changes the proxy's state.
		/// </summary>
		public List<MarchTeam> GetAllMarchTeam (string cityId = null)
		{
				if (string.IsNullOrEmpty (cityId)) {
						if (_marchTeamList == null) {
								// Make sure this function is not return null.
								return new List<MarchTeam> ();
						}
						return _marchTeamList.marchTeam;
				} else {
						throw new UnityException ("we dont have the second city at this moment.");
				}
		}


		/// <summary>
		/// Returns the first general whose teamPosition equals pos, scanning the team's general
		/// list in order. It returns null when no slot matches. The team argument must not be null.
		/// </summary>
		public static General GetMarchTeamGeneralByPos (MarchTeam mt, uint pos)
		{
				for (int i = 0; i < mt.generalList.Count; i ++) {
						if (mt.generalList [i].teamPosition == pos) {
								return mt.generalList [i];
						}
				}
				return null;
		}

		/// <summary>
		/// Besides finding the first team at the given position, this sorts that team's stored
		/// general list in place by ascending teamPosition. Every other holder of the list sees the
		/// new order, and List.Sort does not keep the order of equal positions. A non-empty cityId
		/// throws, as in GetAllMarchTeam.
		/// </summary>
		public MarchTeam GetTeamAtPos (uint pos, string cityId = null)
		{
				if (string.IsNullOrEmpty (cityId)) {
						if (_marchTeamList == null || _marchTeamList.marchTeam == null) {
								return null;
						}
						foreach (MarchTeam mt in _marchTeamList.marchTeam) {
								if (mt.position == pos) {
										mt.generalList.Sort ((a, b) => {
												return a.teamPosition.CompareTo (b.teamPosition);
										});
										return mt;	
								}
						}
						return null;
				} else {
						throw new UnityException ("we dont have the second city at this moment.");
				}
		}

		/// <summary>
	  /// Gets the most powerful march team.
	  /// </summary>
	  /// <returns>The most powerful march team.</returns>
		public MarchTeam GetMostPowerTeam ()
		{
				MarchTeam queryTeam = null;
				// The strict greater-than keeps the earliest team when powers tie. An empty team
				// list returns null, while an unloaded list throws on the iteration.
				foreach (MarchTeam mt in _marchTeamList.marchTeam) {
						if (queryTeam == null) {
								queryTeam = mt;
						} else {
								if (mt.power > queryTeam.power) {
										queryTeam = mt;
								}
						}
				}
				return queryTeam;
		}

		/// <summary>
	  /// Calculates the player power.
	  /// </summary>
		public ulong GetPlayerPower ()
		{
				// An unloaded list gives 0 instead of throwing, which lets this be called before
				// the first list response.
				if (_marchTeamList == null) {
						return 0;
				}
				ulong power = 0;

				// Null entries are skipped. Each team's power is cast to ulong and added, so teams
				// with power 100 and 250 give 350.
				foreach (MarchTeam mt in _marchTeamList.marchTeam) {
						if (mt != null) {
								power += (ulong)mt.power;
						}
				}

				return power;
		}

		/// <summary>
    /// Gets the available team.
	  /// </summary>
	  /// <returns>The available team.</returns>
		public MarchTeam GetAvailableTeam ()
		{
				// Returns the first team that is idle, or that AllianceTerritoryProxy reports as a
				// stronghold station, and whose squads together carry at least one unit. For
				// example, an idle team with quantities 0 and 0 is passed over, but one with 0 and
				// 12 is returned. IsTeamInIdle runs first and throws on a status it does not list.
				foreach (MarchTeam mt in _marchTeamList.marchTeam) {
						if (IsTeamInIdle (mt.status) || App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation (mt)) {
								if (mt.generalList.Count > 0) {
										ulong troopNumber = 0;
										foreach (General general in mt.generalList) {
												troopNumber += general.unitQty;
										}
										if (troopNumber > 0) {
												return mt;
										}
								}
						}
				}
				return null;
		}

		public MarchTeam GetBossPVETeam (int bossId)
		{
				// The boss row supplies both the squad entries and their slot positions.
				// ParsePveSquads reads the two in parallel.
				var monsterSquadInfo = App.GDSMgr.Getworld_boss_configuration (bossId);
				return ParsePveSquads (monsterSquadInfo.squad, monsterSquadInfo.positions);
		}

		/// <summary>
		/// Builds an unsaved MarchTeam from config squad entries. Each entry is read by reflection
		/// through public fields named general_name, general_level, pvetroop_name and
		/// pvetroop_quantity, so every entry type must declare all four. positions is read with the
		/// same index as squads, so it needs at least as many entries. Power is rated before unit
		/// names are rewritten, and the monster stats lookup depends on that order.
		/// </summary>
		private MarchTeam ParsePveSquads (object[] squads, List<int> positions)
		{
				MarchTeam queryTeam = new MarchTeam ();
				int i = 0;
				foreach (var battle in squads) {
						General general = new General ();
						Type battleT = battle.GetType ();
						// general_level is unboxed straight to int, so the field must hold an int.
						// The quantity goes through ToString and ulong.Parse, so it can be any
						// numeric type holding a non-negative value.
						general.name = battleT.GetField ("general_name").GetValue (battle).ToString ();
						general.level = (int)battleT.GetField ("general_level").GetValue (battle);
						general.unitType = battleT.GetField ("pvetroop_name").GetValue (battle).ToString ();
						general.unitQty = ulong.Parse (battleT.GetField ("pvetroop_quantity").GetValue (battle).ToString ());
						general.teamPosition = positions [i];

						queryTeam.generalList.Add (general);
						i ++;
				}

				// Rated with isMonster true while unitType still holds the full troop name,
				// because GetSquadPower looks up monster_stats by that exact name.
				queryTeam.power = GetPowerByMarchTeam (queryTeam, true);

				//这里包含部队等级
				for (int ge = 0; ge < queryTeam.generalList.Count; ge++) {
						General geneSoldierInfo = queryTeam.generalList [ge];
						string unitName = geneSoldierInfo.unitType;
						// Drops the first four characters and the last one, and reads that last
						// character as the unit level. A ten-character name "abcdefghi3" becomes
						// unitType "efghi" with unitLevel 3. Names shorter than five characters
						// make Substring throw, and a non-digit final character makes int.Parse
						// throw.
						geneSoldierInfo.unitType = unitName.Substring (4, unitName.Length - 5);
						geneSoldierInfo.unitLevel = int.Parse (unitName.Substring (unitName.Length - 1, 1));
				}

				return queryTeam;
		}
		
		/// <summary>
    /// Gets the PVE enemy team.
    /// </summary>
    /// <param name="type">Tile type</param>
    /// <param name="tileName">ID</param>
    /// <param name="tileLevel">Tile level</param>
    public MarchTeam GetPVEEnemyTeam (MapTileType type, string tileName, int x, int y, int tileLevel)
		{
				
								// The raid record for the tile picks one of three formation
								// variants. With no record the key is 1; otherwise it is raidTimes
								// modulo 3 plus 1, so 0 raids give 1, 4 give 2 and 5 give 3.
								var records = App.ProxyMgr.RaidRecordProxy.GetRaidRecord ((uint)x, (uint)y);
								int gdsKeyNumber = 1;
								if (records != null) {
														gdsKeyNumber = (int)records.raidTimes % 3 + 1;
								}
				
						object[] enemysInfo = null;
						List<int> positions = null;
								// Only PVE and SuperPVE tiles fill the squad array and positions.
								// Any other tile type leaves both null before they reach
								// ParsePveSquads, so callers must pass one of these two types.
								if (type == MapTileType.PVE) {
						var pveEnemyInfo = App.GDSMgr.Getpve_unitformation (tileName, tileLevel, gdsKeyNumber);
														enemysInfo = pveEnemyInfo.squad;
														positions = pveEnemyInfo.positions;
								} else if (type == MapTileType.SuperPVE) {
						var pveEnemyInfo = App.GDSMgr.Getsuper_pve_unitformation (tileName, tileLevel, gdsKeyNumber);
														enemysInfo = pveEnemyInfo.squad;
														positions = pveEnemyInfo.positions;
								}
				return ParsePveSquads (enemysInfo, positions);
		}

		/// <summary>
    /// Gets the game level enemy team.
    /// </summary>
    /// <param name="level">Level.</param>
    public MarchTeam GetGameLevelEnemyTeam (int level)
		{
				// Repeats the ParsePveSquads steps for a game level's enemy side, reading the
				// game_level_troops_* field names instead of the pvetroop_* ones. Power is again
				// rated before the unit names are shortened.
				object[] enemysInfo = null;
				List<int> positions = null;
				game_level levelGDS = game_level.GetInstance (level);
				enemysInfo = levelGDS.game_level_unitformation;
				positions = levelGDS.positions;

				MarchTeam queryTeam = new MarchTeam ();
				int i = 0;
				foreach (var battle in enemysInfo) {
						General general = new General ();
						Type battleT = battle.GetType ();
						general.name = battleT.GetField ("general_name").GetValue (battle).ToString ();
						general.level = (int)battleT.GetField ("general_level").GetValue (battle);
						general.unitType = battleT.GetField ("game_level_troops_name").GetValue (battle).ToString ();
						general.unitQty = ulong.Parse (battleT.GetField ("game_level_troops_quantity").GetValue (battle).ToString ());
						general.teamPosition = positions [i];
						
						queryTeam.generalList.Add (general);
						i ++;
				}

				// Rated as monsters while unitType still holds the full name, before the rename
				// loop below.
				queryTeam.power = GetPowerByMarchTeam (queryTeam, true);
		
				//这里包含部队等级
				for (int ge = 0; ge < queryTeam.generalList.Count; ge++) {
						General geneSoldierInfo = queryTeam.generalList [ge];
						string unitName = geneSoldierInfo.unitType;
						// Same rewrite as in ParsePveSquads: four leading characters and the final
						// level digit are removed, and the digit becomes unitLevel.
						geneSoldierInfo.unitType = unitName.Substring (4, unitName.Length - 5);
						geneSoldierInfo.unitLevel = int.Parse (unitName.Substring (unitName.Length - 1, 1));
				}
				return queryTeam;
		}

		/// <summary>
		/// Builds the player-side NPC team for a game level from the npc_* fields and
		/// npc_positions. Unlike the enemy builders, each general gets an id equal to its index
		/// ("0", "1", …), so generals within this team can be told apart by id.
		/// </summary>
		public MarchTeam GetGameLevelNPCTeam (int level)
		{
				object[] enemysInfo = null;
				List<int> positions = null;
				game_level levelGDS = game_level.GetInstance (level);
				enemysInfo = levelGDS.game_level_npc_unitformation;
				positions = levelGDS.npc_positions;
				
				MarchTeam queryTeam = new MarchTeam ();
				int i = 0;
				foreach (var battle in enemysInfo) {
						General general = new General ();
						
						Type battleT = battle.GetType ();
						
						general.id = i.ToString ();
						general.name = battleT.GetField ("npc_general_name").GetValue (battle).ToString ();
						general.level = (int)battleT.GetField ("npc_general_level").GetValue (battle);
						general.unitType = battleT.GetField ("npc_game_level_troops_name").GetValue (battle).ToString ();
						general.unitQty = ulong.Parse (battleT.GetField ("npc_game_level_troops_quantity").GetValue (battle).ToString ());
						general.teamPosition = positions [i];

						queryTeam.generalList.Add (general);
						i ++;
				}

				// An empty id and TEAM_IDLE let this team pass the idle check in CanMarch, even
				// though it is never stored in the proxy's list.
				queryTeam.marchTeamId = string.Empty;
				queryTeam.status = proto_structs.MarchTeamStatus.TEAM_IDLE;
				queryTeam.power = GetPowerByMarchTeam (queryTeam, true);

				//这里包含部队等级
				for (int ge = 0; ge < queryTeam.generalList.Count; ge++) {
						General geneSoldierInfo = queryTeam.generalList [ge];
						string unitName = geneSoldierInfo.unitType;
						geneSoldierInfo.unitType = unitName.Substring (4, unitName.Length - 5);
						geneSoldierInfo.unitLevel = int.Parse (unitName.Substring (unitName.Length - 1, 1));
				}

				return queryTeam;
		}

		/// <summary>
    /// Parses a PVE drop into a drop item.
    /// </summary>
    /// <returns>The drop item.</returns>
    /// <param name="dropInfo">Drop info.</param>
    public DropItemVO ParsePveDrop (string dropInfo)
		{
				// Null or empty input returns null. The checks run in order: equipment table,
				// equipment fragment table, then the name suffixes. Because of that order, an
				// equipment fragment whose name also ends in "_fragment" is still typed as an
				// equipment fragment. Every result has count 1 with the NoCount style.
				if (!string.IsNullOrEmpty (dropInfo)) {

						// check is it a gear, gear chip and general chip
						if (equipment_list.HasInstance (dropInfo)) {
								DropItemVO gearItem = DropItemVO.CreatDropItemVO (ItemType.ITEM_EQUIPMENT, dropInfo, 1, DropItemVO.DropStyle.NoCount);
								return gearItem;
						} else if (equipment_list_fragment.HasInstance (dropInfo)) {
								DropItemVO gearChipItem = DropItemVO.CreatDropItemVO (ItemType.ITEM_EQUIPMENT_FRAGMENT, dropInfo, 1, DropItemVO.DropStyle.NoCount);
								return gearChipItem;
						} else if (dropInfo.EndsWith ("_fragment")) {
								// Only the text before the first underscore is kept, so
								// "abc_def_fragment" becomes the general fragment id
								// "abc_fragment".
								DropItemVO generalChipItem = DropItemVO.CreatDropItemVO (ItemType.ITEM_GENERAL_FRAGMENTS,
										dropInfo.Split ('_') [0] + "_fragment", 1, DropItemVO.DropStyle.NoCount);
								return generalChipItem;
						} else if (dropInfo.EndsWith ("_general")) {
								// "abc_general" yields the general id "abc". Any name that matched
								// none of the earlier checks falls through to a normal item below.
								DropItemVO generalChipItem = DropItemVO.CreatDropItemVO (ItemType.ITEM_GENERAL, dropInfo.Split ('_') [0], 1, DropItemVO.DropStyle.NoCount);
								return generalChipItem;
						}
						// else, other item
						else {
								DropItemVO itemItem = DropItemVO.CreatDropItemVO (ItemType.ITEM_NORMAL, dropInfo, 1, DropItemVO.DropStyle.NoCount);
								return itemItem;
						}
				}
				return null;
		}

		/// <summary>
        /// Gets the power by march team.
		 /// </summary>
		 /// <returns>The power by march team.</returns>
		 /// <param name="mt">March team.</param>
		 /// <param name="isMonster">If set to <c>true</c> is monster.</param>
		public ulong GetPowerByMarchTeam (MarchTeam mt, bool isMonster = true)
		{
				// Sums GetSquadPower over every general; a team with no generals rates 0. The
				// default treats the team as monsters, so player teams must pass false to get
				// troop stats and buffs.
				ulong totalPower = 0;
				foreach (General ge in mt.generalList) {
						ulong squadPower = GetSquadPower (mt, ge, isMonster);
				
						totalPower = totalPower + squadPower;
				}
		return totalPower;
	}

		/// <summary>
    /// For calulation: Get a squad power
    /// </summary>
    /// <returns>total power</returns>
    private ulong GetSquadPower (MarchTeam team, General ge, bool isMonster)
		{
				// Rates one squad in three stages: ten final combat stats, then a formula chosen
				// by archer type, then flat bonuses. Both branches start from the general's final
				// info in GeneralProxy, looked up by name, and from skill boosts with
				// TriggerCondition.ALL. They differ in where base stats come from and whether
				// buffs are added.
				GDSKit.general_stats gs = GDSKit.general_stats.GetInstance (ge.name);
				
				GeneralProxy.GeneralFinalInfo final = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo (ge.name);
				
				bool isSoldierArcher = false;
				double finalAtk = 0;
				double finalDef = 0;
				double finalHp = 0;
				double finalAtkSpd = 0;
				double finalMoveSpd = 0;
				double finalRange = 0;
				double finalHit = 0;
				double finalDodge = 0;
				double finalCrit = 0;
				double finalImpale = 0;
				
				BuffDataProxy buffDataPrx = App.ProxyMgr.BuffDataProxy;
				
				// Monster
				if (isMonster) {
						
						// The archer test is a substring match on the raw unit name, and it
						// decides which squad power formula is used further down.
						isSoldierArcher = ge.unitType.Contains ("archer");
						
						// The monster branch looks up monster_stats by the full unitType. It
						// passes 0 as the extra buff everywhere, so city buffs, combos and
						// equipment never change monster power.
						monster_stats ms = monster_stats.GetInstance (ge.unitType);
						finalAtk = App.GameFormula.CalculateTroopFinalAttack (ms.attack, final.GetFinalAttack (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalDef = App.GameFormula.CalculateTroopFinalDefence (ms.defense, final.GetFinalDefence (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_DEF, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalHp = App.GameFormula.CalculateTroopFinalLife (ms.life, final.GetFinalLife (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_HP, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalAtkSpd = App.GameFormula.CalculateTroopFinalAttackSpeed (ms.attack_speed, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK_SPEED, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalMoveSpd = App.GameFormula.CalculateTroopFinalMoveSpeed (ms.move, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_MOVE_SPEED, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalRange = App.GameFormula.CalculateTroopFinalRange (ms.range, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK_RANGE, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalHit = App.GameFormula.CalculateTroopFinalHitRate (ms.monster_hit_rate, final.GetFinalHit (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_HIT, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalDodge = App.GameFormula.CalculateTroopFinalDodge (ms.monster_dodge_rate, final.GetFinalDodge (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_DODGE, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalCrit = App.GameFormula.CalculateTroopFinalCrit (ms.monster_crit_rate, final.GetFinalCrit (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_CRIT, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						finalImpale = App.GameFormula.CalculateTroopFinalImpale (ms.monster_impale, final.GetFinalImpale (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_IMPALE, SkillFinalInfoDef.TriggerCondition.ALL), 0);
						
				}
				// Soldier
				else {

						isSoldierArcher = ge.unitType.Contains ("archer");
						
						// The soldier branch looks up troop_stats by unitType and unitLevel. For
						// each stat it adds four buffs: the troop-type buff, the squad attribute
						// interaction, the general combo and the general's equipment.
						troop_stats ts = troop_stats.GetInstance (ge.unitType, ge.unitLevel);

						// The combos are worked out once from the whole team and then reused for
						// every stat below.
						List<GeneralProxy.GeneralCombInfo> generalComb = App.ProxyMgr.GeneralProxy.GetComboInfoBySquardGnerals (team.generalList);
						// effect: attack_attr_interaction
						double attackAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("attack", ge.unitType, team);
						// effect: attack_char_interaction
						double attackCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "attack");
						// effect: attack_battlesoul_char
						double attackBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "attack");
						finalAtk = App.GameFormula.CalculateTroopFinalAttack (ts.txt_attack, final.GetFinalAttack (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopAttackBuff (ge.unitType) + attackAttrB + attackCharB + attackBattoleB);

						double defAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("defense", ge.unitType, team);
						double defCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "defense");
						double defBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "defense");
						finalDef = App.GameFormula.CalculateTroopFinalDefence (ts.txt_defense, final.GetFinalDefence (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_DEF, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopDefenceBuff (ge.unitType) + defAttrB + defCharB + defBattoleB);

						double hpAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("life", ge.unitType, team);
						double hpCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "life");
						double hpBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "life");
						finalHp = App.GameFormula.CalculateTroopFinalLife (ts.txt_life, final.GetFinalLife (ge.level, ge.enhanseTimes, ge.evolveTimes, true),
								ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_HP, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopLifeBuff (ge.unitType) + hpAttrB + hpCharB + hpBattoleB);

						double asAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("attack_speed", ge.unitType, team);
						double asCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "attack_speed");
						double asBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "attack_speed");
						finalAtkSpd = App.GameFormula.CalculateTroopFinalAttackSpeed (ts.txt_attackspeed, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK_SPEED, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopAttackSpeedBuff (ge.unitType) + asAttrB + asCharB + asBattoleB);

						double msAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("speed", ge.unitType, team);
						double msCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "speed");
						double msBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "speed");
						finalMoveSpd = App.GameFormula.CalculateTroopFinalMoveSpeed (ts.txt_movespeed, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_MOVE_SPEED, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopMoveSpeedBuff (ge.unitType) + msAttrB + msCharB + msBattoleB);

						double rAttrB = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("range", ge.unitType, team);
						double rCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "range");
						double rBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "range");
						finalRange = App.GameFormula.CalculateTroopFinalRange (ts.txt_range, 0, ge.level, ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_ATK_RANGE, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopRangeBuff (ge.unitType) + rAttrB + rCharB + rBattoleB);

						// Hit, dodge and crit have no attribute-interaction term. Impale further
						// down adds only the combo buff to the troop buff.
						double hrCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "hit_ratio");
						double hrBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "hit_ratio");
						finalHit = App.GameFormula.CalculateTroopFinalHitRate (ts.txt_troop_hit_rate, final.GetFinalHit (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_HIT, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopHitBuff (ge.unitType) + hrCharB + hrBattoleB);

						double drCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "dodge_ratio");
						double drBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "dodge_ratio");
						finalDodge = App.GameFormula.CalculateTroopFinalDodge (ts.txt_troop_dodge_rate, final.GetFinalDodge (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_DODGE, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopDodgeBuff (ge.unitType) + drCharB + drBattoleB);

						double crCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "crit_ratio");
						double crBattoleB = buffDataPrx.GetGeneralEquipmentBuff (ge, "crit_ratio");
						finalCrit = App.GameFormula.CalculateTroopFinalCrit (ts.txt_troop_crit_rate, final.GetFinalCrit (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_CRIT, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopCritBuff (ge.unitType) + crCharB + crBattoleB);

						double impCharB = buffDataPrx.GetGeneralComboBuff (generalComb, ge, "base_impale");
						finalImpale = App.GameFormula.CalculateTroopFinalImpale (ts.txt_troop_impale, final.GetFinalImpale (ge.level, true), ge.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_IMPALE, SkillFinalInfoDef.TriggerCondition.ALL),
								buffDataPrx.GetTroopImpaleBuff (ge.unitType) + impCharB);
						
				}
				
				// Both multipliers come from the multiplier table. The range coefficient is used
				// only by the archer formula.
				double archerRangeCoefficient = multiplier.GetInstance ("archer_range_multiplier").value;
				double squadMultipiler = multiplier.GetInstance ("squadpower_multiplier").value;
				ulong squadPower = 0;
				if (isSoldierArcher) {
						squadPower = (ulong)App.GameFormula.CalculateSquadPower1 ((int)ge.unitQty, ge.level, finalHp, finalAtk, finalDef, finalAtkSpd, finalMoveSpd, finalRange, finalHit, finalDodge, finalCrit, finalImpale, archerRangeCoefficient, squadMultipiler);
				} else {
						squadPower = (ulong)App.GameFormula.CalculateSquadPower2 ((int)ge.unitQty, ge.level, finalHp, finalAtk, finalDef, finalAtkSpd, finalMoveSpd, finalRange, finalHit, finalDodge, finalCrit, finalImpale, squadMultipiler);
				}
				// Squads with no units get no flat bonus. Each skill adds the ceiling of level/2
				// summed over levels 1 to its level, so a level-4 skill adds 1+1+2+2 = 6.
				// enhanseTimes adds the ceiling of n/5 for each n, so 7 enhancements add 5×1 + 2×2
				// = 9.
				if (ge.unitQty > 0) {
						for (int i = 0; i < ge.skillInfos.Count; i++) {
								GeneralSkillInfo skill = ge.skillInfos [i];
								for (int skillLevel = 1; skillLevel <= skill.level; skillLevel++) {
										squadPower += (ulong)Mathf.CeilToInt (skillLevel / 2.0f);
								}
						}
						for (int evolveTime = 1; evolveTime <= ge.enhanseTimes; evolveTime++) {
								squadPower += (ulong)Mathf.CeilToInt (evolveTime / 5.0f);
						}
				}

				return squadPower;
		}

		/// <summary>
    /// Gets sprite name by march team (the best general).
    /// </summary>
    /// <returns>sprite name.</returns>
    /// <param name="mt">March team.</param>
    public string GetGeneralSprNameByMarchTeam (MarchTeam mt)
		{
				// Returns null for a null team or one without generals. Otherwise the team's
				// stored general list is sorted in place with CompareGeneral, and the first
				// general's lower-cased name is appended to "gnr_icon_". The new order stays
				// visible to every holder of the list.
				if (mt == null || mt.generalList.Count == 0) {
						return null;
				}
				mt.generalList.Sort (CompareGeneral);
				return "gnr_icon_" + mt.generalList [0].name.ToLower ();
		}
		
		/// <summary>
		/// Ranks generals best first: higher general_quality, then higher level, then higher
		/// curexp; the three comparisons are negated for that reason. Full ties fall back to
		/// ascending name. Of two generals with equal quality at levels 10 and 8, the level-10 one
		/// sorts first.
		/// </summary>
		private int CompareGeneral (General a, General b)
		{
				int qualityA = App.GDSMgr.Getgeneral_stats (a.name).general_quality;
				int qualityB = App.GDSMgr.Getgeneral_stats (b.name).general_quality;
				int r = qualityA.CompareTo (qualityB);
				if (r != 0) {
						return -r;
				}

				r = a.level.CompareTo (b.level);
				if (r != 0) {
						return -r;
				}

				r = a.curexp.CompareTo (b.curexp);
				if (r != 0) {
						return -r;
				}

				return a.name.CompareTo (b.name);
		}

		/// <summary>
      /// if the target team can march.
      /// </summary>
      /// <returns>0 if the team can march, -1 if it is not idle, -2 if it has no troops.</returns>
      /// <param name="mt">Mt.</param>
		public int CanMarch (MarchTeam mt)
		{
				// Status is checked before troops, so a busy empty team reports -1, not -2. An
				// idle team whose squads hold 0 and 0 units reports -2. The team must not be null.
				if (!IsTeamInIdle (mt.status)) {
						return -1;
				}
				ulong total = 0;
				if (mt.generalList.Count > 0) {
						foreach (General general in mt.generalList) {
								total += general.unitQty;
						}
				}
				if (total == 0) {
						return -2;
				}
				return 0;
		}

		/// <summary>
	  /// if the target team can march(with confirm popup).
	  /// </summary>
	  /// <returns><c>true</c>, if march was caned with confirmation, <c>false</c> otherwise.</returns>
	  /// <param name="mt">Mt.</param>
		public bool CanMarchWithConfirmation (MarchTeam mt)
		{
				// A null team is handled here before CanMarch is reached. The popup then says
				// either that no squad was picked (some team is available) or that the player has
				// no usable team, and the result is false. For a non-null team a stronghold
				// station returns true even when CanMarch failed; otherwise only code 0 returns
				// true.
				bool result = false;
				if (mt != null) {
						// mt is not null
						int state = App.ProxyMgr.MarchTeamProxy.CanMarch (mt);
						bool isStronghold = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation (mt);
						if (isStronghold) {
								return true;
						} else {
								if (state == 0) {
										// everything is fine
										result = true;
								} else if (state == -1) {
										// march team is not idle
										App.GUIMgr.OpenConfirmation (DI18n.T ("errors.marchteam_not_idle"));
								} else if (state == -2) {
										// troop number is 0
										App.GUIMgr.OpenConfirmation (DI18n.T ("errors.marchteam_is_empty"));
								}
						}
				} else {
						if (App.ProxyMgr.MarchTeamProxy.GetAvailableTeam () != null) {
								App.GUIMgr.OpenConfirmation (DI18n.T ("popup.no_squad_selected"));
						} else {
								App.GUIMgr.OpenConfirmation (DI18n.T ("popup.player-have-no-marchteam"));
						}
				}
				return result;
		}

		/// <summary>
    /// Gets the defense team.
    /// </summary>
    /// <returns>The defense team.</returns>
    public MarchTeam GetDefenseTeam ()
		{
				// A missing id returns null. A stored id that matches no team also returns null
				// through GetMarchTeamById.
				string defTeamId = App.ProxyMgr.CityProxy.city.defenseTeamId;
				if (string.IsNullOrEmpty (defTeamId)) {
						return null;
				} else {
						MarchTeam mt = GetMarchTeamById (App.ProxyMgr.CityProxy.city.defenseTeamId);
						return mt;
				}
		}

		/// <summary>
	  /// The march team list.
	  /// </summary>
	  /// <value>The march team list.</value>
		public RpMarchTeamList marchTeamList {
				// Reading returns the stored list object, not a copy.
				get {
						return _marchTeamList;
				}
				// Assigning here swaps the list directly, without the status comparisons and
				// events that OnRpMarchTeamList performs.
				set {
						_marchTeamList = value;
				}
		}

		/// <summary>
		/// 计算出可出战的部队数量（可以执行行军任务的部队数量）
     /// </summary>
     /// <value>The active squad count.</value>
     public int ActiveSquadCount {
				// Finds the Hall of War by comparing building names to the lower-cased enum name.
				// A missing building or one at level 0 allows 0 squads; otherwise squad_count is
				// read from the hall-of-war row for that level.
				get {
						Building building = App.ProxyMgr.CityProxy.GetBuilding (b => {
								return b.name == BuildingType.HallofWar.ToString ().ToLower ();
						});
						if (building == null || building.level == 0) {
								return 0;
						} else {
								int sc = App.GDSMgr.Getbuilding_hallofwar ((int)building.level).squad_count;
								return sc;
						}
				}
		}
		
		public int GetUnlockSquadBuildingLv (int squadCount)
		{
				// Returns the lowest hallofwar_lv whose squad_count equals the argument exactly.
				// When no row matches, indexing the empty result throws, so squadCount must appear
				// in the table.
				List<building_hallofwar> building_hallofwars = building_hallofwar.Find (x => {
						if (x.squad_count == squadCount) {
								return true;
						} else {
								return false;
						}
				});
				building_hallofwars.Sort ((a, b) => {
						return a.hallofwar_lv.CompareTo (b.hallofwar_lv);
				});
				return building_hallofwars [0].hallofwar_lv;
		}

	  /// <summary>
		  /// 获取分配在各个部队中的部队数量
	  /// </summary>
	  /// <value>The assinged troop count.</value>
		public ulong AssingedTroopCount {
				// Sums unitQty over every general of every stored team. It goes through
				// GetAllMarchTeam, so an unloaded list counts 0 rather than throwing.
				get {
						ulong result = 0;
						List<MarchTeam> lmt = GetAllMarchTeam (null);
						for (int i = 0; i < lmt.Count; i ++) {
								MarchTeam mt = lmt [i];
								for (int j = 0; j < mt.generalList.Count; j ++) {
										General ge = mt.generalList [j];
										result += ge.unitQty;
								}
						}
						return result;
				}
		}

		/// <summary>
		/// Gets the defense team position.
		/// </summary>
		/// <returns>The defense team position.</returns>
		public int GetDefenseTeamPosition ()
		{
				// The team's position is returned as an int, and -1 marks a missing defense team.
				MarchTeam mt = GetDefenseTeam ();
				if (mt != null) {
						return (int)mt.position;
				} else {
						return -1;
				}
		}
		
		/// <summary>
		/// Determines if this instance is general in team the specified general.
		/// </summary>
		/// <returns><c>true</c> if this instance is general in team the specified general; otherwise, <c>false</c>.</returns>
		/// <param name="general">General.</param>
		public bool IsGeneralInTeam (General general)
		{
				// Matches by general id across every stored team. The list must be loaded.
				foreach (MarchTeam mt in _marchTeamList.marchTeam) {
						if (mt.generalList.Find (g => g.id == general.id) != null) {
								return true;
						}
				}
				return false;
		}
		
		#endregion
		
		#region Request
		/// <summary>
		/// cmd 10002
		/// </summary>
		/// <param name="marchTeamVo">March team vo.</param>
		public void CreateMarchTeam (MarchTeamVO marchTeamVo)
		{
				// Each TeamConfiguration entry is copied field by field into a GeneralInMarchTeam,
				// in list order. The request carries the new slot position, and the resulting team
				// data comes back through the response listeners registered in DoInit.
				RqCreateMarchTeam rp = RequestVO.Create<RqCreateMarchTeam> ();
				rp.cityId = marchTeamVo.cityId;
				rp.position = marchTeamVo.position;
				for (int i = 0; i < marchTeamVo.teamConfiguration.Count; i ++) {
						MarchTeamVO.TeamConfiguration tc = marchTeamVo.teamConfiguration [i];
						GeneralInMarchTeam gi = new GeneralInMarchTeam ();
						gi.generalId = tc.generalId;
						gi.unitLevel = tc.unitLevel;
						gi.unitType = tc.unitType;
						gi.unitQty = tc.unitQty;
						gi.teamPosition = tc.teamPosition;
						rp.generalInMarchTeam.Add (gi);
				}
				
				App.SocketMgr.SendProto (RequestId.H_CREATE_MARCH_TEAM, rp.rqData.seqNum, rp, true);
		}
		
		/// <summary>
		/// cmd 10004
		/// </summary>
		/// <param name="marchTeamVo">March team vo.</param>
		public void UpdateMarchTeam (MarchTeamVO marchTeamVo,SocketMgr.SuccessCallback suc = null)
		{
				// Mirrors CreateMarchTeam, but addresses an existing team by marchTeamId instead
				// of a position, and forwards the optional success callback to SendProto.
				RqUpdateMarchTeam rp = RequestVO.Create<RqUpdateMarchTeam> ();
				rp.cityId = marchTeamVo.cityId;
				rp.marchTeamId = marchTeamVo.marchTeamId;
				for (int i = 0; i < marchTeamVo.teamConfiguration.Count; i ++) {
						MarchTeamVO.TeamConfiguration tc = marchTeamVo.teamConfiguration [i];
						GeneralInMarchTeam gi = new GeneralInMarchTeam ();
						gi.generalId = tc.generalId;
						gi.unitLevel = tc.unitLevel;
						gi.unitType = tc.unitType;
						gi.unitQty = tc.unitQty;
						gi.teamPosition = tc.teamPosition;
						rp.generalInMarchTeam.Add (gi);
				}

				App.SocketMgr.SendProto (RequestId.H_UPDATE_MARCH_TEAM, rp.rqData.seqNum, rp, true, suc);
		}
		
		/// <summary>
		/// cmd 10014
		/// </summary>
		/// <param name="marchTeamVo">March team vo.</param>
		public void DismissGeneralInMarchTeam (MarchTeamVO marchTeamVo)
		{
				// Only the first configuration entry's generalId is sent, so the configuration
				// must hold at least one entry or indexing throws.
				RqDismissGeneralInMarchTeam rp = RequestVO.Create<RqDismissGeneralInMarchTeam> ();
				rp.cityId = marchTeamVo.cityId;
				rp.marchTeamId = marchTeamVo.marchTeamId;
				rp.generalId = marchTeamVo.teamConfiguration [0].generalId;
				
				App.SocketMgr.SendProto (RequestId.H_DISMISS_GENERAL_IN_MARCH_TEAM, rp.rqData.seqNum, rp, true);
		}

		/// <summary>
	  /// cmd 10006
	  /// </summary>
	  /// <param name="marchTeamVo">March team vo.</param>
	  /// <param name="operation">Operation.</param>
		public void SetDefenceMarchTeam (MarchTeamVO marchTeamVo, MarchTeamOperation operation)
		{
				// Has the same body as SetAutoRefillMarchTeam; only the operation value the caller
				// passes decides what the server changes.
				RqUpdateMarchTeamOperation rp = RequestVO.Create<RqUpdateMarchTeamOperation> ();
				rp.cityId = marchTeamVo.cityId;
				rp.marchTeamId = marchTeamVo.marchTeamId;
				rp.operation = operation;
				App.SocketMgr.SendProto (RequestId.H_UPDATE_MARCH_TEAM_OPERATION, rp.rqData.seqNum, rp, true);
		}

		/// <summary>
	  /// cmd 10006
	  /// </summary>
	  /// <param name="marchTeamVo">March team vo.</param>
	  /// <param name="operation">Operation.</param>
		public void SetAutoRefillMarchTeam (MarchTeamVO marchTeamVo, MarchTeamOperation operation)
		{
				RqUpdateMarchTeamOperation rp = RequestVO.Create<RqUpdateMarchTeamOperation> ();
				rp.cityId = marchTeamVo.cityId;
				rp.marchTeamId = marchTeamVo.marchTeamId;
				rp.operation = operation;
				App.SocketMgr.SendProto (RequestId.H_UPDATE_MARCH_TEAM_OPERATION, rp.rqData.seqNum, rp, true);
		}

		/// <summary>
	  /// Is command for recall the army.
	  /// </summary>
	  /// <returns><c>true</c>, if march team was recalled, <c>false</c> otherwise.</returns>
	  /// <param name="marchTeamId">March team identifier.</param>
	  /// <param name="successCallback">Success callback.</param>
		public bool RecallMarchTeam (string marchTeamId, SocketMgr.SuccessCallback successCallback = null)
		{
				// Always returns true as soon as the request is queued; the recall result is
				// available only through successCallback.
				RqRecallMarchTeam rp = RequestVO.Create<RqRecallMarchTeam> ();
				rp.marchTeamId = marchTeamId;
				App.SocketMgr.SendProto (RequestId.H_RECALL_MARCH_TEAM, rp.rqData.seqNum, rp, true, successCallback, null);
				
				return true;
		}
		#endregion
		
		#region Response
		/// <summary>
		/// cmd 10019
		/// </summary>
		private void OnRpMarchTeamInfo (object vo)
		{
				// Handles a single-team update. The team with a matching id is swapped in place,
				// and its old status is compared with the new one to post MarchTeamStatUpdated
				// with the position, play the battle sound when a battle starts, or show the mass
				// toaster on marching → waiting for mass. A team with an unknown id is appended.
				// MarchTeamsReceived is posted in every case. A full list must already be loaded.
				string str = Utils.GetPlayerConfig (TAG_MARCH_TEAM, KEY_PLAYER_POWER, "0");
				ulong oldPower = ulong.Parse (str);
				
				RpMarchTeamInfo newMt = vo as RpMarchTeamInfo;
				MarchTeam targetMt = null;
				
				for (int i = 0; i < _marchTeamList.marchTeam.Count; i ++) {
						MarchTeam mt = _marchTeamList.marchTeam [i];
						if (mt.marchTeamId == newMt.marchTeam.marchTeamId) {
								targetMt = mt;
								_marchTeamList.marchTeam [i] = newMt.marchTeam;
								// After the swap, mt holds the new team and targetMt the old one,
								// which is what the status comparisons below rely on.
								mt = _marchTeamList.marchTeam [i];
								// 队伍有状态变更, 发送队伍状态改变消息
								if (targetMt != null) {
										if (mt.status != targetMt.status) {
												App.EventMgr.Post (EventId.MarchTeamStatUpdated, mt.position);
										}
										// 队伍进入战斗状态（正在战斗和防守中）
										if (IsTeamInBattle (mt.status) && !IsTeamInBattle (targetMt.status)) {
												App.SoundMgr.Play ("se_map_battlebegin");
										}
										// 集合---> 准备参与集合战
										if (targetMt.status == proto_structs.MarchTeamStatus.TEAM_MARCHING && mt.status == proto_structs.MarchTeamStatus.TEAM_WAIT_MASS) {
												App.GUIMgr.ShowTextToaster (DI18n.T ("mass.participant.toaster,join"));
										}
								}
						}
				}
				
				if (targetMt == null) {
						_marchTeamList.marchTeam.Add (newMt.marchTeam);
				}
			
				App.EventMgr.Post (EventId.MarchTeamsReceived);
		}
		
		/// <summary>
		/// cmd 10005 
		/// </summary>
		/// <param name="vo">Vo.</param>
		private void OnRpMarchTeamList (object vo)
		{
				// Replaces the whole list, then compares each new team with the old team of the
				// same id. New teams, and the very first list when nothing was loaded, produce no
				// per-team events. Teams that disappeared are not reported. MarchTeamsReceived is
				// posted in every case.
				string str = Utils.GetPlayerConfig (TAG_MARCH_TEAM, KEY_PLAYER_POWER, "0");
				ulong oldPower = ulong.Parse (str);
				
				RpMarchTeamList marchTeameList = vo as RpMarchTeamList;
				RpMarchTeamList oldMarchTeamList = _marchTeamList;
				_marchTeamList = marchTeameList;
				
				foreach (MarchTeam team in _marchTeamList.marchTeam) {
						MarchTeam oldTeam = null;
						if (oldMarchTeamList != null) {
								oldTeam = oldMarchTeamList.marchTeam.Find (obj=>obj.marchTeamId == team.marchTeamId);
						}
						if (oldTeam != null) {
								// 队伍有状态变更, 发送队伍状态改变消息
								if (team.status != oldTeam.status) {
										App.EventMgr.Post (EventId.MarchTeamStatUpdated, team.position);
								}
								// 队伍进入战斗状态（正在战斗和防守中）
								if (IsTeamInBattle (team.status) && !IsTeamInBattle (oldTeam.status)) {
										App.SoundMgr.Play ("se_map_battlebegin");
								}
								// 集合---> 准备参与集合战
								if (oldTeam.status == proto_structs.MarchTeamStatus.TEAM_MARCHING && team.status == proto_structs.MarchTeamStatus.TEAM_WAIT_MASS) {
										App.GUIMgr.ShowTextToaster (DI18n.T ("mass.participant.toaster,join"));
								}
								
						}
				}
		
		
				App.EventMgr.Post (EventId.MarchTeamsReceived);
		}

		/// <summary>
	  /// Handles the delayed show power change.
	  /// </summary>
		public void HandleDelayedShowPowerChange ()
		{
				// Opens the power change layout once with the pending pair and clears it, so a
				// second call shows nothing. Nothing happens while the field is null.
				if (delayedChangeParam != null) {
						UILayoutManager.Instance ().OpenLayout ("PowerChangeEffectLayout", delayedChangeParam);
						delayedChangeParam = null;
				}
		}

		/// <summary>
		/// Each of the five status checks below lists statuses explicitly and throws
		/// NotImplementedException for any value it does not list. A new MarchTeamStatus value
		/// therefore has to be added to all of them. Here only TEAM_DEFENDER_BATTLE is true.
		/// </summary>
		public static bool IsTeamInDefenderBattle (MarchTeamStatus teamStatus)
		{
				switch (teamStatus) {
				case MarchTeamStatus.TEAM_LOCKED:
				case MarchTeamStatus.TEAM_IDLE:
				case MarchTeamStatus.TEAM_MARCHING:
				case MarchTeamStatus.TEAM_MINING:
				case MarchTeamStatus.TEAM_REINFORCE:
				case MarchTeamStatus.TEAM_RETREAT:
				case MarchTeamStatus.TEAM_BATTLE:
				case MarchTeamStatus.TEAM_WAITING:
				case MarchTeamStatus.TEAM_WAIT_MASS:
				case MarchTeamStatus.TEAM_JOIN_MASS:
				case MarchTeamStatus.TEAM_RECALL_MASS:
						return false;
				case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
						return true;
				}
				throw new NotImplementedException (teamStatus.ToString ());
		}
		
		/// <summary>
		/// True for TEAM_BATTLE and TEAM_DEFENDER_BATTLE. Both list handlers use this check to
		/// decide when the battle sound plays.
		/// </summary>
		public static bool IsTeamInBattle (MarchTeamStatus teamStatus)
		{
				switch (teamStatus) {
				case MarchTeamStatus.TEAM_LOCKED:
				case MarchTeamStatus.TEAM_IDLE:
				case MarchTeamStatus.TEAM_MARCHING:
				case MarchTeamStatus.TEAM_MINING:
				case MarchTeamStatus.TEAM_REINFORCE:
				case MarchTeamStatus.TEAM_RETREAT:
				case MarchTeamStatus.TEAM_WAITING:
				case MarchTeamStatus.TEAM_WAIT_MASS:
				case MarchTeamStatus.TEAM_JOIN_MASS:
				case MarchTeamStatus.TEAM_RECALL_MASS:
						return false;
				case MarchTeamStatus.TEAM_BATTLE:
				case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
						return true;
				}
				throw new NotImplementedException (teamStatus.ToString ());
		}

		/// <summary>
		/// True for TEAM_BATTLE, TEAM_WAITING and TEAM_DEFENDER_BATTLE. Only the nine listed
		/// statuses are accepted; TEAM_WAIT_MASS, TEAM_JOIN_MASS and TEAM_RECALL_MASS reach the
		/// throw.
		/// </summary>
		public static bool IsTeamInFighting (MarchTeamStatus teamStatus)
		{
				switch (teamStatus) {
				case MarchTeamStatus.TEAM_LOCKED:
				case MarchTeamStatus.TEAM_IDLE:
				case MarchTeamStatus.TEAM_MARCHING:
				case MarchTeamStatus.TEAM_MINING:
				case MarchTeamStatus.TEAM_REINFORCE:
				case MarchTeamStatus.TEAM_RETREAT:
						return false;
				case MarchTeamStatus.TEAM_BATTLE:
				case MarchTeamStatus.TEAM_WAITING:
				case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
						return true;
				}
				throw new NotImplementedException (teamStatus.ToString ());
		}
		
		/// <summary>
		/// True for TEAM_MARCHING, TEAM_RETREAT, TEAM_JOIN_MASS and TEAM_RECALL_MASS, which are the
		/// statuses in which the team is moving on the map.
		/// </summary>
		public static bool IsTeamInMarching (MarchTeamStatus teamStatus)
		{
				switch (teamStatus) {
				case MarchTeamStatus.TEAM_LOCKED:
				case MarchTeamStatus.TEAM_IDLE:
				case MarchTeamStatus.TEAM_MINING:
				case MarchTeamStatus.TEAM_REINFORCE:
				case MarchTeamStatus.TEAM_BATTLE:
				case MarchTeamStatus.TEAM_WAITING:
				case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
				case MarchTeamStatus.TEAM_WAIT_MASS:
						return false;
				case MarchTeamStatus.TEAM_MARCHING:
				case MarchTeamStatus.TEAM_RETREAT:
				case MarchTeamStatus.TEAM_JOIN_MASS:
				case MarchTeamStatus.TEAM_RECALL_MASS:
						return true;
				}
				throw new NotImplementedException (teamStatus.ToString ());
		}		

		/// <summary>
		/// Only TEAM_IDLE is true. CanMarch and GetAvailableTeam rely on this check.
		/// </summary>
		public static bool IsTeamInIdle (MarchTeamStatus teamStatus)
		{
				switch (teamStatus) {
				case MarchTeamStatus.TEAM_LOCKED:
				case MarchTeamStatus.TEAM_MARCHING:
				case MarchTeamStatus.TEAM_MINING:
				case MarchTeamStatus.TEAM_REINFORCE:
				case MarchTeamStatus.TEAM_RETREAT:
				case MarchTeamStatus.TEAM_BATTLE:
				case MarchTeamStatus.TEAM_WAITING:
				case MarchTeamStatus.TEAM_DEFENDER_BATTLE:
				case MarchTeamStatus.TEAM_WAIT_MASS:
				case MarchTeamStatus.TEAM_JOIN_MASS:
				case MarchTeamStatus.TEAM_RECALL_MASS:
						return false;
				case MarchTeamStatus.TEAM_IDLE:
						return true;
				}
				throw new NotImplementedException (teamStatus.ToString ());
		}

		public List<int> GetLockedSquadPosition ()
		{
				// Always the fixed positions 5 and 9, in a new list on each call, so callers may
				// change the result freely.
				List<int> positions = new List<int> ();
				positions.Add (5);
				positions.Add (9);
				return positions;
		}
		#endregion

		#region march time calculation
		/// <summary>
		/// To get the march time string.
		/// </summary>
		public string GetMarchTime (long distance, MarchTeam mt, MarchType marchType, MarchSubType subType, bool isSameCamp = true)
		{
				// Formats the whole seconds from the team-based GetMarchTimeSecond for display.
				return TimeFormatter.FormatH2M2S2Trim (GetMarchTimeSecond (distance, mt, marchType, subType, isSameCamp));
		}

		/// <summary>
		/// To get the minimum integer second that could satisfy the care team can arrive at the destination and the distance is given.
    /// </summary>
		/// <returns>Second that the player need to wait.</returns>
		/// <param name="distance">Distance</param>
		/// <param name="mt">Mt.</param>
		/// <param name="marchType">March type.</param>
		/// <param name="subType">Sub type.</param>
		/// <param name="isSameCamp">If set to <c>true</c> is same camp.</param>
		public int GetMarchTimeSecond (long distance, MarchTeam mt, MarchType marchType, MarchSubType subType, bool isSameCamp = true)
		{
				// A null team takes 0 seconds. Otherwise the time is the ceiling of 3600 ×
				// distance / speed plus coefficient a, taken from the treasure or common parameter
				// row by march type. For example, distance 10, speed 120 and a = 2 give 300 + 2 =
				// 302 seconds. Fortress marches then add fortress_march_cd on top.
				if (mt == null) {
						return 0;
				}
				SpeedQueryVO query = new SpeedQueryVO (mt, marchType, subType);
				int troopSpeed = GetMarchSpeed (query, isSameCamp, marchType);

				int totalSec = 0;
				// in march, the X value is not in the minute unit, the Y is.
				if (marchType == MarchType.TREASURE_MARCH) {
						totalSec = Mathf.CeilToInt (3600f * distance / troopSpeed + int.Parse (parameter.GetInstance ("treasure_march_speed_coefficient_a").parameter_value));
				} else {
						totalSec = Mathf.CeilToInt (3600f * distance / troopSpeed + int.Parse (parameter.GetInstance ("common_march_speed_coefficient_a").parameter_value));
				}

				// CD of building fortress.
				if (marchType == MarchType.FRONTIER_FORTRESS_MARCH) {
						totalSec += int.Parse (parameter.GetInstance ("fortress_march_cd").parameter_value);
				}

				return totalSec;
		}

		/// <summary>
    /// Gets the march speed base on current team for UI.
    /// </summary>
    /// <returns>The march speed for U.</returns>
    /// <param name="mt">Mt.</param>
    public int GetMarchSpeedForUI (MarchTeam mt)
		{
				//to get the slowest squards, the calcuation is the same for all march types
				SpeedQueryVO query = new SpeedQueryVO (mt, MarchType.SPY_MARCH, MarchSubType.CITYWALL_TILE_REINFORECE);
				// Fixes SPY_MARCH with a reinforce subtype, so the march buff is the "neither" one
				// and skill boosts use TriggerCondition.ALL. Passing false also applies the
				// other-camp buff.
				return GetMarchSpeed (query, false, MarchType.SPY_MARCH);
		}

		/// <summary>
    /// Gets the march speed.
    /// </summary>
    /// <returns>The march speed.</returns>
    /// <param name="query">March speed Query</param>
    /// <param name="isSampCamp">If set to <c>true</c> is samp camp.</param>
		private int GetMarchSpeed (SpeedQueryVO query, bool isSampCamp, MarchType march_type)
		{
				// Takes the slowest squad speed and multiplies it by the integer coefficient b for
				// the march type. For another camp it then scales by 1 plus the
				// march_speed_other_camp buff and rounds up. Squad speed 30 with b = 4 gives 120,
				// and a 0.25 buff makes that 150.
				if (AppEnv.MarchTimeVerbose) {
						DebugLogger.LogError ("Start Calculate March Speed.");
				}
				int squardSpeed = GetMarchTeamSpeed (query);
				if (march_type == MarchType.TREASURE_MARCH) {
						squardSpeed *= int.Parse (parameter.GetInstance ("treasure_march_speed_coefficient_b").parameter_value);
				} else {
						squardSpeed *= int.Parse (parameter.GetInstance ("common_march_speed_coefficient_b").parameter_value);
				}

				if (!isSampCamp) {
						squardSpeed = (int)System.Math.Ceiling (squardSpeed * (1 + App.ProxyMgr.BuffDataProxy.GetBuff ("march_speed_other_camp")));
				}
				if (AppEnv.MarchTimeVerbose) {
						DebugLogger.LogError ("End Calculate March Speed.");
				}
				return squardSpeed;
		}
	
		/// <summary>
    /// Gets the march team speed.
    /// </summary>
    /// <returns>The march team speed.</returns>
    /// <param name="query">March team</param>
    private int GetMarchTeamSpeed (SpeedQueryVO query)
		{
				// Transport marches return a fixed 50 without looking at squads. Otherwise the
				// result is the minimum squad speed, with -1 meaning "none yet", so speeds 33, 28
				// and 40 give 28. A team with no generals yields Math.Max(0, -1) = 0.
				if (query.marchType == MarchType.TRANSPORT_MARCH) {
						return 50;
				}

				// The march-type buff is looked up once and shared by every squad.
				double buff = GetMarchSpeedBuff (query.marchType, query.subType);

				int speed = -1;
				foreach (General general in query.mt.generalList) {
						int squardSpeed = GetSquadSpeed (general, query, buff);
						if (speed < 0 || squardSpeed < speed) {
								speed = squardSpeed;
						}
				}
				return Math.Max (0, speed);
		}

		/// <summary>
    /// Gets squad speed, each squad speed need to calculate by this function.
    /// </summary>
    /// <returns>The squad speed.</returns>
    /// <param name="general">General.</param>
    /// <param name="query">March speed Query.</param>
    /// <param name="buff">Buff.</param>
    private int GetSquadSpeed (General general, SpeedQueryVO query, double buff)
		{
				// Base move speed from troop_stats, times 1 plus the sum of the skill boost, combo
				// boost, attribute interaction and march-type buff, rounded up. For example, 25 ×
				// (1 + 0.1 + 0 + 0.05 + 0.2) = 33.75, which becomes 34.
				troop_stats troopBase = troop_stats.GetInstance (general.unitType, general.unitLevel);
				double mavericksBoost = GetGeneralSkillSpeedBoost (general, query.marchType, query.subType);
				double comboBoost = GetGeneralComboSpeedBoost (general, query.mt);
				double attrBuff = App.ProxyMgr.BuffDataProxy.GetSquadAttrInteractionBuff ("speed", general.unitType, query.mt);

				double s1 = troopBase.txt_movespeed * (1 + mavericksBoost + comboBoost + attrBuff + buff);
				var result = (int)Math.Ceiling (s1);

				return result;
		}
	
		/// <summary>
    /// Gets the march speed buff by march type.
    /// </summary>
    /// <returns>The march speed buff.</returns>
    /// <param name="marchType">March type.</param>
    /// <param name="subType">Sub type.</param>
    private double GetMarchSpeedBuff (MarchType marchType, MarchSubType subType)
		{
				// Maps march types to speed buff keys. ATTACK_MARCH must come with PVE_MARCH or
				// PVP_MARCH; any other subtype throws NotSupportedException. Unlisted types use
				// "neither".
				switch (marchType) {
				case MarchType.PVE_BOSS:
						return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("pve_raiding");
				case MarchType.ATTACK_MARCH:
						if (subType == MarchSubType.PVE_MARCH) {
								return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("pve_raiding");
						} else if (subType == MarchSubType.PVP_MARCH) {
								return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("siege");
						} else {
								throw new NotSupportedException ();
						}
				case MarchType.MINING_MARCH:
						return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("resource_gathering");
				case MarchType.FRONTIER_FORTRESS_MARCH:
						return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("front_fortress_raid");
				case MarchType.BOSS_SUMMON_MARCH:
						return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("pve_raiding");
				default:
						return App.ProxyMgr.BuffDataProxy.GetMarchSpeedBuff ("neither");
				}
		}
		
		private double GetGeneralSkillSpeedBoost (General general, MarchType marchType, MarchSubType subType)
		{
				// The trigger condition stays ALL unless the march type narrows it. ATTACK_MARCH
				// with another subtype and MINING_MARCH without RES_ATTACK_MARCH keep ALL.
				SkillFinalInfoDef.TriggerCondition condition = SkillFinalInfoDef.TriggerCondition.ALL;
				switch (marchType) {
				case MarchType.PVE_BOSS:
						condition = SkillFinalInfoDef.TriggerCondition.PVE_ATTACK;
						break;
				case MarchType.ATTACK_MARCH:
						if (subType == MarchSubType.PVE_MARCH) {
								condition = SkillFinalInfoDef.TriggerCondition.PVE_ATTACK;
						} else if (subType == MarchSubType.PVP_MARCH) {
								condition = SkillFinalInfoDef.TriggerCondition.CITY_PVP_ATTACK;
						}
						break;
				case MarchType.MINING_MARCH:
						if (subType == MarchSubType.RES_ATTACK_MARCH) {
								condition = SkillFinalInfoDef.TriggerCondition.RESOURCE_PVP;
						}
						break;
				case MarchType.FRONTIER_FORTRESS_MARCH:
						condition = SkillFinalInfoDef.TriggerCondition.CITY_PVP_ATTACK;
						break;
				}
				
				general_stats generalGDS = general_stats.GetInstance (general.name);
				
				return general.GetSkillBoost (SkillFinalInfoDef.EffectCode.INCREATE_MOVE_SPEED, condition);
		}
		
		private double GetGeneralComboSpeedBoost (General general, MarchTeam mt)
		{
				// Adds the speed part of every combo the general belongs to. Each combo is judged
				// against the whole team, so the boost depends on which other generals are in the
				// team.
				double speedBuff = 0;
				
				general_stats gds = general_stats.GetInstance (general.name);
				
				List<GeneralProxy.GeneralCombInfo> combos = App.ProxyMgr.GeneralProxy.GetGeneralComboByName (general.name);
				foreach (GeneralProxy.GeneralCombInfo comb in combos) {
						speedBuff += CheckGeneralCombo (comb.gds, mt);
				}
				
				return speedBuff;
		}

		private double CheckGeneralCombo (general_combo comboGDS, MarchTeam mt)
		{
				// Every general a combo names must be in the team, or the combo gives 0. Their
				// levels and evolveTimes are totalled. Condition type 1 tests the level total,
				// type 2 the evolve total, and any other type throws. For example, members at
				// levels 20 and 15 total 35, which meets a type-1 need of 30. Only effects whose
				// buff_type is "speed" count.
				double result = 0;
				List<int> composition_effect_ids = new List<int> ();
				// check soldiered provided
				int allLevel = 0;
				int allEvolve = 0;
				foreach (string generalName in comboGDS.composition_general_condition) {
						General ge = mt.generalList.Find (general => {
								return general.name == generalName;
						});
						if (ge == null) {
								return 0;
						} else {
								allLevel += ge.level;
								allEvolve += ge.evolveTimes;
						}
				}
				// import combo effect
				foreach (general_combo.composed_composition_effect_condition effect in comboGDS.composition_effect_condition) {
						if (effect.condition_type == 1) {
								if (allLevel >= effect.condition_need) {
										// condition_effect holds the buff id as text and must
										// parse as an int.
										composition_effect_ids.Add (int.Parse (effect.condition_effect));
								}
						} else if (effect.condition_type == 2) {
								if (allEvolve >= effect.condition_need) {
										composition_effect_ids.Add (int.Parse (effect.condition_effect));
								}
						} else {
								throw new System.NotSupportedException ();
						}
				}
				foreach (int effect_id in composition_effect_ids) {
						buff_table buff_info = buff_table.GetInstance (effect_id);
						if (buff_info.buff_type == "speed") {
								result += buff_info.buff_value;
						}
				}
				return result;
		}

		#region deprecated
		/// <summary>
	  /// To get the march time string.
	  /// </summary>
	  /// <param name="distance">Distance.</param>
	  /// <param name="soldierList">Soldier list.</param>
	  /// <param name="isSameCamp">If set to <c>true</c> is same camp.</param>
		public string GetMarchTime (long distance, Dictionary<string, Unit> soldierList, bool isSameCamp = true)
		{
				// Dictionary-based variant that builds its string from the dictionary-based second
				// count.
				return TimeFormatter.FormatH2M2S2Trim (GetMarchTimeSecond (distance, soldierList));
		}

		/// <summary>
    /// Gets the march time in seconds.
    /// </summary>
    /// <returns>The march time second.</returns>
    /// <param name="distance">Distance.</param>
    /// <param name="rqMarch">Rq march.</param>
    /// <param name="isSameCamp">If set to <c>true</c> is same camp.</param>
		public int GetMarchTimeSecond (long distance, Dictionary<string, Unit> rqMarch, bool isSameCamp = true)
		{
				// Uses the lowest speed from the unit dictionary and a constant of 2 in place of
				// the parameter coefficient. Distance 10 at speed 120 gives 300 + 2 = 302.
				int speed = GetLowestSpeed (rqMarch, isSameCamp);

				int totalSec = Mathf.CeilToInt (3600f * distance / speed + 2f);

				return totalSec;
		}
	
		/// <summary>
    /// Gets the lowest speed.
    /// </summary>
    /// <returns>The lowest speed.</returns>
    /// <param name="rqMarch">Rq march.</param>
    /// <param name="isSameCamp">If set to <c>true</c> is same camp.</param>
		private int GetLowestSpeed (Dictionary<string, Unit> rqMarch, bool isSameCamp)
		{
				// For each unit it takes the lowest entry in LevelList and finds the unit's troop
				// name by matching the dictionary value by reference. That name and level give a
				// move speed from troop_stats, and the lowest speed across all units is kept.
				// Units with an empty LevelList are skipped. The result is multiplied by 4, scaled
				// for another camp, and clamped at 0, so when every unit is skipped the -1 start
				// becomes -4 and then 0.
				if (AppEnv.MarchTimeVerbose) {
						DebugLogger.LogError ("Start Calculate March Speed.");
				}
				int speed = -1;
				foreach (Unit value in rqMarch.Values) {
						int soldierLevel = -1;
						if (value.LevelList.Count == 0) {

						} else {
								for (int i = 0; i < value.LevelList.Count; i ++) {
										soldierLevel = ReturnLowerSpd (soldierLevel, value.LevelList [i].Level);
								}
								string soldierName = string.Empty;
								foreach (var kvp in rqMarch) {
										if (kvp.Value == value) {
												soldierName = kvp.Key;
												break;
										}
								}
								int soldierSpd = troop_stats.GetInstance (soldierName, soldierLevel).txt_movespeed;
								speed = ReturnLowerSpd (speed, soldierSpd);
						}
				}


				double lowestSpd = speed;
				lowestSpd = lowestSpd * 4;
				var result = (int)Math.Ceiling (lowestSpd);
				if (!isSameCamp) {
						result = (int)Math.Ceiling (result * (1 + App.ProxyMgr.BuffDataProxy.GetBuff ("march_speed_other_camp")));
				}
				return Mathf.Max (0, result);
		}
		
		/// <summary>
		/// A negative old value means no value yet, so the new one is taken. Otherwise the smaller
		/// wins: (-1, 7) gives 7, (5, 7) gives 5. It is used for the lowest level as well as the
		/// lowest speed.
		/// </summary>
		private int ReturnLowerSpd (int old, int now)
		{
				if (old < 0 || old > now) {
						return now;
				} else {
						return old;
				}
		}
		#endregion

		/// <summary>
    /// Structure for query speed, it can be more complex by ease with this structure.
    /// </summary>
    private class SpeedQueryVO
		{
				/// <summary>
				/// The team, march type and subtype travel together into the speed helpers.
				/// GetMarchTeamSpeed reads all three, and GetSquadSpeed reads the team for combo
				/// and attribute buffs.
				/// </summary>
				public MarchTeam mt;
				public MarchType marchType;
				public MarchSubType subType;

				public SpeedQueryVO (MarchTeam mt, MarchType marchType, MarchSubType subType)
				{
						this.mt = mt;
						this.marchType = marchType;
						this.subType = subType;
				}
		}
		#endregion
}
