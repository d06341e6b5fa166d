/*
 * Drives the popup for an alliance territory tile on the map. OnOpen resolves the territory
 * record, fills the view, builds the action menu and raises the march-team selector. The menu
 * depends on who owns the territory: the player's own alliance gets info, station or recall,
 * spectate and stronghold actions, while any other owner gets spy, attack and spectate. Picking a
 * team starts a path calculation once; its step count is cached in disCount and reused to write
 * march times into the menu items. Map, territory-list and spy-cost events refresh or close the
 * view while it is open.
 */
using System.Collections;
using System.Collections.Generic;

public class MapTerritoryMediator : Mediator<MapTerritoryView> {
	/// <summary>
	/// Target tile coordinate, set in OnOpen from param[1]. It is the march destination, the path
	/// end, the spy and spectate target and the source of the share id.
	/// </summary>
	private Coord c;
	/// <summary>
	/// March team currently chosen for this tile, or null when none is selected. It is cleared
	/// after a march is sent, so the next action needs a fresh selection.
	/// </summary>
	private proto_structs.MarchTeam _playerTeam;
	/// <summary>
	/// Territory status shown in the view. For the player's own alliance it is replaced by the
	/// alliance proxy's copy when one exists. On map updates it is reloaded from the tile.
	/// </summary>
	private proto_structs.AllianceTerritory territoryData;
	/// <summary>
	/// Raw map record passed to OnOpen. Its allianceTag is reused on every SetData call, even after
	/// territoryData has been replaced.
	/// </summary>
	private proto_structs.MapAllianceTerritory mapTerritoryData;
	/// <summary>
	/// Number of path coordinates from the last path calculation; -1 means not yet computed.
	/// StartCalcPath computes only while it is negative, and JoinMassClick skips the lateness check
	/// while it is.
	/// </summary>
	private int disCount = -1;
	/// <summary>
	/// Mass march id from the optional fourth OnOpen parameter. Empty means there is no join-mass
	/// context: the Join Mass item is not built and OpenSquadMenu may return early.
	/// </summary>
	private string mMassMarchId = string.Empty;
	/// <summary>
	/// The attack, station and mass items are kept after GetCityInfoMenus creates them, so
	/// SetMarchTime can rewrite their descriptions in place. Each stays null when its branch did
	/// not build it.
	/// </summary>
	private CityInfoMenu.CityInfoMenuItemInfo mAttackMenuInfo;
	private CityInfoMenu.CityInfoMenuItemInfo mStationMenuInfo;
	private CityInfoMenu.CityInfoMenuItemInfo mMassMenuInfo;
	/// <summary>
	/// Spy cost from MarchProxy.GetSpyCost; the menu only shows it when positive.
	/// </summary>
	private int spyCost = -1;
	/// <summary>
	/// Spy item kept so OnRpSpyCost can update its cost once the cost event arrives.
	/// </summary>
	private CityInfoMenu.CityInfoMenuItemInfo _spyMenuInfo;
	public MapTerritoryMediator ()
	{
	}
	/// <summary>
	/// Subscribes to team selection, view removal, heartbeat, map, territory and spy-cost events,
	/// and wires the view's share, bookmark and army buttons. The bookmark handler closes the view
	/// first, then opens the edit dialog in Create mode with a bookmark built from c.
	/// </summary>
	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.MarchTeamSelected, OnMarchTeamSelected);
		AddListener(EventId.CityInfoViewBeforeRemove, BeforRemove);
		AddListener (EventId.HeartBeat, OnHeartBeat);
		AddListener (EventId.MapDataReceived, OnMapDataUpdate);
		AddListener (EventId.TerritoryDataUpdate, OnAllianceTerrListUpdate);	
		AddListener (EventId.SpyCostGot, OnRpSpyCost);
		View.shareHandler = () => {
			OnShareCoordClicked();
		};
		View.hdlBookMarkClicked = () => {
			App.GUIMgr.MainChrome.CloseCityInfoView();			
			proto_structs.Bookmark bookmarkData  = BookmarkProxy.GenerateBookMark( c );					
			object[] bookmarkDialogData = new object[2];
			bookmarkDialogData [0] = BookmarkProxy.BookMarkEditMode.Create;
			bookmarkDialogData [1] = bookmarkData;			
			App.GUIMgr.OpenDialog (GUIDialogId.BookmarkEdit, bookmarkDialogData,null,null,GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
		};
		View.hdlClickViewArmy = ViewArmy;
		View.hdlClickViewArmyPool = OnClickViewArmyPool;
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		// param must be an object[] with at least three entries: [1] is a Coord and [2] a
		// MapAllianceTerritory. An optional string at [3] is the mass march id. A wrong type
		// throws on the casts.
		object[] paramObj = (object[])param;
		c = (Coord)paramObj [1];
		mapTerritoryData = (proto_structs.MapAllianceTerritory)paramObj [2];
		territoryData = mapTerritoryData.terr;
		// territoryData must be final before SetData and GetCityInfoMenus below, because the menu
		// choices are read from it.
		if(App.ProxyMgr.AllianceProxy.IsSameAlliance(territoryData.aid)) {
			var territoryInProx = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(territoryData.id);
			if(territoryInProx != null) {
				territoryData = territoryInProx;
			}
		}
		if (paramObj.Length >= 4) {
			mMassMarchId = (string)paramObj [3];
		} 
		// Turns off click-to-close while this popup is open; BeforRemove turns it back on.
		App.EventMgr.Post (EventId.EnableClickCloseAction, false);
		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
		View.SetData (territoryData, mapTerritoryData.allianceTag);
		View.RefreshMenu(GetCityInfoMenus());
		View.RefreshArmyInfo ();
		OpenSquadMenu ();
	}

	public override void OnOpened()
	{
		base.OnOpened();
	}

	public override void OnBeforeRemove()
	{
		base.OnBeforeRemove();
	}

	public override void OnRemove()
	{
		base.OnRemove(); 
	}

	private void OnMarchTeamSelected(object param)
	{
		// The event payload is expected to be a Tupple of (team position, selected flag).
		var squadInfo = param as Tupple<uint,bool>;
		OnSelectTeam(squadInfo.Item1,squadInfo.Item2);
	}
	private void OpenSquadMenu()
	{
		// When a team is already stationed here and no mass march is pending, the menu offers
		// recall instead of a march, so no team selector is raised.
		if(App.ProxyMgr.AllianceTerritoryProxy.HasMarchTeamStation(territoryData) && string.IsNullOrEmpty(mMassMarchId)) {
			return;
		}
		var req = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
		req.needShowTween = true;
		// Read when the selector asks for its default slot: the current team's position, or -1
		// when no team is set.
		req.getDefaultPositionHandler = () => {
			if(_playerTeam!=null) {
				return (int)_playerTeam.position; 
			}
			return -1;
		};
		// Return2Console() only creates the iterator here; its body runs when the selector
		// enumerates it.
		req.resumeHandler = Return2Console();
		App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu,req);
	}

	/// <summary>
	/// Iterator whose single step refetches the available team before ending.
	/// </summary>
	private IEnumerator Return2Console() {
		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam ();
		yield break;
	}
	private void OnClearSelectTeam() {
		_playerTeam = null;
	}
	private void OnSelectTeam(uint pos,bool isSelected) {
		// Deselecting clears the team without touching the path. Selecting looks up the team at
		// that slot and then computes or reuses the path.
		if(!isSelected) {
			_playerTeam = null;
			OnClearSelectTeam();
			return;
		}
		_playerTeam =  App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(pos,null);			
		StartCalcPath ();
	}

	private void StartCalcPath() {
		// The path is computed only once per open. Later selections take the else branch and reuse
		// the cached disCount.
		if(disCount < 0) {	
			// The march starts from the player's city by default. A busy team stationed at a
			// stronghold starts from its march's destination when that march is known.
			Coord srcCoord = VOExtension.Coord(App.ProxyMgr.CityProxy.city);
			if(_playerTeam != null && _playerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE) {				
				bool isStronghole = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);					
				if(isStronghole) {
					MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
					if(march != null) {
						srcCoord = march.dst;
					}
				}
			}
			// Asynchronous: OnCalcPathDone receives the result, so march times appear only after
			// the callback.
			App.ProxyMgr.MapProxy.StartCalcNewPath(srcCoord, c, OnCalcPathDone);
		} else {
			SetMarchTime();
		}
	}
    private void OnCalcPathDone(List<Coord> coords, string key) {
        // The path length is the coordinate count, e.g. a 12-coordinate path gives disCount 12 for
        // the march-time lookups.
        disCount = coords.Count;
        SetMarchTime();
    }
	
	private void SetMarchTime() {
		if(_playerTeam == null) {
			return;
		}
		// A territory with a stationed team shows recall rather than march actions, so no times
		// are written.
		if(App.ProxyMgr.AllianceTerritoryProxy.HasMarchTeamStation(territoryData)) {
			return;
		}		
		bool isStronghole = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);	
		// A team that is busy and not stationed at a stronghold cannot start from here, so the
		// view's march time is blanked and the items are left unchanged.
		if(_playerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE && !isStronghole) {	
			View.SetMarchTime(string.Empty);
			return;
		}		
		string strAttakTime = string.Empty;
		string strMassTime = string.Empty;
		// Station and attack share one time, computed as an alliance-territory PVP march. The mass
		// item uses the mass-march type below.
		if(disCount >= 0) {		
			strAttakTime = DI18n.T("common.march_time") +
				App.ProxyMgr.MarchTeamProxy.GetMarchTime(disCount, _playerTeam,proto_structs.MarchType.ALLIANCE_TERRITORY_MARCH, proto_structs.MarchSubType.PVP_MARCH,true);
			
		} 
		if (mStationMenuInfo != null) {
			mStationMenuInfo.menuDesc = strAttakTime;
			App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(mStationMenuInfo);
		}		
		if (mMassMenuInfo != null) {
			strMassTime = DI18n.T("common.march_time") +
				App.ProxyMgr.MarchTeamProxy.GetMarchTime(disCount, _playerTeam,proto_structs.MarchType.MASS_MARCH,proto_structs.MarchSubType.SLAVE_MASS_MARCH,true);
			mMassMenuInfo.menuDesc = strMassTime;
			App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(mMassMenuInfo);
		}			
		if (mAttackMenuInfo != null) {
			mAttackMenuInfo.menuDesc = strAttakTime;
			App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(mAttackMenuInfo);	
		}		
	}

	/// <summary>
	/// Builds the menu list and keeps references to the items whose text changes later. A null
	/// territory gives an empty list.
	/// </summary>
	private List<CityInfoMenu.CityInfoMenuItemInfo> GetCityInfoMenus() {
		bool isInBattle = App.ProxyMgr.MarchProxy.IsInBattle (c);
		List<CityInfoMenu.CityInfoMenuItemInfo> buttonInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();
		if(territoryData == null) {
			return buttonInfos;
		}
		string territoryOwnerAllianceId = territoryData.aid;
		string allianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
		string buildingType = territoryData.type;
		var buildingCfg = GDSKit.alliance_building.GetInstance(territoryData.type);
		int troopCapacity = buildingCfg.garrison_limit;
		bool isStrongHold = App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(territoryData.type);
		// The territory counts as the player's own only when its aid equals the player's non-empty
		// alliance id. Otherwise the enemy branch below is used.
		if (territoryOwnerAllianceId.Equals (allianceId)&&!string.IsNullOrEmpty(allianceId)) {
			buttonInfos.Add (new CityInfoMenu.CityInfoMenuItemInfo ("button.info",
				"icon_btn_info", null,
				new System.Action (ViewInfo)));
			bool isMyAllianceStation = !App.ProxyMgr.AllianceTerritoryProxy.HasMarchTeamStation (territoryData);
			if(isMyAllianceStation) {
				var menuKeyWord = isStrongHold?"button.stronghold_station":"button.station";
				mStationMenuInfo = new CityInfoMenu.CityInfoMenuItemInfo (menuKeyWord,
				"icon_btn_stationArmy", null,
				new System.Action (MarchForStation));				
				buttonInfos.Add (mStationMenuInfo);
			} else {
				string playerMarchTeam = App.ProxyMgr.AllianceTerritoryProxy.GetStationMarchTeam(territoryData);
				bool isMyTeamEncamp = App.ProxyMgr.AllianceTerritoryProxy.IsMarchTeamEncamp(territoryData,playerMarchTeam);
				// Recall is built in all cases but enabled only when no battle is running here and
				// the player's team is encamped on this territory.
				mStationMenuInfo = new CityInfoMenu.CityInfoMenuItemInfo ("button.recall",
						"icon_btn_recall", null,
						new System.Action (BackToCity),null,!isInBattle&&isMyTeamEncamp);
				buttonInfos.Add (mStationMenuInfo);
			}
			if(isInBattle) {
				buttonInfos.Add (new CityInfoMenu.CityInfoMenuItemInfo ("button.spectator",
						"icon_btn_spectator", null,
						new System.Action (OnWatchBattleClicked)));
			}
			if(territoryData.stronghold != null && isStrongHold) {
				bool isStrongHoldFinish =
					App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(territoryData,buildingCfg);
				// Sending troops is enabled only on a finished stronghold whose total garrisoned
				// army is below the stronghold garrison limit. The item is shown disabled when the
				// stronghold is full.
				bool isStrongHoldCanTransport = isStrongHoldFinish &&
					App.ProxyMgr.AllianceTerritoryProxy.CountTotalStrongHoldArmyNum(territoryData.stronghold) <
						App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
				bool hasMassId = !string.IsNullOrEmpty(mMassMarchId);
				if(isStrongHoldFinish) { 
					buttonInfos.Add (new CityInfoMenu.CityInfoMenuItemInfo ("button.send_troop",
							"icon_btn_transport", null,
							new System.Action (TransportArmyClick),
							null,
							isStrongHoldCanTransport)); 
				}				
				if(isStrongHoldFinish && hasMassId) {					
					mMassMenuInfo = new CityInfoMenu.CityInfoMenuItemInfo ("button.JoinMass",
							"icon_btn_joinmass", null,
							new System.Action (JoinMassClick));
					buttonInfos.Add (mMassMenuInfo);
				}
			}
			// Caps the own-alliance menu at four items by dropping the first, which is Info. For
			// example, info, station, spectator, send troop and join mass is five items, so Info
			// is removed.
			if(buttonInfos.Count >= 5)
			{
				buttonInfos.RemoveAt(0);
			}
		} else {			
			bool isOtherSpySuccess = false;				
			// AbleToSpy returns an empty string when spying is allowed. Otherwise the string is
			// shown as the item's hint and the item is disabled.
			string errorType = App.ProxyMgr.MarchProxy.AbleToSpy(territoryData.x, territoryData.y);
			isOtherSpySuccess = string.IsNullOrEmpty(errorType);				
			string spyErrorHint = App.ProxyMgr.MarchProxy.AbleToSpy(territoryData.x, territoryData.y);
			isOtherSpySuccess = string.IsNullOrEmpty(spyErrorHint);
			spyCost = App.ProxyMgr.MarchProxy.GetSpyCost(territoryData.x, territoryData.y);				
			CityInfoMenu.CityInfoMenuItemInfo ciItem = new CityInfoMenu.CityInfoMenuItemInfo ("button.spy",
				"icon_btn_spectator", null,
				new System.Action (Spy),null,
				isOtherSpySuccess);				
			if(!isOtherSpySuccess) {
				ciItem.hint = spyErrorHint;
			}
			if(spyCost > 0) {
				ciItem.costValue = spyCost;
			}
			_spyMenuInfo = ciItem;
			buttonInfos.Add (ciItem);
			mAttackMenuInfo = new CityInfoMenu.CityInfoMenuItemInfo ("button.attack", "icon_btn_attack", null, new System.Action (Attack));
			buttonInfos.Add (mAttackMenuInfo);
			if(isInBattle) {
				buttonInfos.Add (new CityInfoMenu.CityInfoMenuItemInfo ("button.spectator",
						"icon_btn_spectator", null,
						new System.Action (OnWatchBattleClicked)));
			}
		}
		return buttonInfos;
	}
	private void Attack() {
		// CanMarchWithConfirmation gates the whole send. When it returns false, nothing is closed
		// or sent.
		if(App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam)) {
			App.GUIMgr.MainChrome.CloseCityInfoView();	
		proto_structs.MarchStartPositionType startType = proto_structs.MarchStartPositionType.POSITION_CITY;
		Coord srcPos = c;
			// An idle team starts from the city. A busy team is treated as leaving a stronghold
			// and starts from its march's destination, or from the city when no march is found.
			if(_playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE) {
				startType = proto_structs.MarchStartPositionType.POSITION_CITY;
				srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
			} else {
				startType = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
				MarchVO marchVO = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
				if(marchVO == null) {
					srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
				} else {
					srcPos = marchVO.dst;
				}
			}
			App.ProxyMgr.MarchProxy.CreatAllianceTerritoryMarch(srcPos,c,_playerTeam.marchTeamId,startType,
				()=>{
					Dictionary<string,object> toasterParams = new Dictionary<string, object>();
					toasterParams.Add("alliance_building_name",AllianceTerritoryProxy.GetAllianceBuildingName(territoryData.type));
					App.GUIMgr.ShowTextToaster(DI18n.T("toaster.alliance_building.send",toasterParams));
				},
				null);
				// Clears the selection and lowers the team selector, so a second action needs a
				// new pick.
				_playerTeam = null;
				App.EventMgr.Post(EventId.LowerMarchTeamNavMenu,null);
				
			}
	}
	/// <summary>
	/// Same source and start-type rules as Attack, sending the team to c as a station march. On
	/// success it toasts the building name, then clears the selection.
	/// </summary>
	private void MarchForStation() {
		if(App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam)) {
			App.GUIMgr.MainChrome.CloseCityInfoView();
		proto_structs.MarchStartPositionType startType = proto_structs.MarchStartPositionType.POSITION_CITY;
		Coord srcPos = c;
		if(_playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE) {
			startType = proto_structs.MarchStartPositionType.POSITION_CITY;
			srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
			} else {
				startType = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
				MarchVO marchVO = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
				if(marchVO == null) {
					srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
				} else {
					srcPos = marchVO.dst;
				}
			}
			App.ProxyMgr.MarchProxy.CreatAllianceTerritoryMarch(srcPos,c,_playerTeam.marchTeamId,startType,
				()=>{
					Dictionary<string,object> toasterParams = new Dictionary<string, object>();
					toasterParams.Add("alliance_building_name",AllianceTerritoryProxy.GetAllianceBuildingName(territoryData.type));
					App.GUIMgr.ShowTextToaster(DI18n.T("toaster.alliance_building.send",toasterParams));
				},
				null);
			_playerTeam = null;
			App.EventMgr.Post(EventId.LowerMarchTeamNavMenu,null);
			
		}
	}


	#region buttonHdl
	/// <summary>
	/// Opens the building info dialog with the live status and the config for its type, then closes
	/// this popup.
	/// </summary>
	private void ViewInfo()
	{
		
		AllianceTerritoryView.AllianceBuilding buildingInfo = new AllianceTerritoryView.AllianceBuilding();
		buildingInfo.building_status = territoryData;
		buildingInfo.building_cfg = GDSKit.alliance_building.GetInstance (territoryData.type);
		App.GUIMgr.OpenDialog(GUIDialogId.AllianceBuildingInfoDialog,buildingInfo,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
		App.GUIMgr.MainChrome.CloseCityInfoView();
	}
	/// <summary>
	/// A finished stronghold opens the stronghold dialog on its garrison page. Any other building,
	/// or an unfinished stronghold, opens the plain building garrison dialog.
	/// </summary>
	private void ViewArmy() {
		if(territoryData == null) {
			return;
		}
		bool isFinish = false;
		var buildingCfg = GDSKit.alliance_building.GetInstance(territoryData.type);
		isFinish = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(territoryData,buildingCfg);
		if(App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(territoryData.type) && isFinish) {
			var cachingDialogData = new List<object>();
			cachingDialogData.Add(territoryData);
			cachingDialogData.Add(AllianceStrongHoldGarrisonDialog.PageType.Garrision);
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldGarrison,cachingDialogData,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
			App.GUIMgr.MainChrome.CloseCityInfoView();
		} else {		
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceBuildingGarrisonDialog,territoryData,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
			App.GUIMgr.MainChrome.CloseCityInfoView();
		}
	}
	/// <summary>
	/// Opens the stronghold dialog on its troop page for this territory.
	/// </summary>
	private void OnClickViewArmyPool() {
		if(territoryData == null) {
			return;
		}
		var cachingDialogData = new List<object>();
		cachingDialogData.Add(territoryData);
		cachingDialogData.Add(AllianceStrongHoldGarrisonDialog.PageType.Troop);
		App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldGarrison,cachingDialogData,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
		App.GUIMgr.MainChrome.CloseCityInfoView();
	}
	/// <summary>
	/// The transport dialog is keyed only by the tile coordinate.
	/// </summary>
	private void TransportArmyClick() {
		App.GUIMgr.OpenDialog(GUIDialogId.AllianceTransportSoldier,c,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
		App.GUIMgr.MainChrome.CloseCityInfoView();
	}
	private void JoinMassClick() {
		if(App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam)) {	
			// Deferred join: it computes the start point with the same rules as Attack, then
			// requests joining mMassMarchId. It runs at once or after a confirmation.
			System.Action doJoin = ()=>{
			App.GUIMgr.MainChrome.CloseCityInfoView();
			proto_structs.MarchStartPositionType startType = proto_structs.MarchStartPositionType.POSITION_CITY;
			Coord srcPos = c;
			if(_playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE) {
				startType = proto_structs.MarchStartPositionType.POSITION_CITY;
				srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
			} else {
				startType = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
				MarchVO marchVO = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
				if(marchVO == null) {
					srcPos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
				} else {
					srcPos = marchVO.dst;
				}
			}
			//NOTE: 集结部队行军需要特别处理
			App.ProxyMgr.MarchProxy.RequestJoinMassMarch(srcPos,_playerTeam.marchTeamId,mMassMarchId,startType);
			};
			var massMarchInfo = App.ProxyMgr.MarchProxy.GetMassMarchInfo(mMassMarchId);
			// Leaves silently unless the mass march is known and still waiting to gather.
			if(massMarchInfo == null || massMarchInfo.marchStatus != proto_structs.MarchStatus.MARCH_STATUS_WAIT_MASS) {
				return;
			}
			if(disCount < 0) {
				doJoin.Invoke();
			} else {
				// Arrival is the server time plus the march seconds. For example, now 1000, march
				// 300 and endAt 1200 give 1300 > 1200, so the player must confirm joining late.
				ulong marchTime = (ulong)App.ProxyMgr.MarchTeamProxy.GetMarchTimeSecond(disCount, _playerTeam, proto_structs.MarchType.ATTACK_MARCH, proto_structs.MarchSubType.PVP_MARCH,Utils.IsMyCamp(c));
				if(App.ProxyMgr.ApplicationProxy.CurrentServerTime + marchTime > massMarchInfo.jobParams.endAt) {
					App.GUIMgr.OpenDialog (GUIDialogId.DoubleConfirm, new Tupple<string,System.Action>(DI18n.T("popup.mass.participant_will_late"),()=>{
					doJoin.Invoke();
					}),null,null,GUIMgr.GUIDialogWaitOption.Inherited);
				} else  {
					doJoin.Invoke();
				}
			}
		}
	}


	/// <summary>
	/// Closes the popup, asks the proxy to delete this building by id and coordinates, then clears
	/// the team selection.
	/// </summary>
	private void DestroyBuilding()
	{	
		App.GUIMgr.MainChrome.CloseCityInfoView();		
		App.ProxyMgr.AllianceTerritoryProxy.ReqDeleteBuilding(territoryData.id,territoryData.x,territoryData.y,null,null);
		_playerTeam = null;
		App.EventMgr.Post(EventId.LowerMarchTeamNavMenu,null);
	}

	private void Spy()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();
		TileData tileData = App.ProxyMgr.MapProxy.GetTileData (c);
		// The spy target is the creator of the territory on the tile. When the tile holds no
		// territory data, the popup closes and no request is sent.
		if (tileData != null && tileData.allianceTerritoryData != null) {
			App.ProxyMgr.MarchProxy.RequestSpy((uint)c.x, (uint)c.y,tileData.allianceTerritoryData.terr.createdBy);
		}
	}

	private void OnWatchBattleClicked()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();
		App.ProxyMgr.BattleProxy.WatchBattle (c);
	}
	private void BackToCity() {
		App.GUIMgr.MainChrome.CloseCityInfoView();
		TileData tileData = App.ProxyMgr.MapProxy.GetTileData (c);
		if (tileData == null) {
			return;
		}
		if (tileData.allianceTerritoryData == null) {
			return;
		}
		// Recalls the team stationed on this territory, if one is found. Without one, the popup
		// still closes.
		string stationUUID = App.ProxyMgr.AllianceTerritoryProxy.GetStationMarchTeam(territoryData);
		if(!string.IsNullOrEmpty(stationUUID)) {
		App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(stationUUID,null);
		}
	}

	#endregion

	#region EventHdl
	/// <summary>
	/// Undoes the UI state set while open: lowers the team selector, closes sub-menus and
	/// re-enables click-to-close.
	/// </summary>
	private void BeforRemove(object param)
	{
		App.EventMgr.Post(EventId.LowerMarchTeamNavMenu,null);
		App.EventMgr.Post(EventId.CloseAllSubMenus,null);
		App.EventMgr.Post (EventId.EnableClickCloseAction, true);
	}
	
	
	private void OnHeartBeat(object param)
	{
		View.HeartBeat ();	
	}
	/// <summary>
	/// Only own-alliance territories are tracked. When the proxy no longer lists this one, the
	/// popup closes; otherwise the view data is refreshed. The menu is not rebuilt here.
	/// </summary>
	private void OnAllianceTerrListUpdate(object param) {
		if(territoryData == null) {
			return;
		}
		if(App.ProxyMgr.AllianceProxy.IsSameAlliance(territoryData.aid)) {
			var territoryInProx = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(territoryData.id);
			if(territoryInProx == null) {
				App.GUIMgr.MainChrome.CloseCityInfoView();
				return;			
			} else {
				territoryData = territoryInProx;
				View.SetData (territoryData, mapTerritoryData.allianceTag);
				View.RefreshArmyInfo();
			}		
		}
	}
	private void OnMapDataUpdate(object param )
	{
		if(territoryData == null) {
			return;
		}
		TileData tileData = App.ProxyMgr.MapProxy.GetTileData (c);
		// When the tile no longer holds a territory, the popup closes.
		if(tileData == null || tileData.allianceTerritoryData == null) {
			App.GUIMgr.MainChrome.CloseCityInfoView();
			return;
		}
		// Prefers the proxy's richer copy for the player's alliance and falls back to the tile's
		// record.
		if(App.ProxyMgr.AllianceProxy.IsSameAlliance(tileData.allianceTerritoryData.terr.aid)) {
			var territoryInProx = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(tileData.allianceTerritoryData.terr.id);
			if(territoryInProx != null) {
				territoryData = territoryInProx;
			} else {
				territoryData = tileData.allianceTerritoryData.terr;
			}
		} else {
			territoryData = tileData.allianceTerritoryData.terr;
		}
		View.SetData (territoryData, mapTerritoryData.allianceTag);
		View.RefreshArmyInfo();
	}
	private void OnShareCoordClicked()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();
		proto_structs.ChatShareInfo shareInfo = new proto_structs.ChatShareInfo ();
		// Packs the coordinate as x*10000 + y, e.g. (123, 456) gives "1230456". This is distinct
		// only while y stays below 10000.
		shareInfo.shareId = ( c.x * 10000 + c.y).ToString ();
		shareInfo.shareDesc = string.Empty;
		App.GUIMgr.OpenDialog( GUIDialogId.ChatShareDialog,new Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>(proto_structs.ChatMsgType.SHARE_COORD, shareInfo),null,null, GUIMgr.GUIDialogWaitOption.Inherited);
	}
	/// <summary>
	/// param is the cost as an int. It is ignored while spying is not allowed, so a disabled spy
	/// item keeps its error hint.
	/// </summary>
	private void OnRpSpyCost(object param) {
		var errorType = App.ProxyMgr.MarchProxy.AbleToSpy(territoryData.x, territoryData.y);
		if(!string.IsNullOrEmpty(errorType)) {
			return;
		}
		if(_spyMenuInfo != null) {
			_spyMenuInfo.costValue = (int)param;
			App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_spyMenuInfo);
		}
	}
	#endregion
}
