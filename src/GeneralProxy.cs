using GDSKit;
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using common;

public class GeneralProxy : Proxy
{
	///---------------public----------------//
	public const int MAX_ENHANCE_TIMES = 50;
	public const int MAX_EVOLVE_TIMES = 10;
	
	/// <summary>
	/// Level-independent data for one general, copied from its general_stats row by
	/// InitGeneralFinalInfos. Its methods combine this with a given level, enhance count and evolve
	/// count, looking up the stats, growth and evolve rows by name and quality.
	/// </summary>
	public class GeneralFinalInfo {
		public string name;
		public string avatar;
		public int quality;
		public string recommendedTroop;
		/// <summary>
		/// A copy of the table's skill list; GetSkillFinalInfo searches it by slot position.
		/// </summary>
		public List<general_stats.composed_skill_information> skills;

		public GeneralFinalInfo () {
		}

		/// <summary>
		/// 返回武将技能最终属性
		/// </summary>
		/// <returns>The skill final info.</returns>
		/// <param name="pos">武将技能位置 - 从1开始</param>
		/// <param name="skillLevel">技能等级</param>
		public SkillFinalInfo GetSkillFinalInfo(int pos, int skillLevel) {
			// The slot is mapped to a skill id here, and the skill proxy then resolves the
			// level-specific values for that id.
			int skillID = skills.Find(skl => skl.skill_position == pos).skill_id;

			SkillFinalInfo skillFinalInfo =  App.ProxyMgr.SkillGDSProxy.GetSkillFinalInfo(skillID, skillLevel);

			return skillFinalInfo;
		}

		/// <summary>
		/// The result depends only on enhanceLevel, evolveLevel and quality, through the rows
		/// chosen by GetEnhanceGDS and GetEvolveGDS.
		/// </summary>
		public int GetFinalEnhance(int level, int enhanceLevel, int evolveLevel) {
			
			general_stats baseGDS = general_stats.GetInstance(name);
			general_evolve evolveGDS = GetEvolveGDS(evolveLevel, quality);
			general_growth enhanceGDS = GetEnhanceGDS(enhanceLevel, quality);

			return FinalEnhance(baseGDS, enhanceGDS, evolveGDS);
		}

		/// <summary>
		/// Shared by the attack, life, defence and growth-rate calculations, so all of them use the
		/// same enhance value.
		/// </summary>
		private int FinalEnhance(general_stats base_gds, general_growth enhance_gds, general_evolve evolve_gds) {
			return App.GameFormula.CalculateGeneralFinalEnhance(0,
				enhance_gds.generl_gowth_value, evolve_gds.increase_growrate);
		}

