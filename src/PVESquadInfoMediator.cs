using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVESquadInfoMediator : Mediator<PVESquadInfoDialog> {

	private proto_structs.MarchTeam mPlayerTeam;
	private MarchTeamVO cacheTeamVo;
	private proto_structs.MarchTeam mPvePointTeam;
	private Coord co;
	private int mDistant;
	private SquadInfoType battleType;
	private int pveLevel ;
	private int bossPveId;
	private bool isNPCTeam;

	private Dictionary<string,int> cacheGeneralPos = new Dictionary<string, int> ();
	private bool mEditEnabled = true;
	private bool tweening;
	private AbstractGoTween goTween;

	private enum ReqBattleType{
		Normal,
		CityWar_Buff
	}

	public override void OnRegister ()
	{
		base.OnRegister ();

		App.GUIMgr.AddDropListener (DragDropController.DragType.Generals, new DragDropController.NotifyDroppedHandler (ChangeGeneral));
		App.GUIMgr.AddDragListener (DragDropController.DragType.Generals, new DragDropController.NotifyDraggedHandler (OnDragGeneral));
		App.GUIMgr.AddLockListener (DragDropController.DragType.Generals, new DragDropController.NotifyLockHandler (ShowEditDisabledTips));
		AddListener (EventId.MarchTeamsReceived, OnMarchTeamReceived);
		AddListener (EventId.FTEPveSquadHighLightSquadList, OnFTESquadHightLightSquadList);
		AddListener (EventId.RaidRecordUpdated, OnRaidRecordUpdated);
		AddListener (EventId.PlayerItemsUpdated, OnPlayerItemUpdated);
		AddListener (EventId.PlayerUpdate, OnPlayerUpdated);
		AddListener (EventId.PveSweepReceived, OnSweepResultReceived);
		AddListener (EventId.FTEPveExchangeGeneralEnd, OnFteExchangeGeneral);
		AddListener(EventId.MarchTeamSelected, OnMarchTeamSelected);
		AddListener(EventId.SuperPveLeftAttackTImesUpdated, OnSuperPveLeftAttackTImesUpdated);

		View.hdlBtnAttackClicked = OnBtnAttackClicked;
		View.hdlBtnSweepClicked = OnBtnSweepClicked;
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		App.GUIMgr.RmvDropListener (DragDropController.DragType.Generals,ChangeGeneral);
		App.GUIMgr.RmvDragListener (DragDropController.DragType.Generals,OnDragGeneral);	
		App.GUIMgr.RmvLockListener (DragDropController.DragType.Generals,ShowEditDisabledTips);
		App.GUIMgr.ClearDragController (DragDropController.DragType.Generals);
		// Tweens still running on the hint are killed so they do not touch the view after removal.
		Go.killAllTweensWithTarget (View.marchingHint);
		// This undoes the ConsoleTeamSelectable false posted in OnOpen for NPC teams.
		App.EventMgr.Post(EventId.ConsoleTeamSelectable, true);
	}
	
	public override void OnOpen (object param)			
	{	
		// The layout of ps depends on battleType. ps[0] is always the type and ps[1] the player's
		// team. The enemy team, tile or coord, level and extra flags follow at type-specific
		// indices.
		object[] ps = param as object[];

		proto_structs.MarchTeam mt1 = null;
		battleType = (SquadInfoType)ps[0];
		switch (battleType) {
			case SquadInfoType.Pve:
			case SquadInfoType.SuperPve:
				mt1 = ps[1] as proto_structs.MarchTeam;
			var co_pt = (ps[2] as MapTileVO);
				pveLevel = co_pt.pveLevel;
				co = co_pt.coord;
				break;
			case SquadInfoType.GameLevel:
				mt1 = ps[1] as proto_structs.MarchTeam;
				pveLevel = (int)ps[2];
			isNPCTeam = (bool)ps[3];
			// An NPC team cannot be swapped for another team. Click-to-close is disabled for
			// GameLevel. OnRemove and OnBeforeRemove post the reverse events.
			App.EventMgr.Post(EventId.ConsoleTeamSelectable, !isNPCTeam);
			App.EventMgr.Post(EventId.EnableClickCloseAction, false);
				break;
			case SquadInfoType.BossPve:
				mt1 = ps[1] as proto_structs.MarchTeam;
				co = (Coord)ps[2];
			bossPveId = (int)ps[3];
				mPvePointTeam = ps[4] as proto_structs.MarchTeam;
				break;
			case SquadInfoType.AllianceBoss:
			case SquadInfoType.CityWarBuffPoint:
			case SquadInfoType.CityWarSpot:
				mt1 = ps[1] as proto_structs.MarchTeam;
				mPvePointTeam = ps[2] as proto_structs.MarchTeam;
				var co_ac = (ps[3] as MapTileVO);
				pveLevel = co_ac.pveLevel;
				co = co_ac.coord;
				break;
			default:
				break;
		}

		bool isAllianceBoss = battleType == SquadInfoType.AllianceBoss;

		View.Init (battleType, pveLevel);

		// pve marchTeam
		if (mPvePointTeam != null) {
			View.SetTeam(mPvePointTeam, false);
		}
		else if (battleType == SquadInfoType.Pve || battleType == SquadInfoType.SuperPve || battleType == SquadInfoType.GameLevel) {
			SetPveMarchTeam();
		}
		
		// player march team
		SetMyTeam (mt1);
		OpenSquadMenu();

		// GameLevel has no map target, so no path is calculated and mDistant stays 0, which hides
		// the march time.
		if (battleType != SquadInfoType.GameLevel) {
			// The march starts from the city unless the team is stationed at an alliance
			// stronghold, in which case it starts from its current march destination.
			Coord src = App.ProxyMgr.CityProxy.city.Coord();
			
			if (mPlayerTeam != null && mPlayerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE) {
				var isStrongHoldStation = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(mPlayerTeam);
				if(isStrongHoldStation){
					var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (mPlayerTeam.marchTeamId);
					if(march!=null) {
						src = march.dst;
					}
				}
			}
			
			// The path is calculated asynchronously. The callback may arrive after the dialog has
			// closed, hence the View check there.
			App.ProxyMgr.MapProxy.StartCalcNewPath(src,co,CalcPathDone);
		}
		
		SetCanAttack ();
		if(isAllianceBoss) {
			View.SetAllianceBossPowerPrefix();
		}

		UpdateSweepInfo ();
		View.UpdateGameLevelInfo ();
		View.UpdateWall();
	}
	
	public override void OnBeforeRemove ()
	{
		base.OnBeforeRemove ();

		View.DisPose();
		Utils.SetActive(View.leftSquadUnits.gameObject, false);
		Utils.SetActive(View.rightSquadUnits.gameObject, false);

		// This lowers the team menu raised by OpenSquadMenu.
		App.EventMgr.Post(EventId.LowerMarchTeamNavMenu, null);
		App.EventMgr.Post(EventId.EnableClickCloseAction, true);
	}

	private bool CanAttack(){
		if (battleType == SquadInfoType.Pve)
		{
			// Attack is allowed up to one level past recorded progress. Example: progress 4 allows
			// levels 1 to 5. Types not listed, such as the city-war types, return false.
			return App.ProxyMgr.RaidRecordProxy.PveRaidProcess + 1 >= pveLevel ;
		}
		else if(battleType == SquadInfoType.SuperPve)
		{
			return App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess + 1 >= pveLevel;
		}
		else if(battleType == SquadInfoType.AllianceBoss)
		{
			return true;
		}
		else if(battleType == SquadInfoType.BossPve)
		{
			return true;
		}
		else if(battleType == SquadInfoType.GameLevel)
		{
			return App.ProxyMgr.PlayerProxy.player.level >= GDSKit.game_level.GetInstance(App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel()).need_play_level;
		}
		
		return false;
	}

	private bool CanSweep(){
		if (battleType == SquadInfoType.Pve)
		{
			// Sweep needs the level already cleared. Example: progress 4 allows sweeping levels 1
			// to 4. Every type except Pve reads SuperPve progress, so this should only be called
			// after HasSweepFunc.
			return App.ProxyMgr.RaidRecordProxy.PveRaidProcess >= pveLevel;
		}		
		else
		{
			return App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess >= pveLevel;
		}
	}

	private bool HasSweepFunc(){
		if (battleType == SquadInfoType.Pve || battleType == SquadInfoType.SuperPve) {
			return true;		
		}
		else
		return false;
	}
	
	private void CalcPathDone(List<Coord> coords,string key){
		mDistant = coords.Count;

		if (View == null) {
			return;
		}

		SetMarchTime ();
	}

	private void SetMarchTime() {
		if (mPlayerTeam == null)
			return;
		// Zero means the path result has not arrived yet.
		if (mDistant == 0)
			return;

		if (CanAttack ()) {
			proto_structs.MarchType marchType = proto_structs.MarchType.ATTACK_MARCH;
			// Alliance boss marches are timed as BOSS_SUMMON_MARCH; everything else as
			// ATTACK_MARCH.
			if(battleType == SquadInfoType.AllianceBoss) marchType = proto_structs.MarchType.BOSS_SUMMON_MARCH;
			View.SetMarchTime (App.ProxyMgr.MarchTeamProxy.GetMarchTime (mDistant, mPlayerTeam,marchType,proto_structs.MarchSubType.PVE_MARCH,Utils.IsMyCamp(co)));
		} else {
			View.SetMarchTime(string.Empty);
		}
	}

	/// <summary>
	/// Types outside these three keep the current enemy team, but it is re-applied and buffs are
	/// reset.
	/// </summary>
	private void SetPveMarchTeam(){
		string pveTileType = string.Empty;
		if (battleType == SquadInfoType.Pve)
		{
			// The tile key is the prefix plus the level, e.g. level 3 gives "pvetile3".
			pveTileType = "pvetile"+ pveLevel;
			mPvePointTeam = App.ProxyMgr.MarchTeamProxy.GetPVEEnemyTeam(MapTileType.PVE, pveTileType, co.x, co.y,pveLevel);
		}
		else if(battleType == SquadInfoType.SuperPve)
		{
			pveTileType = "super_pvetile" + pveLevel;
			mPvePointTeam = App.ProxyMgr.MarchTeamProxy.GetPVEEnemyTeam(MapTileType.SuperPVE, pveTileType, co.x, co.y,pveLevel);
		}
		else if(battleType == SquadInfoType.GameLevel)
		{			
			mPvePointTeam = App.ProxyMgr.MarchTeamProxy.GetGameLevelEnemyTeam(pveLevel);
		}

		View.SetTeam(mPvePointTeam, false);
		
		View.ResetBuffs ();
	}

	private void SetCanAttack() {
		bool isAttackOK = CanAttack ();
		string tips = string.Empty;
		if (!isAttackOK) {
			Dictionary<string, object> keys = new Dictionary<string, object>();
			if(battleType == SquadInfoType.Pve){
				keys.Add("pve_former_level", (App.ProxyMgr.RaidRecordProxy.PveRaidProcess+1).ToString());
				tips = DI18n.T("popup.pve_level_limit", keys);
			}else if(battleType == SquadInfoType.SuperPve){
				keys.Add("level", (App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess+1 ).ToString());
				tips = DI18n.T("popup.super_pve_level_limit", keys);
			}
		}
		View.SetCanAttack (battleType,isAttackOK,tips,pveLevel);
		SetMarchTime ();
	}

	private void SetMyTeam(proto_structs.MarchTeam team) {
		mPlayerTeam = team;
		View.ClearTeams(true);

		bool requiredResetBuff = false;
		
		if (team != null) {
			for(int i = 0 ;i < mPlayerTeam.generalList.Count;i++) {
				
				proto_structs.General gString = mPlayerTeam.generalList[i];
				
				// The cached positions are kept while every general in the new team is in the
				// cache at the same slot. Local arrangement survives a refresh only then; any
				// mismatch rebuilds the cache from the team and resets buffs. A null team leaves
				// the cache untouched.
				if (cacheGeneralPos.ContainsKey(gString.id) && cacheGeneralPos[gString.id] == gString.teamPosition) {
					continue;
				}
				requiredResetBuff = true;
				break;
			}
			
			if (requiredResetBuff) {
				cacheGeneralPos.Clear();
				for(int i = 0 ;i < mPlayerTeam.generalList.Count;i++) {
					cacheGeneralPos.Add(mPlayerTeam.generalList[i].id,mPlayerTeam.generalList[i].teamPosition);
				}
			}
		}

		View.SetTeam (mPlayerTeam, true, cacheGeneralPos);
		
		SetMarchTime ();

		if (requiredResetBuff) {
			View.ResetBuffs ();
		}

		SetEditEnabled ();
	}
	
	/// <summary>
	/// Null or -1 means that general is not moved, as when dropping onto an empty slot.
	/// </summary>
	private void ChangeGeneralPosition(string id_1 = null,int pos_1 = -1,string id_2 = null,int pos_2 = -1) {

		if(id_1 != null && pos_1 != -1)
			cacheGeneralPos[id_1] = pos_1;
		if (id_2 != null && pos_2 != -1)
			cacheGeneralPos[id_2] = pos_2;

		View.ResetBuffs ();

		View.ClearTeams(true);
		View.SetTeam (mPlayerTeam,true,cacheGeneralPos);
		
		SetMarchTime ();

		SetEditEnabled();
	}

	void OpenSquadMenu() {
		var request = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();

		if (battleType == SquadInfoType.GameLevel) {
			request.needShowTween = true;
			// A default position is given only for a player's own team in GameLevel; -1 means
			// none.
			request.getDefaultPositionHandler = () => {
				if(mPlayerTeam != null && !isNPCTeam) {
					return (int)mPlayerTeam.position;
				}
				return -1;
			};
		}

		App.EventMgr.Post (EventId.RaiseMarchTeamNavMenu, request);
	}


	private void OnMarchTeamSelected(object param) {
		Tupple<uint,bool> tupple = param as Tupple<uint,bool>;
		uint chooseMarchTeamIdx = tupple.Item1;
		bool haveData = tupple.Item2;
		// When the slot has no data the team becomes null. Clearing the pending list discards
		// edits made to the previous team.
		proto_structs.MarchTeam tempTeam = haveData ? App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(chooseMarchTeamIdx) : null;
		SetMyTeam(tempTeam);
		ClearCacheTeamVo ();
	}

	private void OnSuperPveLeftAttackTImesUpdated(object param) {
		SetCanAttack();
	}


	/*
	 * troop relation effect 
	 */

	private void ShowTroopRelation(){
		if(mPlayerTeam == null || mPlayerTeam.generalList == null) 
			return;
		foreach(proto_structs.General g in mPvePointTeam.generalList) {
			int pos = g.teamPosition;
			// The enemy general is the first argument, so 1 means the enemy holds the advantage at
			// this slot.
			int result = GetTroopBuff(g,GetGeneralAtPos(mPlayerTeam,pos));
			if(result == 1){
				View.eBuffs[pos].Show(true);
				View.mBuffs[pos].Show(false);
			}else if(result == -1){
				View.eBuffs[pos].Show(false);
				View.mBuffs[pos].Show(true);
			}
		}
	}
	
	private void ShowTroopRelationEffect(uint fromPos,uint toPos) {
		if(mPlayerTeam == null || mPlayerTeam.generalList == null) 
			return;
		foreach(proto_structs.General g in mPvePointTeam.generalList) {
			int pos = g.teamPosition;
			
			// Only the two slots involved in the swap get a new effect; others have theirs
			// removed.
			if (pos != fromPos && pos != toPos) {
				View.RemoveBuffEffect(pos);
				continue;
			}

			// 1 means the enemy counters the player's general at this slot, so the "down" effect
			// is shown.
			int result = GetTroopBuff(g,GetGeneralAtPos(mPlayerTeam,pos));
			GameObject collObject = null;
			if(result == 1){
				//effect to down
				collObject = Object.Instantiate<GameObject>(View.reduceBuffEffectPrefab);
				App.SoundMgr.Play("se_squad_buff_down");
			}else if(result == -1){
				//effect to up
				collObject = Object.Instantiate<GameObject>(View.upgradBuffEffectPrefab);
				App.SoundMgr.Play("se_squad_buff_up");
			}
			if(collObject != null)
				View.SetBuffEffect (pos,collObject);
		}
	}
	
	private proto_structs.General GetGeneralAtPos(proto_structs.MarchTeam mt,int pos){
		string id = null;
		// Slots are resolved through the local cache, not the general's teamPosition, so unsaved
		// drags are reflected. Returns null for an empty slot or a null id.
		foreach (KeyValuePair<string,int> pair in cacheGeneralPos) {
			if(pair.Value == pos){
				id = pair.Key;
				break;
			}
		}
		
		foreach(proto_structs.General g in mt.generalList){
			if(g.id == id)
				return g;
		}
		return null;
	}
	
	/// <summary>
	/// Returns 1 when the first general's troop counters the second's, -1 for the reverse, and 0
	/// otherwise or when either is null. Cavalry beats Infantry, Infantry beats PikeMan, and
	/// PikeMan beats Cavalry. Archer is neutral both ways. Parsing ignores case but throws if
	/// unitType names no TroopType.
	/// </summary>
	private int GetTroopBuff(proto_structs.General my,proto_structs.General enemy){
		if (my == null || enemy == null) {
			return 0;	
		}
		
		TroopProxy.TroopType my_t = (TroopProxy.TroopType)System.Enum.Parse(typeof(TroopProxy.TroopType),my.unitType,true);
		TroopProxy.TroopType enemy_t = (TroopProxy.TroopType)System.Enum.Parse(typeof(TroopProxy.TroopType),enemy.unitType,true);
		
		int result = 0;
		switch(my_t) {
		case TroopProxy.TroopType.Archer:
			break;
		case TroopProxy.TroopType.Cavalry:
			if(enemy_t == TroopProxy.TroopType.Infantry)
				result = 1;
			else if(enemy_t == TroopProxy.TroopType.PikeMan)
				result = -1;
			break;
		case TroopProxy.TroopType.Infantry:
			if(enemy_t == TroopProxy.TroopType.PikeMan)
				result = 1;
			else if(enemy_t == TroopProxy.TroopType.Cavalry)
				result = -1;
			break;
		case TroopProxy.TroopType.PikeMan:
			if(enemy_t == TroopProxy.TroopType.Cavalry)
				result = 1;
			else if(enemy_t == TroopProxy.TroopType.Infantry)
				result = -1;
			break;
		}
		return result;
	}

	private void SetEditEnabled() {
		// Editing is possible with no team or an idle team, and never for an NPC team. The early
		// return avoids repeated lock and unlock calls.
		bool newState = (mPlayerTeam == null || MarchTeamProxy.IsTeamInIdle(mPlayerTeam.status)) && !isNPCTeam;
		if (mEditEnabled == newState) return;
		
		mEditEnabled = newState;
		
		if (mEditEnabled) {
			App.GUIMgr.UnlockDragController(DragDropController.DragType.Generals);
		}
		else {
			App.GUIMgr.LockDragController(DragDropController.DragType.Generals);
		}
	}
	
	private void ShowEditDisabledTips() {
		View.ShowAllGeneralSquadHead();

		// This prevents overlapping hint tweens while one is running.
		if (tweening) {
			return;
		}

		tweening = true;
		View.lblMarchingHint.text = isNPCTeam ? DI18n.T("errors.NPC_marchteam_can_not_be_edited") : DI18n.T("errors.marchteam_can_not_be_edited");
		View.marchingHint.alpha = 0f;

		var tweenConfig = new GoTweenConfig()
			.floatProp("alpha", 1f, false)
			.onIterationEnd(g => {
				// The ping-pong runs two legs. After the fade-in leg the tween pauses and resumes
				// after the delay task. The end of the fade-out leg clears the flag.
				if (!g.isLoopingBackOnPingPong) {
					g.pause();
					goTween = g;
					App.TaskMgr.Exec(new DelayTask(RestartTween(), 2));
				} else {
					goTween = null;
					tweening = false;
				}
			});
		tweenConfig.loopType = GoLoopType.PingPong;
		tweenConfig.iterations = 2;
		Go.to(View.marchingHint, 0.2f, tweenConfig);
	}

	private IEnumerator RestartTween() {
		goTween.play();
		yield break;
	}

	private void UpdateSweepInfo(){
		if (!HasSweepFunc()) {
			View.SetSweepHide(false);
			return;
		}

		if (!CanSweep ()) {
			View.SetSweepHide (true);
		} else {
			if (App.ProxyMgr.VIPProxy.VIPLevel() < App.ProxyMgr.VIPProxy.SweepVIPLevel) {
				View.SetSweepLimited (App.ProxyMgr.VIPProxy.SweepVIPLevel);
			} else {
				View.SetSweepInfo(App.ProxyMgr.PlayerItemProxy.GetItemCount("sweep_ticket"));
			}
		}
	}
	
	private MarchTeamVO GetCacheMarchTeamVO(){
		// Created lazily. It holds pending slot changes only for generals whose position differs
		// from the server's.
		if (cacheTeamVo == null) {
			cacheTeamVo = new MarchTeamVO ();
			cacheTeamVo.teamConfiguration = new List<MarchTeamVO.TeamConfiguration> (1);
		}
		return cacheTeamVo;
	}
	
	private void ClearCacheTeamVo(){
		if (cacheTeamVo != null) {
			cacheTeamVo.teamConfiguration.Clear ();
		}
	}
	
	private void UpdateMarchTeam(SocketMgr.SuccessCallback sc) {
		// nothing changed, go on directly
		if (cacheTeamVo == null) {
			sc ();
			return;
		}
		if(cacheTeamVo.teamConfiguration.Count == 0) {
			sc();
			return;
		}
		
		cacheTeamVo.cityId = App.ProxyMgr.CityProxy.city.id;
		cacheTeamVo.position = mPlayerTeam.position;
		cacheTeamVo.marchTeamId = mPlayerTeam.marchTeamId;
		App.ProxyMgr.MarchTeamProxy.UpdateMarchTeam (cacheTeamVo, sc);
		// The pending list is cleared as soon as the update is issued, not when the callback runs.
		ClearCacheTeamVo ();
	}

	/*
	 * event handler
	 */
	
	void OnMarchTeamReceived(object param) {
		if (mPlayerTeam == null)
			return;
		// The team is looked up again by id and may come back null, which SetMyTeam accepts.
		proto_structs.MarchTeam newMt = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById (mPlayerTeam.marchTeamId);
		SetMyTeam (newMt);
	}
	
	void OnPlayerItemUpdated(object param) {
		UpdateSweepInfo ();
	}
	
	void OnPlayerUpdated(object param) {
		UpdateSweepInfo ();
	}
	void OnSweepResultReceived(object param) {

		proto_structs.Battle battleReport = param as proto_structs.Battle;
		// Faction id 0 is taken as the player's win.
		bool isWin = battleReport.result.winner_faction_id == 0;
		
		App.SoundMgr.Play(isWin ? "se_battle_win" : "se_battle_lose");
		
		App.GUIMgr.OpenDialog(
			GUIDialogId.BattleResult, 
			new Tupple<proto_structs.Battle,bool>(battleReport,isWin));
	}
	
	void OnRaidRecordUpdated(object param){
		SetPveMarchTeam ();
		SetCanAttack ();
		UpdateSweepInfo ();
	}
	
	void OnFTESquadHightLightSquadList(object param) {
		Tupple<int,int> t = param as Tupple<int,int>;
		// The highlightable set is replaced with exactly these two indices.
		View.hightLightableSquadAreaIndices.Clear ();
		View.hightLightableSquadAreaIndices.Add (t.Item1);
		View.hightLightableSquadAreaIndices.Add (t.Item2);
	}
	
	/*
	 * UI event handler
	 */
	void OnBtnAttackClicked() {
		
		var ty = proto_structs.MarchStartPositionType.POSITION_CITY;

		Coord src = co;
		
		if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
			return;
		

		// An idle team marches from the city. A busy team starts from the destination of its
		// current march, or from the city if no march is found.
		if (mPlayerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE) {
			ty = proto_structs.MarchStartPositionType.POSITION_CITY;
			src = new Coord ((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
		} else {
			ty = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;			
			var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (mPlayerTeam.marchTeamId);
			if (march == null) {
				src = new Coord ((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
			}else{
				src = march.dst;
			}
		}
				
		if (battleType == SquadInfoType.SuperPve) {
			bool hasRealAttackTimes = App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft > 0;
			bool hasAttackTimes = App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(pveLevel) > 0;

			if (hasAttackTimes && hasRealAttackTimes) {
				// There are two separate limits: the daily count (dayLeft) and the per-level
				// count. Both must be above zero to attack. Only per-level left opens the VIP
				// prompt; only daily left opens the purchase dialog. With neither left, the VIP
				// prompt opens unless the player is at MaxVIPLevel, which opens the purchase
				// dialog instead.
				SocketMgr.SuccessCallback sc = () => {
					// The check is repeated inside the callback because it runs only after the
					// team update has been sent.
					if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
						return;
					App.GUIMgr.MainChrome.CloseCityInfoView();
					App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
					App.ProxyMgr.MarchProxy.RequestAttackPVEMarch (src, co, mPlayerTeam.marchTeamId, ty);
				};
				UpdateMarchTeam(sc);
			}else if(hasAttackTimes && !hasRealAttackTimes){
				App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);  
			}else if(!hasAttackTimes && hasRealAttackTimes){
				App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy,pveLevel);  
			}			
			else{
				GDSKit.vip gdsVip = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
				bool isVip12 = gdsVip.vip_level >= App.ProxyMgr.VIPProxy.MaxVIPLevel;
				if (!isVip12) {
					App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);                   
				} else{
					App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy,pveLevel);                   
				}
			}

		}else if (battleType == SquadInfoType.Pve && App.ProxyMgr.PlayerProxy.GetCurrentEnergy() < PveProxy.GetEnergyCostPVE(MapTileType.PVE,pveLevel)) {
			
			App.GUIMgr.OpenDialog(GUIDialogId.EnergyBuy);  

		} else if (battleType == SquadInfoType.AllianceBoss) {

			SocketMgr.SuccessCallback sc = () => {
				if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
					return;
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
				App.ProxyMgr.MarchProxy.ReqAllianceBossAttackMarch(src,co, 
				       mPlayerTeam.marchTeamId,ty);
			};
			UpdateMarchTeam(sc);
		} else if (battleType == SquadInfoType.CityWarBuffPoint) {

			// This callback checks only for a null team and skips CanMarchWithConfirmation.
			SocketMgr.SuccessCallback sc = () => {
				if (mPlayerTeam != null)
				{
					App.GUIMgr.MainChrome.CloseCityInfoView();
					App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
					App.ProxyMgr.CityWarProxy.RequestBuffMapMarch((uint)co.x, (uint)co.y,mPlayerTeam.marchTeamId,null);
				}
			};
			UpdateMarchTeam(sc);

		}else if(battleType == SquadInfoType.CityWarSpot) {
			SocketMgr.SuccessCallback sc = () => {
				if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
					return;
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);

				App.ProxyMgr.CityWarProxy.RequestMarch((uint)co.x, (uint)co.y,
				     mPlayerTeam.marchTeamId,null);
			};
			UpdateMarchTeam(sc);
			
		}else if(battleType == SquadInfoType.BossPve) {

			SocketMgr.SuccessCallback sc = () => {
				if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
					return;
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
				App.ProxyMgr.MarchProxy.RequestAttackBossPveMarch (src, co, mPlayerTeam.marchTeamId, ty);
			};
			UpdateMarchTeam(sc);
			
		} else if (battleType == SquadInfoType.GameLevel) {
			SocketMgr.SuccessCallback sc = () => {
				if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
					return;
				// Sent before the close, whose lowered team menu clears the chosen team.
				App.ProxyMgr.GameLevelProxy.RequestChallengeMission (mPlayerTeam.marchTeamId);
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
			};
			UpdateMarchTeam(sc);

		}

		else {
			// Types not handled above land here, including Pve with enough energy. Progress is
			// checked again before marching.
			if (App.ProxyMgr.RaidRecordProxy.PveRaidProcess + 1 < pveLevel) {
				Dictionary<string,object> keys = new Dictionary<string, object> ();
				keys.Add ("pve_former_level",(App.ProxyMgr.RaidRecordProxy.PveRaidProcess + 1).ToString());  
				App.GUIMgr.OpenConfirmation (
					DI18n.T("popup.pve_level_limit",keys));
				return;
			}
			
			SocketMgr.SuccessCallback sc = () => {
				if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
					return;
				App.ProxyMgr.MarchProxy.RequestAttackPVEMarch (src, co, mPlayerTeam.marchTeamId, ty);
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
			};
			UpdateMarchTeam(sc);
		}
	}
	
	void OnBtnSweepClicked() {
		
		Coord src = App.ProxyMgr.CityProxy.city.Coord();
		
		if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
			return;
		
		if (mPlayerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE) {
			var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (mPlayerTeam.marchTeamId);
			if (march != null) {
				src = march.dst;
			}
			
		}

		
		if (battleType == SquadInfoType.SuperPve) {
			// check sweep ticket
			if(App.ProxyMgr.PlayerItemProxy.GetItemCount("sweep_ticket") < 1){                
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, null, false });
				return;
			} 
				
			bool hasRealAttackTimes = App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft > 0;
			bool hasAttackTimes = App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(pveLevel) > 0;
			
			if (hasAttackTimes && hasRealAttackTimes) {
				SocketMgr.SuccessCallback sc = () => {
					if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
						return;
					// The dialog stays open; the result comes back through PveSweepReceived.
					App.ProxyMgr.MarchProxy.RequestSweep(co,src,string.Empty,false);
				};
				UpdateMarchTeam(sc);
			}else if(hasAttackTimes && !hasRealAttackTimes){
				App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);  
			}else if(!hasAttackTimes && hasRealAttackTimes){
				App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy,pveLevel);  
			}			
			else{
				GDSKit.vip gdsVip = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);

				bool isVip12 = gdsVip.vip_level >= App.ProxyMgr.VIPProxy.MaxVIPLevel;
				if (!isVip12) {
					App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);                   
				} else{
					App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy,pveLevel);                   
				} 
			}
			
		}		
		else if(battleType == SquadInfoType.Pve){
			
			// For Pve, energy is checked before tickets.
			if(App.ProxyMgr.PlayerProxy.GetCurrentEnergy() < PveProxy.GetEnergyCostPVE(MapTileType.PVE,pveLevel)){
				App.GUIMgr.OpenDialog(GUIDialogId.EnergyBuy);  
			}else if(App.ProxyMgr.PlayerItemProxy.GetItemCount("sweep_ticket") < 1){
				App.GUIMgr.MainChrome.CloseCityInfoView();
				App.GUIMgr.CloseDialog(GUIDialogId.PVESquadInfo);
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, null, false });
            }else{
				SocketMgr.SuccessCallback sc = () => {
					if (!App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (mPlayerTeam))
						return;
					App.ProxyMgr.MarchProxy.RequestSweep(co,src,string.Empty,false);
				};
				UpdateMarchTeam(sc);
			}
			
		}
		
	}
	
	// drag & drop general
	void OnDragGeneral(IDraggable sender, Vector2 delta, object param) {
		View.HighlightSquadArea();
		View.HideAllGeneraSquadHead (sender);
	}
	
	void ChangeGeneral (IDraggable sender, IDroppable receiver, object param)			
	{	
		// Heads hidden during the drag are restored before any early return.
		View.ShowAllGeneralSquadHead();

		if (mPlayerTeam == null)
			return;
		
		View.CancelHighlightSquadArea ();
		
		if (receiver == null)
			return;

		SquadUnit squad = (receiver as Draggable).GetComponent<SquadUnit> ();
		SquadUnit myPos = (sender as Draggable).GetComponentInParent<SquadUnit> ();

		if (myPos == null || squad == null)
			return;
		// dropped on its own position
		if (myPos.position == squad.position)
			return;
		
		proto_structs.General generalMy = GetGeneralAtPos (mPlayerTeam, (int)myPos.position);
		proto_structs.General generalOther = GetGeneralAtPos (mPlayerTeam, (int)squad.position);
		if (generalMy == null)
			return;
		
		// Drops onto a locked slot are refused with a toast and leave the pending list unchanged.
		if (squad.isLock) {
			App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.deploy.hint2"));
			return;
		}
        MarchTeamVO marchTeamVO = GetCacheMarchTeamVO();
		
		// move me to squad positon
		bool find = false;
		for (int i = 0; i < marchTeamVO.teamConfiguration.Count; i++) {
			if (marchTeamVO.teamConfiguration [i].generalId == generalMy.id) {
				// A general already in the pending list only gets its new slot. If that slot
				// equals its server-side teamPosition, the entry is dropped, because moving it
				// back is no change. Example: A starts in slot 1 and B in slot 2. Dragging A to 2
				// records A→2 and B→1. Dragging A back to 1 then removes both entries.
				marchTeamVO.teamConfiguration [i].teamPosition = squad.position;
				find = true;
                if (generalMy.teamPosition == squad.position)
                {
                    marchTeamVO.teamConfiguration.RemoveAt(i);
                }
				break;
			}
		}
		if (!find) {
			MarchTeamVO.TeamConfiguration tc = new MarchTeamVO.TeamConfiguration ();
			tc.generalId = generalMy.id;
			tc.unitType = generalMy.unitType;
			tc.unitLevel = generalMy.unitLevel;
			tc.unitQty = generalMy.unitQty;
			tc.teamPosition = squad.position;				
			marchTeamVO.teamConfiguration.Add (tc);
			
		}
		
		if (generalOther != null) {
			bool find1 = false;
			for (int i = 0; i < marchTeamVO.teamConfiguration.Count; i++) {
				if (marchTeamVO.teamConfiguration [i].generalId == generalOther.id) {
					// The swapped general takes the dragged general's former slot, with the same
					// drop-when-back-home rule as above.
					marchTeamVO.teamConfiguration [i].teamPosition = myPos.position;
					find1 = true;
                    if (generalOther.teamPosition == myPos.position)
                    {
                        marchTeamVO.teamConfiguration.RemoveAt(i);
                    }
					break;
				}
			}
			if (!find1) {
				MarchTeamVO.TeamConfiguration tc1 = new MarchTeamVO.TeamConfiguration ();
				tc1.generalId = generalOther.id;
				tc1.unitType = generalOther.unitType;
				tc1.unitLevel = generalOther.unitLevel;
				tc1.unitQty = generalOther.unitQty;
				tc1.teamPosition = myPos.position;				
				marchTeamVO.teamConfiguration.Add (tc1);
			}
		} 
		
		if(generalOther != null)
			ChangeGeneralPosition (generalMy.id, (int)squad.position, generalOther.id, (int)myPos.position);
		else
			ChangeGeneralPosition (generalMy.id, (int)squad.position);
	}

	private void OnFteExchangeGeneral(object param) {
		var tp = param as Tupple<GameObject, GameObject>;
		if (tp == null) {
			return;
		}

		var itSq = tp.Item1.GetComponent<SquadUnit>();
		var dropSq = tp.Item2.GetComponent<SquadUnit>();
		ChangeGeneral(itSq, dropSq, null);
	}
}
