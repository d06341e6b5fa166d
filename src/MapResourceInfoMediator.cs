/*
 * Drives the info panel and action menu shown when a resource tile on the world map is selected.
 * OnOpen reads the tile coordinate and MapResource from the open parameter. It then classifies the
 * tile as unowned, owned by the player or owned by someone else, each either in or out of battle,
 * and fills the view and menu from that. It keeps the same classification in _curStatus. Map and
 * march update events recompute the classification and close the panel when it changes. Team
 * selection events replace _playerTeam and refresh gather speed and march time, reusing the path
 * length that CalcPathDone stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto_structs;


public class MapResourceInfoMediator : Mediator<MapResourceInfoView>
{
    /// <summary>
    /// Tile coordinate taken from the open parameter; lookups, path and march requests, spying and
    /// sharing in this class all use it.
    /// </summary>
    public Coord c;
    /// <summary>
    /// Team used for gather speed, march time and march requests. It is set to the available team
    /// on open, replaced or cleared by team selection events, and may be null.
    /// </summary>
    private MarchTeam _playerTeam = null;
    /// <summary>
    /// Classification from the last OnOpen or UpdateState; UpdateState compares against it to
    /// detect a change of owner relation or battle state.
    /// </summary>
    private eShowStatus _curStatus;
    private MapResource _mapResource;
    /// <summary>
    /// Player level required by the tile's resource_tile row; it gates path calculation and the
    /// gather and attack menu items.
    /// </summary>
    private int _needPlayerLevel;

    /// <summary>
    /// Kept so OnCostGot can update the scout item's cost after the menu is shown; it stays null
    /// unless a camp or otherCamp menu was built.
    /// </summary>
    CityInfoMenu.CityInfoMenuItemInfo _spyMenuItemInfo = null;


    /// <summary>
    /// eSS_NoPlayer is the first member and so has value 0, which SetGatherSpeedInfo compares
    /// against.
    /// </summary>
    private enum eShowStatus
    {
        eSS_NoPlayer,
        eSS_OwnMy,
        eSS_OwnOther,
        eSS_OwnMyInBattle,
        eSS_OwnOtherInBattle,
    }


    public MapResourceInfoMediator() { }

    /// <summary>
    /// Subscribes to map, march, removal and spy-cost events and assigns the view's click
    /// delegates; the view ignores clicks while a delegate is unassigned.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.MapDataReceived, new EventKit.EventHandler(OnMapDataRefresh));
        AddListener(EventId.TileMarchesUpdated, new EventKit.EventHandler(OnTileMarchesUpdated));
        AddListener(EventId.MarchTeamSelected, new EventKit.EventHandler(OnMarchTeamSelected));
        AddListener(EventId.CityInfoViewBeforeRemove, new EventKit.EventHandler(OnBeforeRemove));
        AddListener(EventId.SpyCostGot, new EventKit.EventHandler(OnCostGot));

        View.hdlOnShareCoordClicked = OnShareCoordClicked;
        View.hdlOnPlayerClicked = OnPlayerClicked;
        // Bookmarking closes the panel first, then opens the bookmark editor in create mode for
        // this coordinate.
        View.hdlOnBookMarkClicked = () =>
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
                Bookmark bk = BookmarkProxy.GenerateBookMark(c);
                App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bk }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
            };
    }

    /// <summary>
    /// Expects param to be an object[] whose element 1 is the Coord and element 2 the MapResource;
    /// element 0 is not read. Disabling click-to-close here is undone when OnBeforeRemove posts
    /// EnableClickCloseAction true.
    /// </summary>
    public override void OnOpen(object param)
    {
        object[] ps = param as object[];
        c = (Coord)ps[1];
        _mapResource = ps[2] as MapResource;

        string resType = MapProxy.getMapResourceKey(_mapResource.resourceType);

        GDSKit.resource_tile resource = App.GDSMgr.Getresource_tile(resType, (int)_mapResource.resourceLevel);

        _needPlayerLevel = resource.need_playerlv;

        Coord cityCoord = App.ProxyMgr.CityProxy.city.Coord();

        bool isInBattle = App.ProxyMgr.MarchProxy.IsInBattle(c);

        App.EventMgr.Post(EventId.EnableClickCloseAction, false);
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();

        // Owned tile: the menu depends on the owner's relation to the player. Tiles owned by
        // others raise the squad menu, and march time is computed unless the owner is in the
        // player's guild, where the gather item is always disabled.
        if (_mapResource.owner != null)
        {
            RelationType eType = TempRelationFunc.GetRelation(_mapResource.owner.playerId, _mapResource.owner.allianceId, _mapResource.owner.playerCamp);

            View.SetInfo(c.ToString(), _mapResource, true, eType, isInBattle, GetMenuInfos(true, eType, isInBattle));

            if (eType == RelationType.my)
            {
                _curStatus = isInBattle ? eShowStatus.eSS_OwnMyInBattle : eShowStatus.eSS_OwnMy;
            }
            else
            {
                _curStatus = isInBattle ? eShowStatus.eSS_OwnOtherInBattle : eShowStatus.eSS_OwnOther;
                OpenSquadMenu();
                if (eType != RelationType.guild)
                {
                    StartCalcPath();
                }
            }

            // 被占领的采集点，不显示采集速度
            View.HideGatherSpeed();
        }
        else
        {
            // Unowned tile: gather speed is shown for the current team and a path is requested so
            // march time can be shown.
            _curStatus = eShowStatus.eSS_NoPlayer;
            View.SetInfo(c.ToString(), _mapResource, false, RelationType.otherCamp, isInBattle, GetMenuInfos(false, RelationType.otherCamp, isInBattle));
            SetGatherSpeed(_mapResource, _playerTeam);
            OpenSquadMenu();
            StartCalcPath();
        }
    }

    /// <summary>
    /// Requests a path to this tile from the player's city, or from the stronghold where the team
    /// is stationed; CalcPathDone receives the result. Below the required level no request is made,
    /// so no march time appears.
    /// </summary>
    private void StartCalcPath()
    {
        if ((uint)App.ProxyMgr.PlayerProxy.player.level >= _needPlayerLevel)
        {
            Coord cityCenter = App.ProxyMgr.CityProxy.city.Coord();
            // Only a non-idle team stationed at a stronghold with a known march starts from that
            // march's destination; every other case uses the city coordinate.
            if (_playerTeam != null && _playerTeam.status != MarchTeamStatus.TEAM_IDLE)
            {
                bool isOnStrongHold = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);
                if (isOnStrongHold)
                {
                    MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (march != null)
                    {
                        cityCenter = march.dst;
                    }
                }
            }

            App.ProxyMgr.MapProxy.StartCalcNewPath(cityCenter, c, CalcPathDone, null);
        }
    }

    /// <summary>
    /// Refreshes the remaining resource for owned tiles from current tile data. Current amount,
    /// capacity and remaining time are shown only when the player owns the tile, and missing or
    /// unowned tiles leave the view unchanged.
    /// </summary>
    void Update()
    {
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (td == null)
        {
            return;
        }
        if (td.resourceData == null)
        {
            return;
        }

        MapResource resourceData = td.resourceData;
        if (resourceData.owner == null)
        {
            return;
        }

        uint remainResource = 0;
        uint curResource = 0;
        uint capacity = 0;
        int remainTime = 0;
        td.GetResourceGatherInfo(out remainResource, out curResource, out capacity, out remainTime);
        View.SetRemainValue(remainResource);
        if (TempRelationFunc.GetRelation(td.resourceData.owner.playerId, td.resourceData.owner.allianceId, td.resourceData.owner.playerCamp) == RelationType.my)
        {
            View.SetCurValue(curResource, capacity);
            View.SetRemainTime(TimeFormatter.FormatH2M2S2Trim(remainTime, -1));
        }
    }

    /// <summary>
    /// Receives the spy cost as an int and pushes it into the kept scout item; it is ignored when
    /// no scout item was built.
    /// </summary>
    void OnCostGot(object para)
    {
        if (_spyMenuItemInfo == null)
            return;

        _spyMenuItemInfo.costValue = (int)para;
        App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_spyMenuItemInfo);
    }

   
    /// <summary>
    /// Starts a mining march to this tile, first asking for confirmation when the owner is another
    /// player of the player's own camp.
    /// </summary>
    private void OnAttack()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();

        // CanMarchWithConfirmation decides whether to proceed. An idle team starts from the city.
        // A busy team is sent as a stronghold start, from its march destination, or from the city
        // if no march is found.
        Action doMiniing = () =>
            {
                if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
                {
                    MarchStartPositionType startPositionType = MarchStartPositionType.POSITION_CITY;
                    Coord startPosition = c;
                    if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
                    {
                        startPositionType = MarchStartPositionType.POSITION_CITY;
                        startPosition = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        startPositionType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                        MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                        if (march == null)
                        {
                            startPosition = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                        }
                        else
                        {
                            startPosition = march.dst;
                        }
                    }

                    App.ProxyMgr.MarchProxy.RequestMiningMarch(startPosition, c, _playerTeam.marchTeamId, startPositionType);
                }
            };

        // For a same-camp owner, the confirmation text depends on the castle level difference
        // measured against two thresholds from the parameter table. TryParse leaves a threshold at
        // 0 if its value does not parse. With thresholds 5 and 10, a difference of 3 gives case1,
        // 7 gives case2 and 12 gives case3.
        if (_mapResource.owner != null 
            && _mapResource.owner.playerId != App.ProxyMgr.PlayerProxy.playerId 
            && App.ProxyMgr.PlayerProxy.player.campType == _mapResource.owner.playerCamp)
        {
            string text = string.Empty;

            uint myCastleLevel = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Fortress.ToString()).level;
            int levelDiff = (int)(myCastleLevel - _mapResource.owner.cityLevel);
            int param5 = 0;
            int param10 = 0;
            int.TryParse(GDSKit.parameter.GetInstance("rob_protection_castle_deltalv_5").parameter_value, out param5);
            int.TryParse(GDSKit.parameter.GetInstance("rob_protection_castle_deltalv_10").parameter_value, out param10);
            if (levelDiff <= param5)
            {
                text = DI18n.T("popup.rob_protection.case1");
            }
            else if (levelDiff <= param10)
            {
                text = DI18n.T("popup.rob_protection.case2");
            }
            else
            {
                text = DI18n.T("popup.rob_protection.case3");
            }

            // The march starts only if the player confirms the dialog.
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(text, () => doMiniing.Invoke()), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            doMiniing.Invoke();
        }
    }

    private void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(c);
    }

    /// <summary>
    /// Closes the panel and requests a spy on this tile's owner; nothing is sent if the tile or its
    /// resource data is gone.
    /// </summary>
    private void OnScout()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
		TileData tileData = App.ProxyMgr.MapProxy.GetTileData(c);

        if (tileData != null && tileData.resourceData != null)
            App.ProxyMgr.MarchProxy.RequestSpy((uint)c.x, (uint)c.y, tileData.resourceData.owner.playerId);
    }

    /// <summary>
    /// Recalls the march team recorded on the tile's owner. A missing tile, resource or owner skips
    /// the recall after the panel has already closed.
    /// </summary>
    private void OnCallBack()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();

        TileData td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (td == null)
        {
            return;
        }
        if (td.resourceData == null)
        {
            return;
        }
        if (td.resourceData.owner == null)
        {
            return;
        }
        else
        {
            App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(td.resourceData.owner.marchTeamId, null);
        }
    }

    /// <summary>
    /// Builds the action menu. Unowned tiles offer gather, and own tiles offer return, disabled
    /// during battle. Guild tiles offer a gather item that is always disabled with a hint. Camp and
    /// otherCamp tiles offer scout and attack, and attack also runs OnAttack. Gather and attack
    /// carry a level hint and are disabled below the required level, and a spectator item is
    /// appended whenever the tile is in battle.
    /// </summary>
    private List<CityInfoMenu.CityInfoMenuItemInfo> GetMenuInfos(bool hasPlayer, RelationType rltType, bool isBattle)
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> result = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        result.Clear();

        string hint = string.Empty;
        bool isEnable = (uint)App.ProxyMgr.PlayerProxy.player.level >= _needPlayerLevel;
        if (!isEnable)
        {
            Dictionary<string, object> hintParams = new Dictionary<string, object>();
            hintParams.Add("player_level", _needPlayerLevel);
            hint = DI18n.T("dialog.resource_tile.level_limit", hintParams);
        }

        if (!hasPlayer)
        {
            result.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.gather", "icon_btn_collect", null, OnAttack, null, isEnable, null, hint, null));
        }
        else
        {
            switch (rltType)
            {
                case RelationType.my:
                    {
                        result.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.return", "icon_btn_recall", null, OnCallBack, null, !isBattle, null, string.Empty, null));
                    }
                    break;
                case RelationType.guild:
                    {
                        string ifReason = DI18n.T("dialog.gather.alliance_member_is_gathering");
                        result.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.gather", "icon_btn_collect", null, OnAttack, null, false, null, ifReason, null));
                    }
                    break;
                case RelationType.camp:
                case RelationType.otherCamp:
                    {
                        // A non-empty reason from AbleToSpy disables scouting and becomes its
                        // hint; otherwise a positive cost is shown, and later costs arrive through
                        // OnCostGot.
                        _spyMenuItemInfo = new CityInfoMenu.CityInfoMenuItemInfo("button.scout", "icon_btn_entercity", null, OnScout, null, true, null, string.Empty, null);
                        string ifReason = App.ProxyMgr.MarchProxy.AbleToSpy((uint)c.x, (uint)c.y);
                        if (!string.IsNullOrEmpty(ifReason))
                        {
                            _spyMenuItemInfo.isEnabled = false;
                            _spyMenuItemInfo.hint = ifReason;
                        }
                        else
                        {
                            int cost = App.ProxyMgr.MarchProxy.GetSpyCost((uint)c.x, (uint)c.y);
                            if (cost > 0)
                                _spyMenuItemInfo.costValue = cost;
                        }
                        result.Add(_spyMenuItemInfo);
                        result.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttack, null, isEnable, null, hint, null));
                    }
                    break;
            }
        }

        if (isBattle)
        {
            result.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked, null, true, null, string.Empty, null));
        }
        return result;
    }

    /// <summary>
    /// Clears the map highlight on this coordinate if a map view is still present.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
        if (MapView.Current != null)
        {
            MapView.Current.HideHighlight(c);
        }
    }

    private void OnTileMarchesUpdated(object param)
    {
        UpdateState();
    }

    /// <summary>
    /// Recomputes the classification from current tile data. The panel closes if the resource is
    /// gone or the classification changed, because its menu and labels were built for the old
    /// state.
    /// </summary>
    private void UpdateState()
    {
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (td == null || td.resourceData == null)
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            return;
        }

        eShowStatus newStatus;
        bool isInBattle = App.ProxyMgr.MarchProxy.IsInBattle(c);
        if (td.resourceData.owner != null)
        {
            if (TempRelationFunc.GetRelation(td.resourceData.owner.playerId, td.resourceData.owner.allianceId, td.resourceData.owner.playerCamp) == RelationType.my)
            {
                newStatus = isInBattle ? eShowStatus.eSS_OwnMyInBattle : eShowStatus.eSS_OwnMy;
            }
            else
            {
                newStatus = isInBattle ? eShowStatus.eSS_OwnOtherInBattle : eShowStatus.eSS_OwnOther;
            }
        }
        else
        {
            newStatus = eShowStatus.eSS_NoPlayer;
        }

        if (_curStatus != newStatus)
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
        }
        _curStatus = newStatus;
    }

    private void OnMapDataRefresh(object param)
    {
        UpdateState();
    }

    /// <summary>
    /// Raises the march team navigation menu with the current team's slot as default, or -1 when
    /// there is no team. Return2Console is an iterator, so it refreshes _playerTeam only when the
    /// receiver enumerates it.
    /// </summary>
    private void OpenSquadMenu()
    {
        ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest req = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        req.needShowTween = true;
        req.getDefaultPositionHandler = () =>
            {
                return _playerTeam != null ? (int)_playerTeam.position : -1;
            };
        req.resumeHandler = Return2Console();
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, req);
    }

    /// <summary>
    /// Stores the path length before the view and team checks, so a later team selection can
    /// compute march time without a new path. For example, a 12-coordinate path sets _distance to
    /// 12 and shows the march time for 12 with the current team.
    /// </summary>
    public void CalcPathDone(List<Coord> coords, string key)
    {
        _distance = coords.Count();
        if (View == null)
        {
            return;
        }
        if (_playerTeam == null)
        {
            return;
        }
        View.SetMarchTime(App.ProxyMgr.MarchTeamProxy.GetMarchTime(_distance, _playerTeam, MarchType.MINING_MARCH, proto_structs.MarchSubType.RES_GATHER_MARCH, Utils.IsMyCamp(c)));
    }

    private IEnumerator Return2Console()
    {
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        yield break;
    }

    /// <summary>
    /// Expects a Tupple of the team slot position and a selected flag.
    /// </summary>
    private void OnMarchTeamSelected(object param)
    {
        Tupple<uint, bool> bp = param as Tupple<uint, bool>;
        OnSelectTeam(bp.Item1, bp.Item2);
    }

    /// <summary>
    /// Re-enables click-to-close after OnOpen disabled it, lowers the team menu, closes sub-menus
    /// and clears the march time label.
    /// </summary>
    private void OnBeforeRemove(object param)
    {
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu, null);
        App.EventMgr.Post(EventId.CloseAllSubMenus, null);

        View.SetMarchTime(string.Empty);
    }

    /// <summary>
    /// Path length from CalcPathDone; it is -1 until a path arrives, and while it is -1 team
    /// selection leaves march time alone.
    /// </summary>
    long _distance = -1;
    /// <summary>
    /// Deselection clears the team and hides march time. Selection looks up the team at that slot
    /// and refreshes gather speed, and also march time once a path length is known.
    /// </summary>
    private void OnSelectTeam(uint pos, bool selected)
    {
        if (!selected)
        {
            _playerTeam = null;
            OnClearSelectTeam();
            return;
        }
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(pos, null);
        SetGatherSpeedInfo();
        if (_distance != -1)
        {
            View.SetMarchTime(App.ProxyMgr.MarchTeamProxy.GetMarchTime(_distance, _playerTeam, MarchType.MINING_MARCH, proto_structs.MarchSubType.RES_GATHER_MARCH, Utils.IsMyCamp(c)));
        }
    }

    private void OnClearSelectTeam()
    {
        View.HideMarchTime();
        SetGatherSpeedInfo();
    }

    // 选择了无人占领的采集点，更改采集速度时调用
    private void SetGatherSpeedInfo()
    {
        // 假如已被占领
        if (_curStatus != 0)
        {
            return;
        }
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (td == null)
        {
            return;
        }
        if (td.resourceData == null)
        {
            return;
        }

        SetGatherSpeed(td.resourceData, _playerTeam);
    }

    /// <summary>
    /// Shows the base collect speed plus the extra from the team's gather speed effect and, inside
    /// the player's territory, the territory buff from the parameter table. Extra = ceiling(speed ×
    /// (1 + bonus)) − speed: speed 100 with bonus 0.25 gives 25, and with bonus 0.123 gives 113 −
    /// 100 = 13. A missing table row leaves the view unchanged.
    /// </summary>
    private void SetGatherSpeed(MapResource _resourceData, MarchTeam team)
    {
        GDSKit.resource_tile data = App.GDSMgr.Getresource_tile(MapProxy.getMapResourceKey(_resourceData.resourceType), (int)_resourceData.resourceLevel);
        if (data == null)
        {
            return;
        }
        double bonus = team != null ? team.gatherSpeedEffect : 0.0;
        if (App.ProxyMgr.MapProxy.territoryData.IsTileInMyTerritory(c))
        {
            string ifBonus = GDSKit.parameter.GetInstance("territory_gather_speed_buff").parameter_value;
            double ifBonusValue = Convert.ToDouble(ifBonus);
            bonus += ifBonusValue;
        }
        int addSpeed = (int)Math.Ceiling(data.collect_speed * (1.0 + bonus)) - data.collect_speed;
        View.SetGatherSpeed(data.collect_speed, addSpeed);
    }

    /// <summary>
    /// The player's own id opens their info dialog, and any other id opens the operations dialog
    /// for that player; the panel closes in both cases.
    /// </summary>
    private void OnPlayerClicked(string playerId)
    {
        if (App.ProxyMgr.PlayerProxy.playerId == playerId)
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.player.id, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    /// <summary>
    /// Packs the coordinate as x × 10000 + y into the share id, so (123, 45) becomes 1230045, and
    /// opens the chat share dialog with it.
    /// </summary>
    private void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        ChatShareInfo info = new ChatShareInfo();
        info.shareId = (c.x * 10000 + c.y).ToString();
        info.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_COORD, info), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