		/// <summary>
		/// The base attack comes from the initial value and coefficient, scaled by quality and
		/// level. The final formula adds the evolve row's increase and the enhance value, and then
		/// the equipment bonus is added on top. With withEquipment false, or for a general the
		/// player does not own, the result is the pure table value.
		/// </summary>
		public int GetFinalAttack(int level, int enhanceLevel, int evolveLevel, bool withEquipment = true)
		{
			general_stats baseGDS = general_stats.GetInstance(name);
			general_evolve evolveGDS = GetEvolveGDS(evolveLevel, quality);
			general_growth enhanceGDS = GetEnhanceGDS(enhanceLevel, quality);

			int enhance = FinalEnhance(baseGDS, enhanceGDS, evolveGDS);
			int baseAttack = App.GameFormula.CalculateGeneralBaseAttack(baseGDS.initial_attack, baseGDS.coefficient_attack, quality, level);
			int eqpAdditive = 0;
			// GetGeneralByName reads the received general list without a null check, so every stat
			// call that takes the equipment path requires the list to have arrived.
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.ATTACK);
			}
			return App.GameFormula.CalculateGeneralFinalAttack(baseAttack, evolveGDS.increase_attack, enhance, 0) + eqpAdditive;
		}

		/// <summary>
		/// Same steps as GetFinalAttack, applied to the life columns and the LIFE equipment
		/// property.
		/// </summary>
		public int GetFinalLife(int level, int enhanceLevel, int evolveLevel, bool withEquipment = true)
		{
			general_stats baseGDS = general_stats.GetInstance(name);
			general_evolve evolveGDS = GetEvolveGDS(evolveLevel, quality);
			general_growth enhanceGDS = GetEnhanceGDS(enhanceLevel, quality);

			int enhance = FinalEnhance(baseGDS, enhanceGDS, evolveGDS);
			int baseLife = App.GameFormula.CalculateGeneralBaseLife(baseGDS.initial_life, baseGDS.coefficient_life, quality, level);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.LIFE);
			}
			return App.GameFormula.CalculateGeneralFinalLife(baseLife, evolveGDS.increase_life, enhance, 0) + eqpAdditive;
		}

		/// <summary>
		/// Same steps as GetFinalAttack, applied to the defence columns and the DEFENSE equipment
		/// property.
		/// </summary>
		public int GetFinalDefence(int level, int enhanceLevel, int evolveLevel, bool withEquipment = true)
		{
			general_stats baseGDS = general_stats.GetInstance(name);
			general_evolve evolveGDS = GetEvolveGDS(evolveLevel, quality);
			general_growth enhanceGDS = GetEnhanceGDS(enhanceLevel, quality);

			int enhance = FinalEnhance(baseGDS, enhanceGDS, evolveGDS);
			int baseDefence = App.GameFormula.CalculateGeneralBaseDefence(baseGDS.initial_defense, baseGDS.coefficient_defense, quality, level);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.DEFENSE);
			}
			return App.GameFormula.CalculateGeneralFinalDefence(baseDefence, evolveGDS.increase_defense, enhance, 0) + eqpAdditive;
		}

		/// <summary>
		/// Leadership has no enhance term and no equipment term; only the level/quality base and
		/// the evolve row's increase_leadership enter it.
		/// </summary>
		public int GetFinalLeadership(int level, int enhanceLevel, int evolveLevel)
		{
			general_stats baseGDS = general_stats.GetInstance(name);
			general_evolve evolveGDS = GetEvolveGDS(evolveLevel, quality);
			general_growth enhanceGDS = GetEnhanceGDS(enhanceLevel, quality);

			int baseLeadership = App.GameFormula.CalculateGeneralBaseLeadership(baseGDS.initial_leadership, baseGDS.coefficient_leadership, quality, level);
			return App.GameFormula.CalculateGeneralFinalLeadership(baseLeadership, evolveGDS.increase_leadership);
		}
		/// <returns>The final crit.</returns>
		/// <param name="level">Level.</param>
		public int GetFinalCrit(int level, bool withEquipment = true)
		{
			
			// The result depends only on the table's initial_crit and on equipment, so it is the
			// same at every level.
			general_stats baseGDS = general_stats.GetInstance(name);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.CRIT);
			}
			return App.GameFormula.CalculateGeneralFinalCrit( baseGDS.initial_crit , 0) + eqpAdditive;
		}

		/// <returns>The final dodge.</returns>
		/// <param name="level">等级</param>
		public int GetFinalDodge(int level, bool withEquipment = true)
		{
			// Like crit: the table's initial_dodge plus the DODGE equipment bonus, whatever the
			// level.
			general_stats baseGDS = general_stats.GetInstance(name);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.DODGE);
			}
			return App.GameFormula.CalcuateGeneralFinalDodge(baseGDS.initial_dodge, 0) + eqpAdditive;
		}

		/// <returns>The final hit.</returns>
		/// <param name="level">等级</param>
		public int GetFinalHit(int level, bool withEquipment = true)
		{
			
			// Like crit: the table's initial_hit plus the HIT equipment bonus, whatever the level.
			general_stats baseGDS = general_stats.GetInstance(name);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.HIT);
			}
			return App.GameFormula.CalcuateGeneralFinalHit( baseGDS.initial_hit , 0) + eqpAdditive;
		}

		/// <returns>The final impale.</returns>
		/// <param name="level">等级</param>
		public int GetFinalImpale(int level, bool withEquipment = true)
		{
			
			general_stats baseGDS = general_stats.GetInstance(name);
			int eqpAdditive = 0;
			General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
			if (withEquipment && general != null) {
				// Impale takes two equipment sources: the IMPALE property value and the buff named
				// "base_impale", which is converted to int before they are summed.
				eqpAdditive = App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentAdditive(general, proto_structs.EquipmentPropertyType.IMPALE) +
					Convert.ToInt32(App.ProxyMgr.BuffDataProxy.GetGeneralEquipmentBuff(general, "base_impale"));
			}
			return App.GameFormula.CalcuateGeneralFinalImpale(baseGDS.initial_impale, 0) + eqpAdditive;
		}

		/// <summary>
		/// Builds the stats at the general's current counters. Leadership is taken from the
		/// server's finalLeaderShip rather than computed, so it includes whatever the server added.
		/// Each key is added once, so Add cannot hit a duplicate.
		/// </summary>
		public Dictionary<string, int> CreateCompatibleInfoDict(General ge, bool includeGrowRate=true) {
			Dictionary<string, int> compatibleInfo = new Dictionary<string, int>();
			compatibleInfo.Add("attack", this.GetFinalAttack((int)ge.level, ge.enhanseTimes, ge.evolveTimes));
			compatibleInfo.Add("defense", this.GetFinalDefence((int)ge.level, ge.enhanseTimes, ge.evolveTimes));
			compatibleInfo.Add("life", this.GetFinalLife((int)ge.level, ge.enhanseTimes, ge.evolveTimes));
			if (includeGrowRate) {
				compatibleInfo.Add("growrate", this.GetFinalEnhance((int)ge.level, (int)ge.enhanseTimes, (int)ge.evolveTimes));
			}
			compatibleInfo.Add("leadership", (int)ge.finalLeaderShip);
			return compatibleInfo;
		}

		/// <summary>
		/// Builds a preview at target counters. For leadership it keeps the gap between the server
		/// value and the computed current value, and carries that gap over to the target. Example:
		/// finalLeaderShip 130 and computed current 120 give a gap of 10; a computed target of 140
		/// is then reported as 150. With no general, the plain computed target is used.
		/// </summary>
		public Dictionary<string, int> CreateCompatibleInfoDict(General ge, int dstLevel, int dstEnhance, int dstEvolve, bool includeGrowRate=true) {
			Dictionary<string, int> compatibleInfo = new Dictionary<string, int>();
			compatibleInfo.Add("attack", this.GetFinalAttack(dstLevel, dstEnhance, dstEvolve));
			compatibleInfo.Add("defense", this.GetFinalDefence(dstLevel, dstEnhance, dstEvolve));
			compatibleInfo.Add("life", this.GetFinalLife(dstLevel, dstEnhance, dstEvolve));
			if (includeGrowRate) {
				compatibleInfo.Add("growrate", this.GetFinalEnhance(dstLevel, dstEnhance, dstEvolve));
			}
			if (ge != null)
			{
				int currentLeaderShip = GetFinalLeadership(ge.level, ge.enhanseTimes, ge.evolveTimes);
				int additiveLeaderShip = (int)ge.finalLeaderShip - currentLeaderShip;
				compatibleInfo.Add ("leadership", GetFinalLeadership(dstLevel, dstEnhance, dstEvolve) + additiveLeaderShip);
			}
			else
			{
				compatibleInfo.Add ("leadership", GetFinalLeadership(dstLevel, dstEnhance, dstEvolve));
			}
			return compatibleInfo;
		}

		/// <summary>
		/// Returns an empty dictionary for null. Otherwise attack, defence and life are computed at
		/// the current counters, leadership comes from the server, and the four flat stats include
		/// equipment.
		/// </summary>
		public Dictionary<string, int> CreatGeneralStatusInfoDic(General ge){
			Dictionary<string, int> statusInfo = new Dictionary<string, int> ();
			if (ge == null)
				return statusInfo;
			statusInfo.Add ("attack", this.GetFinalAttack(ge.level, ge.enhanseTimes, ge.evolveTimes));
			statusInfo.Add ("defense", this.GetFinalDefence(ge.level, ge.enhanseTimes, ge.evolveTimes));
			statusInfo.Add ("life", this.GetFinalLife(ge.level, ge.enhanseTimes, ge.evolveTimes));
			statusInfo.Add ("leadership", (int)ge.finalLeaderShip);
			statusInfo.Add ("crit", GetFinalCrit (ge.level));
			statusInfo.Add ("dodge", GetFinalDodge (ge.level));
			statusInfo.Add ("hit", GetFinalHit (ge.level));
			statusInfo.Add ("impale", GetFinalImpale (ge.level));

			return statusInfo;
		}

		/// <summary>
		/// Counts above 0 are looked up by (count, quality). A count of 0 or below returns the
		/// default-constructed row held by this instance instead of querying the table.
		/// </summary>
		private general_evolve GetEvolveGDS(int envolveLevel, int quality) {
			if (envolveLevel > 0) {
				return general_evolve.GetInstance(envolveLevel, quality);
			} else {
				return zeroLevelEvolve;
			}
		}

		/// <summary>
		/// One instance per GeneralFinalInfo, returned for every unevolved query; callers only read
		/// its fields.
		/// </summary>
		private general_evolve zeroLevelEvolve = new general_evolve();

		private general_growth GetEnhanceGDS(int enhanceLevel, int quality) {
			if (enhanceLevel > 0) {
				return general_growth.GetInstance(enhanceLevel, quality);
			} else {
				return zeroLevelEnhance;
			}
		}
		
		/// <summary>
		/// Same role as zeroLevelEvolve, for an enhance count of 0 or below.
		/// </summary>
		private general_growth zeroLevelEnhance = new general_growth();
	}

	/// <summary>
	/// Keyed by general_name and filled once by InitGeneralFinalInfos. The public field and the
	/// GeneralFinalInfos property expose the same dictionary.
	/// </summary>
	public Dictionary<string, GeneralFinalInfo> _generalFinalInfos = new Dictionary<string, GeneralFinalInfo>();

	/// <summary>
	/// 返回固定属性的武将（不包括等级、进化、强化等）
	/// </summary>
	/// <value>The general final infos.</value>
	public Dictionary<string, GeneralFinalInfo> GeneralFinalInfos { get { return _generalFinalInfos; } }

	/// <summary>
	/// 返回固定属性的武将（不包括等级、进化、强化等）
	/// </summary>
	/// <returns>The general final info.</returns>
	/// <param name="generalName">武将名字（如关羽 陆逊）</param>
	public GeneralFinalInfo GetGeneralFinalInfo(string generalName) {
		// For an unknown name this asserts and, if execution continues, returns null. Callers such
		// as RefreshGeneralUpgradeFlag dereference the result directly.
		GeneralFinalInfo info = null;
		if (!_generalFinalInfos.TryGetValue(generalName, out info)) {
			Utils.Assert(false, "Unknown general name : " + generalName);
		}
		return info;
	}

	/// <summary>
	/// Stays 100 until InitMaxLevel replaces it with the row count of the general_level table. That
	/// treats the table as holding one row per level.
	/// </summary>
	private int _maxGeneralLevel = 100;

	/// <summary>
	/// 武将的最大等级(通过武将配表读取得到)
	/// </summary>
	/// <value>The max general level.</value>
	public int MaxGeneralLevel { get { return _maxGeneralLevel; } }

	///---------------private----------------//

	private proto_structs.RpGeneralList _generalList;
	/// <summary>
	/// Set by the request methods and read by the response handlers to choose events. Only one
	/// pending request is tracked: a second request overwrites the first, and every response resets
	/// the state to None.
	/// </summary>
	private enum RequestState
	{
		None,
		Upgrading,
		SkillUpgrading,
		EnhanceAndEvolve,
	}
	private RequestState _requestState = RequestState.None;
	private bool _responseReceived;
	/// <summary>
	/// Set by UpgradeGeneralUnit so the handlers can find the general's before and after copies. It
	/// is cleared only when the skill comparison actually runs.
	/// </summary>
	private string _currentUpgradingGeneralId;

	/// <summary>
	/// Rebuilt from scratch by RefreshGeneralUpgradeFlag and keyed by general id. A missing id
	/// makes every query return false.
	/// </summary>
	private Dictionary<string, GeneralUpgradeValue> _generalUpgradable = new Dictionary<string, GeneralUpgradeValue>();
	/// <summary>
	/// Maps a general id to the positions of skills that appeared or rose during a level-up.
	/// Entries accumulate until GetUnlockedSkillsAndRemove takes them.
	/// </summary>
	private Dictionary<string, List<uint>> _newlyUnlockedSkills = new Dictionary<string, List<uint>>();

	 /// <summary>
	 /// The tables are read before the handlers are registered. Response handling relies on
	 /// MaxGeneralLevel and GetGeneralFinalInfo already being filled.
	 /// </summary>
	 public override void DoInit ()
	{
		InitGeneralFinalInfos();
		InitMaxLevel();
		RegisterNetworkHandlers();
	}

	public override void DoDestroy ()
	{
		UnRegisterNetworkHandlers();
	}

	/// <summary>
	/// Created lazily by the DBWrapper property. UpdateGenerals checks this field directly, so it
	/// does nothing before the first access.
	/// </summary>
	private SimpleKeyValueDBWrapper dbWrapper = null;

	public void RegisterNetworkHandlers() {
		App.SocketMgr.AddListener(common.ResponseId.GENERAL_LIST, OnRpGeneralList);
		App.SocketMgr.AddListener(common.ResponseId.GENERAL_INFO, OnRpGeneralInfo);
	}

	public void UnRegisterNetworkHandlers() {
		App.SocketMgr.RmListener(common.ResponseId.GENERAL_LIST, OnRpGeneralList);
		App.SocketMgr.RmListener(common.ResponseId.GENERAL_INFO, OnRpGeneralInfo);
	}

	/// <summary>
	/// 返回武将列表
	/// </summary>
	/// <value>The general list.</value>
	public proto_structs.RpGeneralList GeneralList { get { return _generalList; } }

	/// <summary>
	/// Returns 0 until a general list has been received.
	/// </summary>
	public int GetGeneralCount()
	{
		if (_generalList != null && _generalList.generalList != null)
		{
			return _generalList.generalList.Count;
		}

		return 0;
	}

	private void InitGeneralFinalInfos() {
		// The always-true predicate returns every row. A duplicate general_name would make Add
		// throw.
		List<general_stats> gds = general_stats.Find(g => true);
		foreach (general_stats g in gds) {
			GeneralFinalInfo info = new GeneralFinalInfo();
			info.name = g.general_name;
			info.quality = g.general_quality;
			// The icon name is stored lowercased.
			info.avatar = g.general_icon.ToLower();
			info.recommendedTroop = g.recommend_troop;
			info.skills = new List<general_stats.composed_skill_information>(g.skill_information);
			_generalFinalInfos.Add(g.general_name, info);
		}
	}

	private void InitMaxLevel() {
		List<general_level> gls = general_level.Find(l => true);
		_maxGeneralLevel = gls.Count;
	}

	/// <summary>
	/// List.Find returns null when no general matches. Both lookups throw if called before the
	/// first general list arrives.
	/// </summary>
	public proto_structs.General GetGeneral(string id) {
		return _generalList.generalList.Find(g => g.id == id);
	}

	public proto_structs.General GetGeneralByName(string name) {
		return _generalList.generalList.Find(g => g.name == name);
	}

	/// <summary>
	/// Keeps generals that are still untouched: level at most 1, every skill unlocked at level 1
	/// still at level 1 or below, at most one enhance, and not placed in a march or arena team. The
	/// result is ordered by CompareGeneralForDecompose.
	/// </summary>
	public List<proto_structs.General> GetGeneralListForDecompose() {
		List<proto_structs.General> compare_lists = new List<proto_structs.General>();
		
		compare_lists = _generalList.generalList.FindAll(g => {
			if (g.level > 1) return false;
			var skillInfos = g.skillInfos;
			GeneralProxy.GeneralFinalInfo infos = GetGeneralFinalInfo(g.name);
			{
				foreach (var composedSkillInfo in infos.skills)
				{
					general_stats.composed_skill_information skillInfo = composedSkillInfo;
					// Only skills available from level 1 are checked, since later skills cannot be
					// unlocked on a level-1 general.
					if (skillInfo.skill_unlock_level <= 1)
					{
						proto_structs.GeneralSkillInfo skill = skillInfos.Find(s => s.pos == skillInfo.skill_position);
						if (skill != null && skill.level > 1)
						{
							return false;
						}
					}
				}
			}
			if (g.enhanseTimes > 1) return false;
			if (App.ProxyMgr.MarchTeamProxy.IsGeneralInTeam(g)) return false;
			if (App.ProxyMgr.ArenaProxy.IsGeneralInArenaTeam(g.name)) return false;
			return true;
		});
		compare_lists.Sort((g1, g2) => CompareGeneralForDecompose(g1.name, g2.name));
		return compare_lists;
	}

	/// <summary>
	/// 比较两个武将的大小,如果小于0为a分解为g
	/// </summary>
	/// <returns>0随便，其他-若a小于b则分解ag,反之b小于1则分解bg</returns>
	/// <param name="aname">必须保证在武将表里存在，其实通过aname得到a再排序比较严谨。</param>
	/// <param name="bname">保证在武将表里存在。</param>
	public int CompareGeneralForDecompose(string aname, string bname) {
		// The quality comparison is negated, so higher quality sorts first. Example: qa 3 and qb 5
		// give CompareTo -1, so the method returns 1 and a goes after b. Ties fall back to name
		// order.
		int qa = App.GDSMgr.Getgeneral_stats (aname).general_quality;
		int qb = App.GDSMgr.Getgeneral_stats (bname).general_quality;

		int ret = qa.CompareTo (qb);

		if (ret != 0) {
			return -ret;
		}

		return aname.CompareTo (bname);
	}

	public List<proto_structs.General> GetGeneralListForGeneralHall()
	{
		List<proto_structs.General> compare_lists = new List<proto_structs.General>();

		// The list is copied, so sorting does not reorder the proxy's own list.
		compare_lists.AddRange(_generalList.generalList);
		compare_lists.Sort (CompareGeneralForGeneralHall);

		return compare_lists;
	}

	/// <summary>
	/// Sorts by quality, level and current exp, each descending, then by name ascending.
	/// </summary>
	private int CompareGeneralForGeneralHall(General a, General b){
		//品质 - 等级 - 经验 - 名字
		int qa = App.GDSMgr.Getgeneral_stats (a.name).general_quality;
		int qb = App.GDSMgr.Getgeneral_stats (b.name).general_quality;

		int ret = qa.CompareTo (qb);
		if (ret != 0) {
			return -ret;
		}

		ret = a.level.CompareTo (b.level);
		
		if (ret != 0) {
			return -ret;
		}

		ret = a.curexp.CompareTo (b.curexp);

		if (ret != 0) {
			return -ret;
		}

		return a.name.CompareTo (b.name);
		
	}

	//城镇排序
	public List<proto_structs.General> GetGeneralListForMarchteam()
	{

		// Only generals whose teamPosition is negative are included.
		List<proto_structs.General> compare_lists = new List<proto_structs.General>();

		foreach(General ge in _generalList.generalList) {
			if(ge.teamPosition < 0) {
				compare_lists.Add(ge);
			}
		}

		compare_lists.Sort (CompareGeneralForMarchteam);

		return compare_lists;
	}

	/// <summary>
	/// Sorts the caller's list in place and returns the same instance.
	/// </summary>
	public List<proto_structs.General> GetSortedGenerals(List<proto_structs.General> generals) {
		generals.Sort (CompareGeneralForMarchteam);
		return generals;
	}
	
	/// <summary>
	/// Same ordering as CompareGeneralForGeneralHall.
	/// </summary>
	private int CompareGeneralForMarchteam(General a, General b){
		//品质 - 等级 - 经验 - 名字
		int qa = App.GDSMgr.Getgeneral_stats (a.name).general_quality;
		int qb = App.GDSMgr.Getgeneral_stats (b.name).general_quality;
		
		int ret = qa.CompareTo (qb);
		if (ret != 0) {
			return -ret;
		}
		
		ret = a.level.CompareTo (b.level);
		
		if (ret != 0) {
			return -ret;
		}
		
		ret = a.curexp.CompareTo (b.curexp);
		
		if (ret != 0) {
			return -ret;
		}
		
		return a.name.CompareTo (b.name);
		
	}

	public bool HasAnyGeneralUpgradable() {
		// Unlike IsGeneralUpgradable, this check does not count canWearEquipment.
		foreach (KeyValuePair<string, GeneralUpgradeValue> kvp in _generalUpgradable) {
			if (kvp.Value.levelup || kvp.Value.enhanceOrEnvolve || kvp.Value.skillLevelup) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 返回当前玩家拥有的武将中的技能最高等级（为了判断是否开启所有武将技能按钮）
	/// </summary>
	/// <returns>The the max general skill level.</returns>
	public uint GetTheMaxGeneralSkillLevel () {

		// Starting at 1 means an empty list, or generals with no skills, still yield 1.
		uint skillLevel = 1;
		foreach (proto_structs.General ge in _generalList.generalList)
		{
			foreach (proto_structs.GeneralSkillInfo skillInfo in ge.skillInfos)
			{
				if (skillInfo.level > skillLevel)
				{
					skillLevel = skillInfo.level;
				}
			}	
		}
		return skillLevel;
	}

	public bool IsGeneralUpgradable(string generalId) {
		GeneralUpgradeValue genVal = null;
		if (_generalUpgradable.TryGetValue(generalId, out genVal)) {
			// The overall flag includes the equipment flag as well as the three upgrade flags.
			return genVal.levelup || genVal.enhanceOrEnvolve || genVal.skillLevelup || genVal.canWearEquipment;
		}
		return false;
	}

	public bool CanGeneralLevelUp(string generalId){
		GeneralUpgradeValue genVal = null;
		if (_generalUpgradable.TryGetValue (generalId, out genVal)) {
			return genVal.levelup;
		}

		return false;
	}

	public bool CanGeneralEnhanceOrEnvolve(string generalId){
		GeneralUpgradeValue genVal = null;
		if (_generalUpgradable.TryGetValue (generalId, out genVal)) {
			return genVal.enhanceOrEnvolve;
		}
		
		return false;
	}

	public bool CanGeneralSkillLevelUp(string generalId){
		GeneralUpgradeValue genVal = null;
		if (_generalUpgradable.TryGetValue (generalId, out genVal)) {
			return genVal.skillLevelup;
		}
		
		return false;
	}

	public bool CanGeneralWearEquipment(string generalId){
		GeneralUpgradeValue genVal = null;
		if (_generalUpgradable.TryGetValue (generalId, out genVal)) {
			return genVal.canWearEquipment;
		}
		
		return false;
	}

	/// <summary>
	/// The flags for one general, all false by default, as produced by RefreshGeneralUpgradeFlag.
	/// </summary>
	public class GeneralUpgradeValue {
		public bool levelup = false;
		public bool enhanceOrEnvolve = false;
		public bool skillLevelup = false;
		public bool canWearEquipment = false;
	}

	/// <summary>
	/// Rebuilds every flag from the current player data. Consumers are then notified, and fragment
	/// composability is refreshed too.
	/// </summary>
	public void RefreshGeneralUpgradeFlag() {
		_generalUpgradable.Clear();

		RpPlayer player = App.ProxyMgr.PlayerProxy.player;
		var playerLevel = (int)player.level;
		// Each feature counts as locked while the player's level is below its unlock level. A
		// locked feature forces its flag to false for every general.
		bool enhanceNeedsPlayerLevel = playerLevel < App.GDSMgr.Getfunction_unlock("general_enhance").player_level;
		bool skillNeedsPlayerLevel = playerLevel < App.GDSMgr.Getfunction_unlock("general_skill").player_level;
		bool equipNeedsPlayerLevel = playerLevel < App.GDSMgr.Getfunction_unlock("equipment").player_level;

		if (_generalList != null && _generalList.generalList != null) {
			foreach (General ge in _generalList.generalList) {
				// Generals with a negative teamPosition get no entry, so every query returns false
				// for them.
				if(ge.teamPosition < 0) continue;

				GeneralUpgradeValue genVal = new GeneralUpgradeValue();

				// can level up
				if (ge.level < MaxGeneralLevel) {
					general_level nextLevelUp = App.GDSMgr.Getgeneral_level (ge.level + 1);
					// Example: curexp 300 plus shareExp 200 is 500, which meets a next-level need
					// of 450. If the general is level 10 and the player is level 12, levelup is
					// true.
					genVal.levelup = ((ge.curexp + player.shareExp) >= nextLevelUp.general_exp && ge.level < player.level);
				} else {
					genVal.levelup = false;
				}

				// can enhance or envolve
				if (enhanceNeedsPlayerLevel) {
					genVal.enhanceOrEnvolve = false;
				} else {
					general_stats base_gds = App.GDSMgr.Getgeneral_stats(ge.name);
					bool envolveFlag = false;
					bool enhanceFlag = false;
					// When the enhance count equals the next evolve row's required growth level,
					// only evolving is checked, against fragments and items. Otherwise enhancing
					// is checked against growth points. At MAX_EVOLVE_TIMES neither is checked.
					if (ge.evolveTimes < MAX_EVOLVE_TIMES) {
						general_evolve nextEvolve = App.GDSMgr.Getgeneral_evolve(ge.evolveTimes + 1, base_gds.general_quality);
						if (ge.enhanseTimes == nextEvolve.generl_revolution_need_gowth_level) {
							envolveFlag = true;
							if (App.ProxyMgr.GeneralFragmentProxy.GetFragmentNumberByGeneralName(ge.name) < nextEvolve.general_revolution_fragment_need) {
								envolveFlag = false;
							}
							if (envolveFlag && nextEvolve.generl_revolution_item_need != null) {
								foreach (general_evolve.composed_generl_revolution_item_need needItem in nextEvolve.generl_revolution_item_need) {
									// item name , need amount
									if (App.ProxyMgr.PlayerItemProxy.GetItemCount(needItem.item_name) < needItem.item_quantity) {
										envolveFlag = false;
										break;
									}
								}
							}
						} else if (ge.enhanseTimes < MAX_ENHANCE_TIMES) {
							general_growth growth_gds = App.GDSMgr.Getgeneral_growth(ge.enhanseTimes + 1, base_gds.general_quality);
							if (player.growthPoint >= growth_gds.generl_gowth_need_value) {
								enhanceFlag = true;
							}
						}
					}
					genVal.enhanceOrEnvolve = envolveFlag || enhanceFlag;
				}

				// can level up skill
				bool skillUnlock = false;
				if (!skillNeedsPlayerLevel) {
					ulong currentSilver = App.ProxyMgr.CityProxy.GetResourceULong(CityProxy.ResType.SILVER);
					int skillBookAmount = App.ProxyMgr.PlayerItemProxy.GetSkillBookCount();
					// try all skill and find one on level up
					for (int i = 0; i < ge.skillInfos.Count; i++) {
						global::proto_structs.GeneralSkillInfo skillInfo = ge.skillInfos[i];
						// Skills at level 20 or more are skipped.
						if (skillInfo.level >= 20) {
							continue;
						}
						// The costs of the skill's row at its current level are compared with the
						// player's skill books and silver. The first affordable skill sets the
						// flag.
						SkillFinalInfo skillFinalInfo = GetGeneralFinalInfo(ge.name).GetSkillFinalInfo(
							(int)skillInfo.pos, (int)skillInfo.level);
						if(skillBookAmount >= skillFinalInfo.skillUpgradeItemCost &&  currentSilver >= (ulong)skillFinalInfo.skillUpgradeSilverCost ) {
							// do not strictly check if can upgrade, ie skill unlock, resource enough
							skillUnlock = true;
							break;
						}
					}
				}
				genVal.skillLevelup = skillUnlock;

				// can wear equipment better
				// 不考虑等级限制
				genVal.canWearEquipment = false;
				if (!equipNeedsPlayerLevel) {
					// No unworn best equipment gives false, and nothing worn gives true. When both
					// exist, the flag is true only if some position is empty on the general and
					// has a best candidate.
					var weared = App.ProxyMgr.EquipmentProxy.GetEquipmentGeneralWear(ge.id);
					var best = App.ProxyMgr.EquipmentProxy.GetBestEquipmentNotWear();
					if(best.Count <= 0) {
						// 如果没有可穿装备的话
						genVal.canWearEquipment = false;
					} else if(weared == null && best.Count > 0) {
						// 如果没有装备，又有可装备，则要显示红点
						genVal.canWearEquipment = true;
					} else if(best.Count > 0) {
						// 如果有装备的话，有可装备，则有两种情况，1类似的优秀装备，这种情况不需要红点，或部位无装备，有较优装备，则需要显示红点
						genVal.canWearEquipment = false;
						// Positions 1 to 6 are tried, and values not defined in EquipmentPostion
						// are skipped.
						for(int i = 1; i <= 6; i++) {
							if(!Enum.IsDefined(typeof(proto_structs.EquipmentPostion), i)) continue;
							proto_structs.EquipmentPostion ep = (proto_structs.EquipmentPostion)i;
							if(!weared.ContainsKey(ep) && best.ContainsKey(ep)) {
								genVal.canWearEquipment = true;
								break;
							}
						}
					}
				}

				_generalUpgradable.Add(ge.id, genVal);
			}
		}
		App.EventMgr.Post(EventId.GeneralUpgradeInfoUpdated, null);
		if (App.ProxyMgr.GeneralFragmentProxy != null) {
			App.ProxyMgr.GeneralFragmentProxy.UpdateComposableFlag();
		}
	}

	/// <summary>
	/// Returns true if the general has levelled, or, at level 1, if any skill is above level 1, or
	/// if it has been enhanced or evolved. It throws if the name is not owned, because the null
	/// general is dereferenced.
	/// </summary>
	public bool Rebornable(string gnrName) {
		var general = GetGeneralByName(gnrName);
		var rebornable = false;

		if (general.level > 1) {
			rebornable = true;
		} else {
			foreach(var skillInfo in general.skillInfos)
			{
				if(skillInfo.level > 1)
				{
					rebornable = true;
					break;
				}
			}
		}

		if (general.enhanseTimes > 0 || general.evolveTimes > 0) {
			rebornable = true;
		}
		return rebornable;
	}

	public class RebornInfo {
		public string generalName;
		public ulong exp;
		public ulong growth;
		public ulong silver;
		public ulong fragment;
		public int skillbook;
		public List<Tupple<string, ulong>> items;
		public general_reborn.composed_general_reborn_consume[] consumes;
	}

	/// <summary>
	/// Each resource is the sum of the table costs for the steps the general has taken, multiplied
	/// by the matching rate from the reborn row for its quality, then floored.
	/// </summary>
	public RebornInfo GetRebornCompensation(string gnrName) {
		var general = GetGeneralByName(gnrName);
		var basegds = general_stats.GetInstance(gnrName);
		var gdsRebornRate = general_reborn.GetInstance(basegds.general_quality);

		// exp
		ulong exp = 0;
		// Sums general_exp for rows 1 through the current level inclusive, then adds curexp.
		// Example: at level 3 rows 1, 2 and 3 are summed.
		for (int i = 1; i <= general.level; ++i) {
			exp += (ulong)(general_level.GetInstance(i).general_exp);
		}
		exp += (ulong)general.curexp;
		exp = (ulong)Mathf.Floor((exp * gdsRebornRate.general_reborn_exp_multiply));

		// growth
		ulong growth = 0;
		for (int i = 1; i <= general.enhanseTimes; ++i) {
			growth += (ulong)(general_growth.GetInstance(i, basegds.general_quality).generl_gowth_need_value);
		}
		growth = (ulong)Mathf.Floor((growth * gdsRebornRate.general_reborn_growth_multiply));

		// silver
		ulong silver = 0;
		int skillbook = 0;
		var skillInfos = new List<GDSKit.general_stats.composed_skill_information>(basegds.skill_information);
		foreach (var skillInfo in general.skillInfos) {
			var skillId = skillInfos.Find(s => s.skill_position == skillInfo.pos).skill_id;
			// Costs are summed for levels 2 through the skill's current level, since level 1 costs
			// nothing; rows that are not found are skipped. Example: a level-4 skill sums rows 2,
			// 3 and 4.
			for (int i = 2; i < skillInfo.level + 1; ++i) {
				var skill = general_skill.GetInstance(skillId, i);
				if(skill != null) {
					silver += (ulong)skill.silver_cost;
					skillbook += skill.skill_book_cost;
				}
			}
		}
		// Skill books are scaled by general_reborn_growth_multiply, the same rate used for growth.
		skillbook = (int)Mathf.Floor(skillbook * gdsRebornRate.general_reborn_growth_multiply);

		silver = (ulong)Mathf.Floor((silver * gdsRebornRate.general_reborn_silver_multiply));

		// fragment
		ulong fragment = 0;
		for (int i = 1; i <= general.evolveTimes; ++i) {
			fragment += (ulong)(general_evolve.GetInstance(i, basegds.general_quality).general_revolution_fragment_need);
		}
		fragment = (ulong)Mathf.Floor((fragment * gdsRebornRate.general_reborn_fragment_multiply));

		// items
		var items = new Dictionary<string, int>();
		// Items needed across all evolve steps are merged by name. Each total is then multiplied
		// by the item rate and floored.
		for (int i = 1; i <= general.evolveTimes; ++i) {
			var itemInfo = general_evolve.GetInstance(i, basegds.general_quality);
			if(itemInfo.generl_revolution_item_need.Length <= 0) continue;
			foreach (var itemConsume in itemInfo.generl_revolution_item_need) {
				if (items.ContainsKey(itemConsume.item_name)) {
					items[itemConsume.item_name] += itemConsume.item_quantity;
				} else {
					items.Add(itemConsume.item_name, itemConsume.item_quantity);
				}
			}
		}
		var list = new List<Tupple<string, ulong>>();
		foreach (var t in items) {
			list.Add(new Tupple<string, ulong> (t.Key, (ulong)Mathf.Floor(t.Value * gdsRebornRate.general_reborn_item_multiply)));
		}
		// The consumes are passed through unchanged from the reborn row.
		return new RebornInfo () {
			generalName = gnrName, 
			exp = exp, 
			growth = growth, 
			silver = silver,
			fragment = fragment,
			skillbook = skillbook,
			items = list,
			consumes = gdsRebornRate.general_reborn_consume};
	}

	public void Reborn(string generalName, SocketMgr.SuccessCallback sc) {
		var rq = RequestVO.Create<RqGeneral>();
		// The id is found by name, so this throws if the general is not owned.
		rq.generalId = GetGeneralByName (generalName).id;
		App.SocketMgr.SendProto(RequestId.H_PUT_REBORN_GENERAL, rq.rqData.seqNum, rq, true, sc);
	}
	
	/// <summary>
	/// 强化次数已满则返回-1
	/// </summary>
	/// <returns>当前强化需要的点数</returns>
	/// <param name="ge">Ge(proto_structs.general).</param>
	public int GetCurNeedGrowthValue(proto_structs.General ge, GeneralFinalInfo generalInfo){

		// Returns -1 at the cap; otherwise it returns the need value from the next growth row for
		// the general's quality.
		if (ge.enhanseTimes == MAX_ENHANCE_TIMES) {
			return -1;
		}

		return App.GDSMgr.Getgeneral_growth(ge.enhanseTimes + 1, generalInfo.quality).generl_gowth_need_value;
	}

	/// <summary>
	/// 是否需要进化
	/// </summary>
	/// <returns><c>true</c>, if shoud evolvev was generald, <c>false</c> otherwise.</returns>
	/// <param name="ge">Ge武将</param>
	/// <param name="generalEvolve">General evolve.(要进化的条件)</param>
	public bool IsGeneralShouldEvolve(proto_structs.General ge, GeneralFinalInfo generalInfo, out general_evolve generalEvolve) {
		// At the cap the out row is null and the result false. Otherwise the result is true
		// exactly when the enhance count equals the next evolve row's required level; a count
		// above that throws.
		if (ge.evolveTimes == MAX_EVOLVE_TIMES) {
			generalEvolve = null;
			return false;
		}

		generalEvolve = App.GDSMgr.Getgeneral_evolve (ge.evolveTimes + 1, generalInfo.quality);
		int needEvolveLevel = generalEvolve.generl_revolution_need_gowth_level;
		if (ge.enhanseTimes > needEvolveLevel) {
			throw new UnityException("More enhance before evolvement. " + ge.name);
		}
		return ge.enhanseTimes == needEvolveLevel;
	}

	/// <summary>
	/// 采集数据
	/// </summary>
	public void UpdateGenerals() {
		// Replaces the stored ids with the ids of the current list, but only once the store has
		// been created.
		if (dbWrapper != null) {
			dbWrapper.Clear();
			foreach (General g in _generalList.generalList) {
				DBWrapper.Add(g.id, g.id);
			}
		}
	}

	/// <summary>
	/// 强化武将
	/// </summary>
	/// <param name="generalId">General identifier.</param>
	public void EnhanceGeneral(string generalId) {
		var rq = RequestVO.Create<RqGeneral> ();
		rq.generalId = generalId;
		// Setting the state makes OnRpGeneralInfo post GeneralEnhanceUpdated when the reply
		// arrives.
		_requestState = RequestState.EnhanceAndEvolve;
		App.SocketMgr.SendProto (RequestId.H_PUT_ENHANCE_GENERAL, rq.rqData.seqNum, rq);
	}
	
	/// <summary>
	/// 进化武将
	/// </summary>
	/// <param name="generalId">General identifier.</param>
	public void EvolveGeneral(string generalId) {
		var rq = RequestVO.Create<RqGeneral> ();
		rq.generalId = generalId;
		_requestState = RequestState.EnhanceAndEvolve;
		App.SocketMgr.SendProto (RequestId.H_PUT_ENVOLE_GENERAL, rq.rqData.seqNum, rq);
	}

	/// <summary>
	/// 雇佣武将。只有神秘武将免费上阵才会用到。囧
	/// </summary>
	/// <param name="type">Type.</param>
	public void EngageGeneral(string type)
	{
		// The request carries only the current city id.
		var rq = RequestVO.Create<RqCity>();
		rq.cityId = App.ProxyMgr.CityProxy.city.id;
		App.SocketMgr.SendProto (RequestId.H_ENGAGE_GENERAL, rq.rqData.seqNum, rq);
	}
	
	/// <summary>
	/// 升级武将
	/// </summary>
	/// <param name="generalId">General identifier.</param>
	/// <param name="times">Times.</param>
	public void UpgradeGeneralUnit(string generalId, int times) {
		// The state and id are set before sending, so the response handler can compare the
		// general's skills before and after.
		_requestState = RequestState.Upgrading;
		var rq = RequestVO.Create<RqUpgradeGeneral> ();
		rq.generalId = generalId;
		rq.times = times;
		_currentUpgradingGeneralId = generalId;
		App.SocketMgr.SendProto (RequestId.H_UPGRADE_GENERAL, rq.rqData.seqNum, rq);
	}
	
	/// <summary>
	/// 升级武将技能
	/// </summary>
	/// <param name="generalId">General identifier.</param>
	/// <param name="incrSkill">Incr skill.</param>
	public void UpgradeGeneralSkill(string generalId, Dictionary<uint, uint> incrSkill) {
		_requestState = RequestState.SkillUpgrading;
		var rq = RequestVO.Create<RqUpgradeGeneralSkill> ();
		rq.generalId = generalId;

		// Each entry becomes one skill info, with the key as the position and the value as the
		// level.
		foreach (var item in incrSkill) {
			var info = new proto_structs.GeneralSkillInfo ();
			info.pos = item.Key;
			info.level = item.Value;
			rq.incrSkills.Add (info);
		}
		App.SocketMgr.SendProto (RequestId.H_PUT_UPGRADE_GENERAL_SKILL, rq.rqData.seqNum, rq);
	}

	/// <summary>
	/// 取得武将的新技能，取后会删除
	/// </summary>
	public List<uint> GetUnlockedSkillsAndRemove(string generalId) {
		// Returns the positions and removes them, so a second call returns null until another
		// level-up records more.
		if (_newlyUnlockedSkills.ContainsKey(generalId)) {
			List<uint> result = _newlyUnlockedSkills[generalId];
			_newlyUnlockedSkills.Remove(generalId);
			return result;
		}
		return null;
	}

	//来自response处理程序 - 武将列表
	private void OnRpGeneralList(object vo) {
		var r = vo as proto_structs.RpGeneralList;

		// The previous list is kept for the skill comparison. Combo caches are cleared because
		// cached combo info reflects the old ownership, levels and evolve counts.
		var oldGeneralList = _generalList;
		ClearComboCache();

		_generalList = r;
		if (_requestState == RequestState.Upgrading) {
			// A skill counts as unlocked when its position is absent from the old copy or its
			// level has risen. This path requires an earlier list, and the general must be present
			// in both lists.
			var oldGeneral = oldGeneralList.generalList.Find(g => g.id == _currentUpgradingGeneralId);
			var newGeneral = _generalList.generalList.Find(g => g.id == _currentUpgradingGeneralId);
			//detect unlocked skills
			foreach (var newSkillInfo in newGeneral.skillInfos) {
				var oldSkillInfo = oldGeneral.skillInfos.Find( skl => skl.pos == newSkillInfo.pos);
				if (oldSkillInfo == null || oldSkillInfo.level < newSkillInfo.level) {
					//new skill or upgraded skill
					if(!_newlyUnlockedSkills.ContainsKey(oldGeneral.id)) {
						_newlyUnlockedSkills.Add(oldGeneral.id, new List<uint>());
					}
					_newlyUnlockedSkills[oldGeneral.id].Add(newSkillInfo.pos);
				}
			}

			App.EventMgr.Post(EventId.GeneralUpgraded, null);
			App.EventMgr.Post(EventId.QuestsDataUpdated, null);
			_currentUpgradingGeneralId = null;
		} else {
			App.EventMgr.Post(EventId.GeneralsReceived, null);
		}
		_requestState = RequestState.None;
		RefreshGeneralUpgradeFlag();
	}

	//来自response处理程序 - 武将资料
	private void OnRpGeneralInfo(object vo) {
		var r = vo as proto_structs.RpGeneralInfo;

		proto_structs.General oldGeneral = null;
		ClearComboCache();

		if (_generalList != null) {
			// The old copy is captured before the list slot is reassigned. Because the slot is
			// replaced rather than mutated, this reference keeps the pre-update values.
			oldGeneral = _generalList.generalList.Find(g => g.id == _currentUpgradingGeneralId);
			
			for(int i=0;i<_generalList.generalList.Count;i++) {
				if(_generalList.generalList[i].id == r.info.id) {
					_generalList.generalList[i] = r.info;
				}
			}
		}


		// The state chooses the events to post; with no tracked request, none are posted.
		switch (_requestState) {
		case RequestState.SkillUpgrading:
			App.EventMgr.Post(EventId.GeneralSkillUpgraded, null);
			App.EventMgr.Post(EventId.QuestsDataUpdated, null);
			break;

		case RequestState.Upgrading:
			// If either copy is missing, no events are posted, the state still resets below, and
			// _currentUpgradingGeneralId stays set.
			proto_structs.General newGeneral = _generalList.generalList.Find(g => g.id == _currentUpgradingGeneralId);
			//malformed check - in some cases the generalinfo of a general can be received before generalist is reveiced yet
			if (oldGeneral != null && newGeneral != null) {
				//detect unlocked skills
				foreach (var newSkillInfo in newGeneral.skillInfos) {
					var oldSkillInfo = oldGeneral.skillInfos.Find( skl => skl.pos == newSkillInfo.pos);
					if (oldSkillInfo == null || oldSkillInfo.level < newSkillInfo.level) {
						//new skill or upgraded skill
						if(!_newlyUnlockedSkills.ContainsKey(oldGeneral.id)) {
							_newlyUnlockedSkills.Add(oldGeneral.id, new List<uint>());
						}
						_newlyUnlockedSkills[oldGeneral.id].Add(newSkillInfo.pos);
					}
				}
				App.EventMgr.Post(EventId.GeneralUpgraded, null);
				App.EventMgr.Post(EventId.QuestsDataUpdated, null);
				_currentUpgradingGeneralId = null;
				break;
			}
			else
				break;


		case RequestState.EnhanceAndEvolve:
			App.EventMgr.Post(EventId.GeneralEnhanceUpdated, null);
			break;
		}
		_requestState = RequestState.None;
		RefreshGeneralUpgradeFlag();
	}

	public void AddOwnedGenerals(string generalId){
		// Records the id in the per-player store, so IsNew returns false for it from then on.
		if (!DBWrapper.Contains (generalId)) {
			DBWrapper.Add(generalId, generalId);
		}
	}

	/// <summary>
	/// 是否new出来的。
	/// </summary>
	/// <returns><c>true</c>, if new was ised, <c>false</c> otherwise.</returns>
	/// <param name="generalId">General identifier.</param>
	public bool IsNew(string generalId) {
		return !DBWrapper.Contains(generalId);
	}

	/// <summary>
	/// The store is created on first access from "message", the player id and the realm id. This
	/// requires PlayerProxy.player to be set.
	/// </summary>
	private SimpleKeyValueDBWrapper DBWrapper {
		get {
			if (dbWrapper == null) {
				var playerProxy = App.ProxyMgr.PlayerProxy;
				dbWrapper = SimpleKeyValueDBWrapper.CreateSpecific("message", playerProxy.player.id, playerProxy.player.realmId.ToString());
			}

			return dbWrapper;
		}
	}

	#region 工具方法
    //秘密武将和新占领区域献上得武将转化为General也用到，下面2个步骤。
    public static General CreateGeneralByUnitGroupInfo(UnitGroupInfo groupInfo)
    {
        // Copies name, level, counters, server leadership and skills from the group info into a
        // fresh General.
        var g = new General();
        g.name = groupInfo.hero_name;
        g.level = groupInfo.hero_level;
        g.evolveTimes = (int)groupInfo.hero_evolve;
        g.enhanseTimes = (int)groupInfo.hero_enhance;	//clonedgeneral needs this too.
        g.finalLeaderShip = groupInfo.finalLeaderShip;
        g.skillInfos.AddRange(groupInfo.skillInfos);
        return g;
    }

    //发送获取得武将则没有以上信息。
    public static General CreateOriginalGeneral(string generalName)
    {
        // Only level 1 and the name are set; every other field keeps the General defaults.
        return new General()
        {
            level = 1,
            name = generalName,
        };
    }
    #endregion

	#region 武将组合
	/// <summary>
	/// Both caches are cleared on every general response, since a GeneralCombInfo captures
	/// ownership and sums when it is built.
	/// </summary>
	private void ClearComboCache() {
		_combCache.Clear();
		_combCacheInfo.Clear();
	}

	/// <summary>
	/// _combCache maps a general name to the combos containing it. _combCacheInfo maps a combo id
	/// to one shared GeneralCombInfo, so a combo is built once even when reached through several
	/// names.
	/// </summary>
	private Dictionary<string, List<GeneralCombInfo>> _combCache = new Dictionary<string, List<GeneralCombInfo>>();
	private Dictionary<int, GeneralCombInfo> _combCacheInfo = new Dictionary<int, GeneralCombInfo>();

	/// <summary>
	/// The cached list is copied into a fresh list, so callers cannot alter the cache. Infos here
	/// are built with a null squad, which means ownership is checked against the whole owned list.
	/// </summary>
	public List<GeneralCombInfo> GetGeneralComboByName(string generalName) {
		var realComb = new List<GeneralCombInfo>();
		// cache
		if (_combCache.ContainsKey(generalName)) {
			realComb.AddRange(_combCache[generalName]);
			return realComb;
		}
		var comb = general_combo.Find(g => (g.composition_general_condition.Contains(generalName)));
		
		var addedComb = new List<GeneralCombInfo> ();
		for (int i = 0; i < comb.Count; i++) {
			var combinfo = comb[i];
			if(_combCacheInfo.ContainsKey(combinfo.general_combo_id)) {
				realComb.Add(_combCacheInfo[combinfo.general_combo_id]);
				addedComb.Add(_combCacheInfo[combinfo.general_combo_id]);
			} else {
				var gcInfo = new GeneralCombInfo(combinfo, null);
				_combCacheInfo[combinfo.general_combo_id] = gcInfo;
				realComb.Add(gcInfo);
				addedComb.Add(gcInfo);
			}
		}
		_combCache[generalName] = addedComb;

		return realComb;
	}
	
	/// <summary>
	/// 取得当前广场武将的组合信息
	/// </summary>
	/// <returns>The combo info by squard gnerals.</returns>
	/// <param name="generals">Generals.</param>
	public List<GeneralCombInfo> GetComboInfoBySquardGnerals(List<General> generals) {
		if (generals == null)
			return new List<GeneralCombInfo>();
		// Selects combos that include any squad member, builds each against the squad, and keeps
		// only those whose members are all in the squad, deduplicated by combo id. These results
		// are not cached.
		var comb = general_combo.Find(g => {
			for (int i = 0; i < generals.Count; i++) {
				var currentName = generals[i].name;
				if (g.composition_general_condition.Contains(currentName)) {
					return true;
				}
			}
			return false;
		});

		if (comb == null)
			return new List<GeneralCombInfo>();
		
		var realComb = new List<GeneralCombInfo> ();
		var addedComb = new List<int> ();
		for (int i = 0; i < comb.Count; i++) {
			GeneralCombInfo gci = new GeneralCombInfo(comb [i], generals);
			if (gci.IsOK) {
				if(!addedComb.Contains(gci.gds.general_combo_id)){
					realComb.Add(gci);
					addedComb.Add(gci.gds.general_combo_id);
				}
			}
		}
		return realComb;
	}

	
	/// <summary>
	/// General combo info.
	/// </summary>
	public class GeneralCombInfo {
		public general_combo gds;
		/// <summary>
		/// Active effect.
		/// </summary>
		public List<GeneralComboEffect> activeEffect;
		/// <summary>
		/// Inactive effect.
		/// </summary>
		public List<GeneralComboEffect> inactiveEffect;
		
		/// <summary>
		/// Had generals.已经拥有的武将列表
		/// </summary>
		public List<string> had_generals;
		
		/// <summary>
		/// Members are counted as present from the squad when one is given, otherwise from the
		/// owned list. Level and evolve sums are then taken by name from the owned list, skipping
		/// names not owned.
		/// </summary>
		public GeneralCombInfo(general_combo gds, List<General> squardGenerals=null) {
			if (gds != null) {
				this.gds = gds;
				activeEffect = new List<GeneralComboEffect>();
				inactiveEffect = new List<GeneralComboEffect>();
				had_generals = new List<string>();
				// 是否已经拥有
				for (int i = 0; i < this.gds.composition_general_condition.Count; i++) {
					string general_name =  this.gds.composition_general_condition[i];
					if (squardGenerals != null) {
						if (squardGenerals.Exists(g => g.name == general_name)) {
							had_generals.Add(general_name);
						}
					} else {
						if (App.ProxyMgr.GeneralProxy.GeneralList.generalList.Exists(g => g.name == general_name)) {
							had_generals.Add(general_name);
						}
					}
				}
				bool totalOK = had_generals.Count == this.gds.composition_general_condition.Count;
				// Field initializers set both sums to -1 before the constructor body runs, so they
				// are always computed here.
				if (all_general_star < 0 || all_general_level < 0) {
					all_general_star = 0;
					all_general_level = 0;
					for(int i = 0; i < had_generals.Count; i++) {
						var g = App.ProxyMgr.GeneralProxy.GetGeneralByName (had_generals[i]);
						if( g == null)
							continue;
						all_general_level += g.level;
						all_general_star += g.evolveTimes;
					}
				}
				
				// When every member is present, each condition becomes active if the sum for its
				// type meets condition_need. Example: AllLevel with need 100 and levels
				// 40+35+30=105 is active. A condition of any other type goes to neither list. When
				// members are missing, every condition is inactive.
				for (int i = 0; i < this.gds.composition_effect_condition.Length; i++) {
					general_combo.composed_composition_effect_condition cond = this.gds.composition_effect_condition[i];
					
					if (totalOK) {
						if (cond.condition_type == (int)GeneralComboConditionType.AllLevel) {
							if (all_general_level >= cond.condition_need) {
								activeEffect.Add(new GeneralComboEffect(cond));
							} else {
								inactiveEffect.Add(new GeneralComboEffect(cond));
							}
						} else if (cond.condition_type == (int)GeneralComboConditionType.AllStar) {
							if (all_general_star >= cond.condition_need) {
								activeEffect.Add(new GeneralComboEffect(cond));
							} else {
								inactiveEffect.Add(new GeneralComboEffect(cond));
							}
						}
					} else {
						inactiveEffect.Add(new GeneralComboEffect(cond));
					}
				}
			}
		}
		
		/// <summary>
		/// False when the object was built with a null gds, because had_generals is then null.
		/// </summary>
		public bool IsOK {
			get {
				if (had_generals != null && had_generals.Count >= gds.composition_general_condition.Count) {
					return true;
				} else {
					return false;
				}
			}
		}
		public int all_general_level = -1;
		public int all_general_star = -1;
	}
	
	/// <summary>
	/// 武将组合条件类型
	/// </summary>
	public enum GeneralComboConditionType {
		/// <summary>
		/// Matched against condition_type in GeneralCombInfo's constructor; a value of 2 means
		/// AllStar.
		/// </summary>
		AllLevel = 1, // 1	所有武将等级总和
		AllStar, // 2	所有武将星级总和
	}
	
	public class GeneralComboEffect {
		public int cond_type;
		public int need_condition;
		/// <summary>
		/// 武将组合增加的Buff的ID编号
		/// </summary>
		public List<int> buffIds;

		/// <summary>
		/// Splits condition_effect on '#' and converts each piece to an int, so "101#102" gives
		/// [101, 102]. A non-numeric piece makes Convert.ToInt32 throw. buffIds is always null in a
		/// new object, so the list is created here.
		/// </summary>
		public GeneralComboEffect(general_combo.composed_composition_effect_condition condition) {
			if (condition != null) {
				if (buffIds == null) {
					buffIds = new List<int>();
				} else {
					buffIds.Clear();
				}
				cond_type = condition.condition_type;
				need_condition = condition.condition_need;
				var splits = condition.condition_effect.Split(new char[]{'#'});
				for (int i = 0; i < splits.Length; i++) {
					buffIds.Add(Convert.ToInt32(splits[i]));
				}
			}
		}
	}

	#endregion
}
