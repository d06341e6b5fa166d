/*
 * Runs the info popup for a super resource tile on the map. OnOpen reads the coordinate and tile
 * record from the param array, picks an available march team, fills the view, builds the action
 * menu and starts a path search whose length later feeds the march time. Events keep it current:
 * team selection swaps the team and refreshes speed and time, and heartbeats tick the view. New
 * map data closes the popup when the tile has changed, and spy cost replies update the spy entry.
 * Most menu actions close the popup before acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using GDSKit;

public class MapSuperResourceMediator : Mediator<MapSuperResourceView>
{
	/// <summary>
	/// Tile coordinate from the open param; used as the path target, march destination, bookmark
	/// and share id.
	/// </summary>
	private Coord c;
	private MarchTeam _playerTeam;
    /// <summary>
    /// Path length in tiles from StartCalcPath; stays -1 until the path callback runs, which keeps
    /// the march time blank.
    /// </summary>
    int _distance = -1;

    proto_structs.MapSuperResource mapData;

    /// <summary>
    /// Kept so a later SpyCostGot event can update its cost in place; null until a spy entry is
    /// built.
    /// </summary>
    CityInfoMenu.CityInfoMenuItemInfo spyMenu;

	public override void OnRegister ()
	{
		base.OnRegister();

		AddListener(EventId.MarchTeamSelected, OnMarchTeamSelect);
		AddListener(EventId.CityInfoViewBeforeRemove, BeforeRemove);

		AddListener(EventId.HeartBeat,HeatBeat);

		AddListener(EventId.MapDataReceived,OnMapDataRecved);
        AddListener(EventId.SpyCostGot,OnGetSpyCost);

		// The view calls back into these for march time and sharing; the bookmark handler closes
		// the popup and opens the editor in create mode for c.
		View.setMarchTimeHandler = SetMarchTimeHandler;
		View.shareHandler = OnSharePosition;

        View.bookmarkHdler = () =>
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            var bookmark = BookmarkProxy.GenerateBookMark(c);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bookmark });
        };
	}
	public override void OnOpen (object param)
	{
		base.OnOpen(param);
		
		// Expects an object array with the Coord at index 1 and the MapSuperResource at index 2;
		// any other shape throws on the cast.
		object[] p = (object[])param;
		c = (Coord)p[1];

        mapData = (proto_structs.MapSuperResource)p[2];

        // Posts false here and true in BeforeRemove, so the two must stay paired.
        App.EventMgr.Post(EventId.EnableClickCloseAction, false);

		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
		
        View.SetSelectTeam(_playerTeam);

		View.Init();

	    View.SetData(mapData);
	    // mapData is stored above before the menu is built, because GetCityInfoMenues reads it.
	    View.RefreshAllMenus(GetCityInfoMenues());
		OpenSquadMenu();
		StartCalcPath();
	}

	public override void OnOpened ()
	{
		base.OnOpened();
	}
	
	public override void OnBeforeRemove ()
	{
		base.OnBeforeRemove();
	}
	
	public override void OnRemove ()
	{
		base.OnRemove();
	}

    /// <summary>
    /// param is cast to int; with no spy entry built the event is ignored.
    /// </summary>
    private void OnGetSpyCost(object param)
    {
        if (spyMenu != null)
        {
            spyMenu.costValue = (int)param;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(spyMenu);
        }
    }


	/// <summary>
	/// Yields nothing; passed to the nav menu as its resume handler.
	/// </summary>
	IEnumerator Return2Console()
	{
		yield break;
	}
	
	/// <summary>
	/// The nav menu's default slot is the current team's position, or -1 when there is no team or
	/// the player already has a team mining this tile; isMining is read once, when the menu is
	/// raised.
	/// </summary>
	void OpenSquadMenu()
	{
		bool isMining = (App.ProxyMgr.SuperResourceProxy.GetSelfMineTeam(mapData) != null);

		var arg = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest 
        { 
             needShowTween = true,
             getDefaultPositionHandler = () => 
             {
				if ( _playerTeam != null && !isMining)
					return (int)_playerTeam.position; 
				else
					return -1;
			},
             resumeHandler = Return2Console()
        };

		App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, arg);
	}

	void OnClearSelectTeam ()
	{
		_playerTeam = null;
	}

	void OnMarchTeamSelect (object param)
	{
		// param must be a Tupple of slot and selected flag; any other type gives null here and
		// throws on Item1.
		Tupple<uint, bool> p = param as Tupple<uint, bool>;
		SelectMarchTeam(p.Item1, p.Item2);
	}

	void SelectMarchTeam (uint pos, bool selected)
	{
		// Deselecting clears the team without refreshing the view.
		if (selected == false)
		{
			_playerTeam = null;
			OnClearSelectTeam();
		}
		else
		{
			// Looks up the team in the chosen slot, then refreshes mining speed and march time for
			// it.
			_playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(pos);
			View.SetSelectTeam(_playerTeam);

			View.RefreshTeamMineSpeed();
			View.RefreshMarchTime();
		}
	}

	/// <summary>
	/// Undoes what OnOpen set up: re-enables click-to-close and lowers the team nav menu and its
	/// sub menus.
	/// </summary>
	void BeforeRemove (object param)
	{	
		App.EventMgr.Post(EventId.EnableClickCloseAction, true);

        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu, null);
        App.EventMgr.Post(EventId.CloseAllSubMenus, null);
	}

	void HeatBeat (object param)
	{
		View.OnHeartBeat();
	}

	/// <summary>
	/// Reacts to map updates for c. The same record object means nothing changed. A new record that
	/// differs in alliance, member count, refresh time, attack time or remaining stock closes the
	/// popup. A null record, or one matching on all five fields, keeps it open with the old
	/// mapData.
	/// </summary>
	void OnMapDataRecved (object param)
	{
        TileData data = App.ProxyMgr.MapProxy.GetTileData(c);


        if (mapData == null || data == null)
        {
            return;
        }

        //数据没变
        if (data.superResourceData == mapData)
        {
            return;
        }

        //判断是否有视图刷新的必要
        if (data.superResourceData != null)
        {
            if (data.superResourceData.allianceId.Equals(mapData.allianceId) == false
                || data.superResourceData.members.Count != mapData.members.Count
                || data.superResourceData.refreshAt != mapData.refreshAt
                || data.superResourceData.attackedAt != mapData.attackedAt
                || data.superResourceData.resourceRemain != mapData.resourceRemain)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
                return;
            }
        }
		

	}

    /// <summary>
    /// The path starts at the player's city. A non-idle team stationed at an alliance stronghold
    /// starts from its march destination instead, when such a march is found. The result arrives in
    /// CalcPathDone.
    /// </summary>
    void StartCalcPath()
    {
        //默认玩家城池为消费路径起点
        Coord sourcePos = App.ProxyMgr.CityProxy.city.Coord();

        //判断当前进来的部队是不是处在联盟要塞状态
        if (_playerTeam != null && _playerTeam.status != MarchTeamStatus.TEAM_IDLE)
        {
            bool isInStronghold = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);

            if (isInStronghold)
            {
                MarchVO v = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                if (v != null)
                {
                    sourcePos = v.dst;
                }
            }
        }

		App.ProxyMgr.MapProxy.StartCalcNewPath(sourcePos, c, CalcPathDone);
    }
	
	/// <summary>
	/// Distance is the number of coordinates in the path, e.g. a 12-point path gives 12.
	/// </summary>
	public void CalcPathDone (List<Coord> coords,string key)
	{
		_distance = coords.Count;
	}
	
	/// <summary>
	/// Blank while the path is pending; otherwise asks the team proxy for a mining march time over
	/// _distance, passing whether c lies in the player's own camp.
	/// </summary>
	void DoSetMarchTime ()
	{
        if (_distance < 0)
		{
			View.SetMarchTime(string.Empty);
			return;
		}
		
		if (View == null)
			return;
		
		if (_playerTeam == null)
			return;
		
		View.SetMarchTime(App.ProxyMgr.MarchTeamProxy.GetMarchTime(_distance, _playerTeam, MarchType.MINING_MARCH,
		                                                           MarchSubType.RES_GATHER_MARCH, Utils.IsMyCamp(c)));
	}

	/// <summary>
	/// 攻击
	/// </summary>
	void Attack()
	{
		// Closes the popup, then sends a mining march to c once CanMarchWithConfirmation passes.
		// An idle team starts from the city. Any other team starts as a stronghold march from its
		// march's destination, or from the city coordinates when no march is found.
		App.GUIMgr.MainChrome.CloseCityInfoView ();

        System.Action tryToMarch = () =>
        {
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                MarchStartPositionType startPosType = MarchStartPositionType.POSITION_CITY;
                Coord sourcePos = c;

                if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
                {
                    startPosType = MarchStartPositionType.POSITION_CITY;
                    sourcePos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    startPosType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;

                    MarchVO v = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);

                    if (v == null)
                    {
                        sourcePos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        sourcePos = v.dst;
                    }
                }


                App.ProxyMgr.MarchProxy.RequestMiningMarch(sourcePos, c, _playerTeam.marchTeamId, startPosType);
            }
        };
        
        tryToMarch();
	}

	/// <summary>
	/// Only members of the tile's alliance get the team dialog; the popup closes either way.
	/// </summary>
	void ViewInfo ()
	{
        if (mapData == null)
        {
            return;
        }

        if (App.ProxyMgr.AllianceProxy.IsSameAlliance(mapData.allianceId) == true)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.SuperResourceTeamDialog, c);
        }
        App.GUIMgr.MainChrome.CloseCityInfoView();
    }

	/// <summary>
	/// Uses the same start-point rules as Attack: idle teams leave from the city, others from their
	/// march destination, or the city when none is found.
	/// </summary>
	void GatherResource ()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();


        System.Action tryToMarch = () =>
        {
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                MarchStartPositionType startPosType = MarchStartPositionType.POSITION_CITY;
                Coord sourcePos = c;

                if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
                {
                    startPosType = MarchStartPositionType.POSITION_CITY;
                    sourcePos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    startPosType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;

                    MarchVO v = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);

                    if (v == null)
                    {
                        sourcePos = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        sourcePos = v.dst;
                    }
                }


                App.ProxyMgr.MarchProxy.RequestMiningMarch(sourcePos, c, _playerTeam.marchTeamId, startPosType);

            }
        };

        tryToMarch();
    }

	/// <summary>
	/// Recalls this player's team on the tile when the tile still has super resource data and
	/// GetMineMarchTeamId returns an id.
	/// </summary>
	void BackToCity ()
	{
        App.GUIMgr.MainChrome.CloseCityInfoView();

        TileData tileData = App.ProxyMgr.MapProxy.GetTileData(c);
        if (tileData == null)
            return;
        
		if (tileData.superResourceData == null)
            return;

        string teamid = App.ProxyMgr.SuperResourceProxy.GetMineMarchTeamId(mapData);
        if (!string.IsNullOrEmpty(teamid))
            App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(teamid);
    }
		
	/// <summary>
	/// Spies using the first member's player id; an empty member list does nothing.
	/// </summary>
	void Spy ()
	{
        if (mapData == null)
        {
            return;
        }

        if (mapData.members.Count <= 0)
        {
            return;
        }

        App.ProxyMgr.MarchProxy.RequestSpy(mapData.x, mapData.y, mapData.members[0].playerId); 

        App.GUIMgr.MainChrome.CloseCityInfoView();
    }

    void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(c);
    }


    /// <summary>
    /// The menu depends on who holds the tile. No alliance gives an enabled gather. Own alliance
    /// gives view plus either gather, enabled when AbleToGather returns empty, or recall, disabled
    /// during battle, if the player already mines it. Another alliance with members gives spy and
    /// attack, and with no members a disabled gather. A spectate entry is added whenever c is in
    /// battle.
    /// </summary>
    List<CityInfoMenu.CityInfoMenuItemInfo> GetCityInfoMenues ()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> items = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        
        if(mapData == null)
        {
            // Null data gives an empty menu.
            return new List<CityInfoMenu.CityInfoMenuItemInfo>();
        }

        //据点联盟
        string allianceId = mapData.allianceId;

        //目标作战
        bool isInBattle = App.ProxyMgr.MarchProxy.IsInBattle(c);

        if (string.IsNullOrEmpty(allianceId))
        {
            //采集
            items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.gather", "icon_btn_collect", null, GatherResource, null, false, null, string.Empty, null));
        }
        else if (App.ProxyMgr.AllianceProxy.IsSameAlliance(allianceId))
        {
            string mineTeam = App.ProxyMgr.SuperResourceProxy.GetMineMarchTeamId(mapData);

            //查看
            items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spec_garrison", "icon_btn_search", null, ViewInfo, null, true, null, string.Empty, null));

            if (string.IsNullOrEmpty(mineTeam))
            {
                bool enableGather = true;

                string agCanUse = App.ProxyMgr.SuperResourceProxy.AbleToGather(mapData);
                enableGather = string.IsNullOrEmpty(agCanUse);

                //采集
                items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.gather", "icon_btn_collect", null, GatherResource, null, enableGather, null, string.Empty, null));
            }
            else
            {
                //撤回
                items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.recall", "icon_btn_recall", null, BackToCity, null, isInBattle == false, null, string.Empty, null));
            }
        }
        else if (mapData.members.Count > 0)
        {
            bool enableSpy = false;

            //侦查可用性判断
            string spyCanUse = App.ProxyMgr.MarchProxy.AbleToSpy(mapData.x, mapData.y);
            // An empty reason string from AbleToSpy means spying is allowed; only a cost above 0
            // is shown on the entry.
            enableSpy = string.IsNullOrEmpty(spyCanUse);

			spyMenu = new CityInfoMenu.CityInfoMenuItemInfo("button.spy", "icon_btn_spectator", null, Spy, null, enableSpy, null, string.Empty, null);

            if (enableSpy)
            {
                int cost = App.ProxyMgr.MarchProxy.GetSpyCost((uint)c.x, (uint)c.y);
                if (cost > 0)
                {
                    spyMenu.costValue = cost;
				}
			}
			//侦查
			items.Add(spyMenu);

			//攻击
			items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, Attack, null, true, null, string.Empty, null));
        }
        else
        {
            string notOccupiedDesc = DI18n.T("dialog.super_resource_tile.not_occupied_yet");
            //采集
            items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.gather", "icon_btn_collect", null, GatherResource, null, false, null, string.Empty, null));
        }
		
		
		
		if(isInBattle)
		{
			//观战
			items.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked, null, true, null, string.Empty, null));
		}
		
		return items;
    }
	
	/// <summary>
	/// Follows the menu's branches. March time shows only when own-alliance gathering is possible,
	/// or when another alliance holds the tile with members; every other case blanks it.
	/// </summary>
	void SetMarchTimeHandler()
	{
		if (mapData == null)
		{
			View.SetMarchTime(string.Empty);
			return;
		}

		//据点联盟
		string allianceId = mapData.allianceId;
		
		if (string.IsNullOrEmpty (allianceId))
		{
			View.SetMarchTime(string.Empty);

		}
		else if (App.ProxyMgr.AllianceProxy.IsSameAlliance(allianceId))
		{
			string mineTeam = App.ProxyMgr.SuperResourceProxy.GetMineMarchTeamId(mapData);
			
			if (string.IsNullOrEmpty(mineTeam))
			{
				bool enableGather = true;
				
				string agCanUse = App.ProxyMgr.SuperResourceProxy.AbleToGather(mapData);
				enableGather = string.IsNullOrEmpty(agCanUse);
				
				if (enableGather)
				{
					DoSetMarchTime();
				}
				else
				{
					View.SetMarchTime(string.Empty);
				}

			}
			else
			{

				View.SetMarchTime(string.Empty);
			}

		}
		else if (mapData.members.Count > 0)
		{

			DoSetMarchTime();
		}
		else
		{
			View.SetMarchTime(string.Empty);
		}
	}

	void SetGatherSpeed()
	{

	}

	void OnSharePosition ()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView ();
		ChatShareInfo chatShareInfo = new ChatShareInfo ();
		// The share id packs the coordinate as x * 10000 + y, e.g. (12,345) gives 120345.
		chatShareInfo.shareId = ((c.x * 10000) + c.y).ToString ();
		chatShareInfo.shareDesc = "";
		
		App.GUIMgr.OpenDialog (GUIDialogId.ChatShareDialog,new Tupple<ChatMsgType,ChatShareInfo>(ChatMsgType.SHARE_COORD,chatShareInfo), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}
}
