/*
 * Runs the info panel for a fortress map tile. On open it reads the tile from the parameter, hooks
 * the view's attack, defense and spectate actions, requests war info for the tile's map block and
 * raises the march team menu. The selected march team is kept in playerTeam. Selecting or
 * reloading an idle team, or opening with one available, starts a path calculation whose result
 * the view shows as march time. War info requests are throttled by accumulated real time and
 * driven by heartbeats. Only replies for this tile's coordinates reach the view.
 */
using System;
using System.Collections.Generic;
using proto_structs;

public class FortressInfoMediator : Mediator<FortressInfoView>
{
	private MapTileVO _mapVo;
	private string fortressId;
	private MarchTeam playerTeam;

	private float startTime;
	private float deltaTime;
	private float maxReqTime = 5f;

	public FortressInfoMediator ()
	{


	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		AddListener (EventId.HeartBeat, OnHeartBeat);
		AddListener (EventId.FortressWarInfoRecv, OnRecvFortressInfo);
		AddListener (EventId.MarchTeamSelected, OnMarchTeamSelect);
		AddListener (EventId.CityInfoViewBeforeRemove, OnBeforeRemove);
		AddListener (EventId.MyMarchUpdated, OnMarchUpdate);
		AddListener (EventId.MarchTeamsReceived, OnMarchTeamRecv);

		View.hdlOnShareCoordClicked = OnShareCoordClicked;
		View.hdlBtnBookmarkClicked = OnBookMarkClick;

	}


	public override void OnOpen (object param)
	{


		// Click-to-close is disabled while the panel is open and re-enabled in OnBeforeRemove.
		App.EventMgr.Post (EventId.EnableClickCloseAction, false);
		// The parameter is an object array whose second element is the tile.
		object[] map = (object[])param;
		_mapVo = (MapTileVO)map [1];
		fortressId = _mapVo.GetStrongholdGDS ().tile_id;
		View.attackHandle = OnAttack;
		View.defenseHandle = OnDefense;
		View.spectatorHandle = OnSpectator;

		View.InitData (_mapVo);
		View.SetFortressBaseInfo (fortressId);

		startTime = RealTime.time;
		// Starting the accumulator at the limit makes the first ReqFortressInfo send at once.
		deltaTime = maxReqTime;
		ReqFortressInfo ();

		playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam ();
		if (playerTeam != null) {
			StartCalacPath ();
		}

		OnSuardMenu ();
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
	}

	void OnAttack ()
	{
		SendFFortressMarch ();
	}

	void OnDefense ()
	{
		SendFFortressMarch ();
	}

