/*
 * Drives the info panel shown for a treasure tile on the map, deciding which actions the player
 * may take there and sending the chosen march, spy, spectate, share or bookmark request. OnOpen
 * reads the tile coordinate and treasure snapshot, builds the action menu, raises the squad
 * navigation menu, fills the view and starts a path calculation whose length later feeds the
 * march-time label. The view asks for that label through the setMarchTimeHandler callback. Game
 * events rebuild the menu, update the spy cost, replace the snapshot or close the panel, and
 * forward heartbeats to the view. BeforeRemove and OnRemove undo what OnOpen set up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapTreasureMediator : Mediator<MapTreasureView>
{
    /// <summary>
    /// Team whose march time is shown and which the attack and treasure actions send. It comes from
    /// GetAvailableTeam in OnOpen and in the resume iterator, is replaced by team-select events,
    /// and is null while no team is selected.
    /// </summary>
    private proto_structs.MarchTeam _playerTeam;
    /// <summary>
    /// Tile coordinate taken from the open parameters. It is the path target, the march target, the
    /// spy-cost lookup key, the share and bookmark position and the highlight cleared on removal.
    /// </summary>
    private Coord c;

    /// <summary>
    /// Snapshot of the treasure on the tile. OnRecvMapData replaces it only while its status stays
    /// unchanged.
    /// </summary>
    private proto_structs.MapTreasure treasureData;
    /// <summary>
    /// Non-null means the treasure counts as the player's, which switches both the menu rules and
    /// the march-time rules to their own-treasure branch.
    /// </summary>
    private proto_structs.TreasureInfo myTreasureInfo;

    /// <summary>
    /// Last menu list built by RefreshMenuItems. OpenSquadMenu does nothing while it is null or
    /// empty.
    /// </summary>
    private List<CityInfoMenu.CityInfoMenuItemInfo> _menus;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.MarchTeamSelected, OnMarchTeamSelect);

        AddListener(EventId.CityInfoViewBeforeRemove, BeforeRemove);
        AddListener(EventId.TreasureInfoUpdate, OnTreasureInfoUpdate);
        AddListener(EventId.RecvTreasureInfo, OnRecvTreasureInfo);
        AddListener(EventId.TreasureHijackInfo, OnRecvTreasureHijackInfo);
        AddListener(EventId.HeartBeat, OnHeatBeat);
        AddListener(EventId.MapDataReceived, this.OnRecvMapData);
        AddListener(EventId.SpyCostGot, this.OnRecvSpyCost);

		// The view forwards its share and bookmark button clicks to these delegates.
		View.hdlOnShareCoordClicked = OnShareCoordClicked;
		// Closes the info view before opening the bookmark editor in create mode, with a bookmark
		// built from the tile coordinate.
		View.hdlOnBookMarkClicked = delegate()
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();

            proto_structs.Bookmark bm = BookmarkProxy.GenerateBookMark(c);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[]
            {
                BookmarkProxy.BookMarkEditMode.Create, bm
            }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
    }

    /// <summary>
    /// Path length to the tile, or -1 until CalcPathDone reports one. DoSetMarchTime does nothing
    /// while it is negative.
    /// </summary>
    private int _distance = -1;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        // The parameter must be an object array with the Coord at index 1 and the MapTreasure at
        // index 2. Index 0 is not read here.
        object[] datas = (object[])param;
        c = (Coord)datas[1];
        treasureData = (proto_structs.MapTreasure)datas[2];

        // Order matters here. The handler is assigned before SetData because SetData ends by
        // calling UpdateMarchTime. RefreshMenuItems runs before OpenSquadMenu, which needs a
        // non-empty _menus, and _playerTeam is set before StartCalcPath, which skips the
        // calculation when it is null.
        View.Init();
        myTreasureInfo = App.ProxyMgr.TreasureProxy.GetMyTreasureInfo(treasureData.id);
        View.setMarchTimeHandler = SetMrachTimeHandler;

        RefreshMenuItems();
        // Turns off click-to-close while the panel is open; BeforeRemove turns it back on.
        App.EventMgr.Post(EventId.EnableClickCloseAction, false);
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        OpenSquadMenu();

        View.SetData(treasureData, myTreasureInfo);


        StartCalcPath();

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

        if (MapView.Current != null)
        {
            MapView.Current.HideHighlight(c);
        }
    }

    /// <summary>
    /// Runs on CityInfoViewBeforeRemove. It re-enables click-to-close and lowers the squad menu
    /// that OpenSquadMenu raised.
    /// </summary>
    void BeforeRemove(object param)
    {
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu);
        App.EventMgr.Post(EventId.CloseAllSubMenus);
    }

    /// <summary>
    /// The path starts from the player's city. It starts instead from the destination of the team's
    /// march when the team is not idle, is a stronghold station and has a march. With no team, no
    /// path is requested and _distance keeps its value.
    /// </summary>
    private void StartCalcPath()
    {
        if (_playerTeam != null)
        {
            Coord playerCoord = App.ProxyMgr.CityProxy.city.Coord();
            if (_playerTeam != null && _playerTeam.status != proto_structs.MarchTeamStatus.TEAM_IDLE)
            {
                bool isStation = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);
                if (isStation)
                {
                    MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (march != null)
                    {
                        playerCoord = march.dst;
                    }
                }
            }

            // CalcPathDone is passed as the callback that receives the path.
            App.ProxyMgr.MapProxy.StartCalcNewPath(playerCoord, c, CalcPathDone);
        }

    }

    /// <summary>
    /// The distance is the number of coordinates in the path: a path of 15 coords gives 15 to
    /// GetMarchTime. The label is refreshed only while both a view and a team exist.
    /// </summary>
    public void CalcPathDone(List<Coord> coords, string key)
    {
        _distance = coords.Count;
        if (View == null)
        {
            return;
        }

        if (_playerTeam == null)
        {
            return;
        }
        View.UpdateMarchTime();
    }


    /// <summary>
    /// Uses the gather subtype when the treasure's pid equals the player id, and the attack subtype
    /// otherwise. The localized prefix is joined with the time string computed from _distance, the
    /// team, the march type and the camp of the tile.
    /// </summary>
    void DoSetMarchTime()
    {
        if (_distance < 0)
        {
            return;
        }

        proto_structs.MarchSubType subType = proto_structs.MarchSubType.RES_GATHER_MARCH;
        if (!treasureData.pid.Equals(App.ProxyMgr.PlayerProxy.playerId))
        {
            subType = proto_structs.MarchSubType.RES_ATTACK_MARCH;
        }
        string timeString = DI18n.T("common.march_time") +
            App.ProxyMgr.MarchTeamProxy.GetMarchTime(_distance, _playerTeam, proto_structs.MarchType.TREASURE_MARCH, subType, Utils.IsMyCamp(c));

        View.SetMarchTime(timeString);
    }

    /// <summary>
    /// The default-position delegate reports the team's position, or -1 when no team is selected.
    /// It is read when the menu calls it, not when the request is built.
    /// </summary>
    void OpenSquadMenu()
    {
        if (_menus == null || _menus.Count <= 0)
        {
            return;
        }

        var ev = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        ev.needShowTween = true;
        ev.getDefaultPositionHandler = delegate()
        {
            if (_playerTeam != null)
            {
                return (int)_playerTeam.position;
            }
            else
            {
                return -1;
            }
        };

        // Calling the iterator method only creates the enumerator; its body runs when the receiver
        // iterates it.
        ev.resumeHandler = Return2Console();

        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, ev);
    }

    /// <summary>
    /// On its first MoveNext, re-fetches the available team and then ends.
    /// </summary>
    IEnumerator Return2Console()
    {
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        yield break;
    }

    void OnMarchTeamSelect(object param)
    {
        // Expects a Tupple of team position and selected flag.
        Tupple<uint, bool> info = param as Tupple<uint, bool>;
        OnSelectTeam(info.Item1, info.Item2);
    }

    /// <summary>
    /// Deselecting clears the team. Selecting looks up the team at the given position and refreshes
    /// the label using the existing _distance, without requesting a new path.
    /// </summary>
    private void OnSelectTeam(uint pos, bool isSelected)
    {
        if (!isSelected)
        {
            _playerTeam = null;
            OnClearSelectTeam();
        }
        else
        {
            _playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(pos);
            View.UpdateMarchTime();
        }
    }

    private void OnClearSelectTeam()
    {
        _playerTeam = null;
    }

    /// <summary>
    /// Requests a spy at the treasure's x and y with its owner pid, then closes the panel.
    /// </summary>
    void ScoutHandler()
    {
        if (treasureData != null)
        {
            App.ProxyMgr.MarchProxy.RequestSpy(treasureData.x, treasureData.y, treasureData.pid);
            App.GUIMgr.MainChrome.CloseCityInfoView();
        }
    }

    /// <summary>
    /// After the confirmation gate passes, an idle team starts from the city with the city position
    /// type. Any other team uses the stronghold position type and starts from its march
    /// destination, or from the city when no march is found. The march is then sent to the tile.
    /// </summary>
    void AttackHandler()
    {
        if (treasureData != null)
        {
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                // Both branches below overwrite these initial values.
                proto_structs.MarchStartPositionType toStartPositionType = proto_structs.MarchStartPositionType.POSITION_CITY;
                Coord startCoord = c;
                if (_playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE)
                {
                    toStartPositionType = proto_structs.MarchStartPositionType.POSITION_CITY;
                    startCoord = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    toStartPositionType = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                    MarchVO stationVo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (stationVo == null)
                    {
                        startCoord = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        startCoord = stationVo.dst;
                    }
                }

                App.ProxyMgr.MarchProxy.RequestTreasureMarch(startCoord, c, _playerTeam.marchTeamId, toStartPositionType);
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }

        }
    }

    /// <summary>
    /// Uses the same start-point rules as AttackHandler, but only when the player's own record has
    /// the taken status.
    /// </summary>
    void TreasureHandler()
    {
        if (myTreasureInfo != null && myTreasureInfo.status == proto_structs.TreasureStatus.TREASURE_TAKEN)
        {
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                proto_structs.MarchStartPositionType toStartPositionType = proto_structs.MarchStartPositionType.POSITION_CITY;
                Coord startCoord = c;
                if (_playerTeam.status == proto_structs.MarchTeamStatus.TEAM_IDLE)
                {
                    toStartPositionType = proto_structs.MarchStartPositionType.POSITION_CITY;
                    startCoord = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    toStartPositionType = proto_structs.MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                    MarchVO stationVo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (stationVo == null)
                    {
                        startCoord = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        startCoord = stationVo.dst;
                    }
                }

                App.ProxyMgr.MarchProxy.RequestTreasureMarch(startCoord, c, _playerTeam.marchTeamId, toStartPositionType);
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }

        }
    }

    void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(c);
    }

    void OnTreasureInfoUpdate(object param)
    {
        // nothing to do
    }

    /// <summary>
    /// Info for other tiles is ignored by matching x and y. The record is stored and the menu
    /// rebuilt only when the treasure counts as the player's.
    /// </summary>
    void OnRecvTreasureInfo(object param)
    {
        // A payload of any other type casts to null and is ignored.
        proto_structs.TreasureInfo tdata = param as proto_structs.TreasureInfo;
        if (tdata == null)
        {
            return;
        }

        if (tdata.x != treasureData.x || tdata.y != treasureData.y)
        {
            return;
        }
        if (!App.ProxyMgr.TreasureProxy.CheckIsMyTreasure(tdata.id))
        {
            return;
        }
        // The stored record is what TreasureHandler and the menu rules read next. Only the menu is
        // rebuilt; the view's other fields are not reset.
        myTreasureInfo = tdata;
        RefreshMenuItems();
    }

    /// <summary>
    /// The attack entry depends on hijack counts, so the whole menu is rebuilt.
    /// </summary>
    void OnRecvTreasureHijackInfo(object param)
    {
        RefreshMenuItems();
    }

    /// <summary>
    /// Keeps the panel open only while the tile at c still holds a treasure with the same status,
    /// and then takes the fresh snapshot. A missing tile, a missing treasure or a changed status
    /// (for example mining to taken) closes the panel.
    /// </summary>
    void OnRecvMapData(object param)
    {
        TileData data = App.ProxyMgr.MapProxy.GetTileData(c);
        if (data != null)
        {
            if (data.treasureData != null && data.treasureData.status == treasureData.status)
            {
                treasureData = data.treasureData;
                RefreshMenuItems();
            }
            else
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }
        }
        else
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
        }
    }

    /// <summary>
    /// The spy entry from the most recent cross-camp mining build, kept so that OnRecvSpyCost can
    /// update its cost in place. A later build of another kind leaves the old reference here.
    /// </summary>
    CityInfoMenu.CityInfoMenuItemInfo _spyMenuItem;

    /// <summary>
    /// Updates only that one entry on the shared menu instead of rebuilding the list.
    /// </summary>
    void OnRecvSpyCost(object param)
    {
        if (_spyMenuItem != null)
        {
            _spyMenuItem.costValue = (int)param;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_spyMenuItem);
        }
    }

    /// <summary>
    /// Own treasure gives an enabled treasure entry, but only when taken. The same camp gives
    /// disabled entries with reason text. Another camp while mining gives a spy entry plus an
    /// attack entry that is enabled only when all three limit checks pass. Every other case gives a
    /// disabled treasure entry. A spectator entry is added in any case when a battle is on the
    /// tile.
    /// </summary>
    List<CityInfoMenu.CityInfoMenuItemInfo> GetCityInfoData()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> infos = new List<CityInfoMenu.CityInfoMenuItemInfo>();

        if (myTreasureInfo != null)
        {
            if (treasureData.status == proto_structs.TreasureStatus.TREASURE_TAKEN)
            {
                infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.treasure", "icon_btn_scout", null, TreasureHandler, null, true));
            }
        }
        else
        {
            proto_structs.CampType tc = treasureData.playerCamp;

            if (tc == App.ProxyMgr.PlayerProxy.player.campType)
            {
                //相同阵营的玩家
                if (treasureData.status == proto_structs.TreasureStatus.TREASURE_MINING)
                {
                    infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spy", "icon_btn_scout", null, null, null, false, null, DI18n.T("dialog.treasure.can_not_spy_same_camp")));
                    infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, null, null, false, null, DI18n.T("dialog.treasure.can_not_attack_same_camp")));
                }
                else
                {
                    infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.treasure", "icon_btn_scout", null, null, null, false, null, DI18n.T("dialog.treasue.others_tile")));
                }
            }
            else
            {
                //不同阵营的玩家
                if (treasureData.status == proto_structs.TreasureStatus.TREASURE_MINING)
                {
                    // An empty or null result means spying is allowed. Otherwise the returned text
                    // becomes the disabled entry's reason.
                    string unAbleToSpyReason = App.ProxyMgr.TreasureProxy.AbleToSpy();
                    bool isActive = string.IsNullOrEmpty(unAbleToSpyReason);
                    _spyMenuItem = new CityInfoMenu.CityInfoMenuItemInfo("button.spy", "icon_btn_scout", null, isActive ? ScoutHandler : (System.Action)null, null, isActive, null, unAbleToSpyReason);
                    if (isActive)
                    {
                        // A positive cached cost is shown at once. Otherwise costValue is left as
                        // built, and OnRecvSpyCost fills it in when the cost arrives.
                        int cost = App.ProxyMgr.MarchProxy.GetSpyCost((uint)c.x, (uint)c.y);
                        if (cost > 0)
                        {//got the cached value
                            _spyMenuItem.costValue = cost;
                        }
                    }
                    infos.Add(_spyMenuItem);
                    // The three checks run in order: no hijacks left, this treasure already
                    // hijacked, or the attack limit reached. The first that matches adds a
                    // disabled attack entry with no reason text.
                    if (App.ProxyMgr.TreasureProxy.GetLeftHijackTimes() <= 0)
                    {
                        infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, null, null, false, null));
                    }
                    else if (App.ProxyMgr.TreasureProxy.AlreadyHijackThisTreasure(treasureData))
                    {
                        infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, null, null, false, null));
                    }
                    else if (App.ProxyMgr.TreasureProxy.IsBeAttackMaxTimes(treasureData.attackTimes, treasureData.tid))
                    {
                        infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, null, null, false, null));
                    }
                    else
                    {
                        infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, AttackHandler, null, true));
                    }
                }
                else
                {
                    infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.treasure", "icon_btn_scout", null, null, null, false, null, DI18n.T("dialog.treasue.others_tile")));
                }
            }
        }

        if (App.ProxyMgr.MarchProxy.IsInBattle(c))
        {
            infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked, null, true));
        }

        return infos;
    }

    /// <summary>
    /// The whole list is replaced and pushed to the shared city info menu.
    /// </summary>
    private void RefreshMenuItems()
    {
        _menus = GetCityInfoData();
        View.UpdateCityInfoMenu(_menus);
    }

    /// <summary>
    /// Follows the same branches as the menu rules. It shows a march time only where an action can
    /// march, blanks the label where none applies, and for another camp shows a localized limit
    /// message in place of a time: with zero hijacks left the no-rob text appears.
    /// </summary>
    void SetMrachTimeHandler()
    {
        if (treasureData == null)
        {
            View.SetMarchTime(string.Empty);
        }
        else
        {
            if (myTreasureInfo != null)
            {
                if (treasureData.status == proto_structs.TreasureStatus.TREASURE_TAKEN)
                {
                    DoSetMarchTime();
                }
                else
                {
                    View.SetMarchTime(string.Empty);
                }
            }
            else //can rob
            {
                if (treasureData.status != proto_structs.TreasureStatus.TREASURE_MINING)
                {
                    View.SetMarchTime(string.Empty);
                }
                else
                {
                    if (treasureData.playerCamp == App.ProxyMgr.PlayerProxy.player.campType)
                    {
                        View.SetMarchTime(string.Empty);
                    }
                    else
                    {
                        if (App.ProxyMgr.TreasureProxy.GetLeftHijackTimes() <= 0)
                        {
                            View.SetMarchTime(DI18n.T("dialog.treasure.no_rob_tiems_left"));
                        }
                        else if (App.ProxyMgr.TreasureProxy.AlreadyHijackThisTreasure(treasureData))
                        {
                            View.SetMarchTime(DI18n.T("dialog.treasure.already_robbed_the_tile"));
                        }
                        else
                        {
                            if (App.ProxyMgr.TreasureProxy.IsBeAttackMaxTimes(treasureData.attackTimes, treasureData.tid))
                            {
                                View.SetMarchTime(DI18n.T("dialog.treasure.battle_times_limit"));
                            }
                            else
                            {
                                DoSetMarchTime();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The forwarded heartbeat drives the view's countdown and progress bar.
    /// </summary>
    void OnHeatBeat(object param)
    {
        if (View != null)
        {
            View.OnHeatBeat(param);
        }
    }

    void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();

        proto_structs.ChatShareInfo shareInfo = new proto_structs.ChatShareInfo();
        // Packs x and y into one decimal id: x 12 and y 34 give 120034.
        shareInfo.shareId = (c.x * 10000 + c.y).ToString();
        shareInfo.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(
            GUIDialogId.ChatShareDialog,
            new Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>(proto_structs.ChatMsgType.SHARE_COORD, shareInfo),
            null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