	void SendFFortressMarch ()
	{
		if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation (playerTeam)) {

			App.GUIMgr.MainChrome.CloseCityInfoView ();
			MarchStartPositionType type = MarchStartPositionType.POSITION_CITY;
			Coord startCoord = _mapVo.coord;
			// An idle team marches from the city. Any other team starts from its current march's
			// destination, or from the city when no march is found.
			if (playerTeam.status == MarchTeamStatus.TEAM_IDLE) {
				type = MarchStartPositionType.POSITION_CITY;
				startCoord = new Coord ((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
			} else {
				type = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
				var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (playerTeam.marchTeamId);
				if (march == null) {
					startCoord = new Coord ((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
				} else {
					startCoord = march.dst;
				}
			}
			App.ProxyMgr.MarchProxy.RequestFFortressMarch (fortressId, playerTeam.marchTeamId, startCoord, type);
			// The team is dropped after the request, so this panel does not reuse it.
			playerTeam = null;
			App.EventMgr.Post (EventId.LowerMarchTeamNavMenu, null);
		}
	}

	void OnSpectator ()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView ();
		App.GUIMgr.OpenDialog (GUIDialogId.FortressBattleDialog, fortressId, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
	}

	void OnHeartBeat (object param)
	{
		View.OnHeartBeat (param);
		ReqFortressInfo ();
	}

	void OnRecvFortressInfo (object param)
	{
		var obj = (RpFrontierFortressWarfareInfo)param;
		if (obj != null && obj.frontierFortress.Count > 0) {
			var f = obj.frontierFortress [0];
			// Only the first fortress of the reply is checked, and it is shown only if its
			// position is this tile.
			if (new Coord(f.ffPos.x, f.ffPos.y).Equals(_mapVo.coord)) {
				View.SetFortressInfo (f);
			}
		}
	}

	/// <summary>
	/// Adds the real time since the previous call to deltaTime and sends when the total had already
	/// reached maxReqTime before this call. With heartbeats one second apart, the call at opening
	/// sends, the total reaches 5 at the fifth heartbeat, and the sixth heartbeat sends again.
	/// </summary>
	void ReqFortressInfo ()
	{
		if (deltaTime >= maxReqTime) {
			if (!string.IsNullOrEmpty (fortressId) && _mapVo != null) {
				uint blockId = MapBlockData.TileCoord2BlockId (_mapVo.coord.x, _mapVo.coord.y);
				List<uint> list = new List<uint> ();
				list.Add (blockId);
				App.ProxyMgr.BorderFortressProxy.ReqWarInfo (list, false, null, null);
			}
			deltaTime = 0;
		}
		deltaTime += RealTime.time - startTime;
		startTime = RealTime.time;
	}

	void OnBeforeRemove (object param)
	{
		App.EventMgr.Post (EventId.LowerMarchTeamNavMenu, null);
		App.EventMgr.Post (EventId.CloseAllSubMenus, null);
		App.EventMgr.Post (EventId.EnableClickCloseAction, true);
	}

	void OnMarchUpdate (object param)
	{
		View.UpdateSelf ();
	}

	void OnMarchTeamRecv (object param)
	{
		if (playerTeam != null) {
			// The team is reread from the proxy by id, and its path is recomputed only when it is
			// idle.
			playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById (playerTeam.marchTeamId);

		}
		if (playerTeam != null) {
			if (playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE) {
				StartCalacPath ();
			}

		}
	}



	void OnSuardMenu ()
	{
		ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest request = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest ();
		request.needShowTween = true;
		request.getDefaultPositionHandler = () => {
			if (playerTeam != null) {
				return (int)playerTeam.position;
			}
			// Returns -1 when there is no team, so the menu has no default position.
			return -1;


		};
		// Calling ReturnToConsole only creates the iterator; its reselection of an available team
		// runs when the receiver steps through it.
		request.resumeHandler = ReturnToConsole ();
		App.EventMgr.Post (EventId.RaiseMarchTeamNavMenu, request);
	}

	void OnMarchTeamSelect (object param)
	{
		// Item1 is the team position and Item2 is whether the team was selected. A deselect clears
		// the team and the shown march time.
		var kvp = param as Tupple<uint, bool>;
		if (kvp.Item2 == false) {
			playerTeam = null;
			OnDisSelectMarchTeam ();
		} else {
			playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos (kvp.Item1, null);
			if (playerTeam != null) {
				StartCalacPath ();
			}
		}
	}

	void OnDisSelectMarchTeam ()
	{
		View.SetMarchTime (string.Empty);
	}

	System.Collections.IEnumerator ReturnToConsole ()
	{
		playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam ();
		yield break;
	}

	void StartCalacPath() {
		// Players below the fortress_level_limit parameter get no path or march time; without that
		// parameter there is no limit.
		if (!CheckLevel ()) {
			return;
		}
		Coord startCoord = VOExtension.Coord (App.ProxyMgr.CityProxy.city);
		// A busy team stationed at an alliance stronghold starts from its march destination; every
		// other team starts from the city.
		if (playerTeam != null && playerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE) {
			var isStrongHolderPoint = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation (playerTeam);
			if (isStrongHolderPoint) {
				var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId (playerTeam.marchTeamId);
				if (march != null) {
					startCoord = march.dst;
				}
			}
		}
		App.ProxyMgr.MapProxy.StartCalcNewPath (startCoord, _mapVo.coord, CalcPathDone, null);
	}

	void CalcPathDone (List<Coord> coords, string key)
	{
		// The team or the view may be gone by the time the path result arrives.
		if (playerTeam == null) {
			return;
		}

		if (View == null) {
			return;
		}

		if (playerTeam.status != MarchTeamStatus.TEAM_IDLE) {
			View.SetMarchTime (string.Empty);
			return;
		}

		// March time is derived from the number of coordinates on the path.
		View.SetMarchTime (
			App.ProxyMgr.MarchTeamProxy.GetMarchTime (
				(long)coords.Count,
				playerTeam, MarchType.FRONTIER_FORTRESS_MARCH, 
				MarchSubType.PVP_MARCH, true));
	}

	bool CheckLevel ()
	{
		// fortress_level_limit
		if (GDSKit.parameter.HasInstance ("fortress_level_limit")) {
			int limit = Convert.ToInt32 (GDSKit.parameter.GetInstance ("fortress_level_limit").parameter_value);
			return (uint)App.ProxyMgr.PlayerProxy.player.level >= limit;
		}
		return true;
	}

	void OnShareCoordClicked ()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView ();
		// The shared id packs the coordinates: x 12 and y 345 give 120345.
		var shareInfo = new ChatShareInfo {
			shareId = (_mapVo.coord.x * 10000 + _mapVo.coord.y).ToString (),
			shareDesc = string.Empty
		};
		App.GUIMgr.OpenDialog (GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo> (ChatMsgType.SHARE_COORD, shareInfo), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}
	
	void OnBookMarkClick ()
	{
		if (_mapVo == null) {
			return;
		}
		App.GUIMgr.MainChrome.CloseCityInfoView ();
		var bookmark = BookmarkProxy.GenerateBookMark (_mapVo.coord);
		App.GUIMgr.OpenDialog (GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bookmark }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
	}

}
