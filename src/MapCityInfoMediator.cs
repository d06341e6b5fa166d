/*
 * Drives the map popup for a tapped city tile. OnOpen reads the coordinate, city data and optional
 * mass march id, and UpdateData fills the view and builds the action menu according to whether the
 * city is the player's own, an ally's or another player's. For other cities it also picks a march
 * team, raises the squad menu and requests a path. CalcPathDone stores that path's length in
 * _distance, and SetMarchTime turns it into march times on the menu items. Menu callbacks close
 * the view, set closeing so later refreshes skip rebuilding, and send march, spy, transport or
 * dialog requests.
 */
using System.Collections.Generic;
using proto_structs;

public class MapCityInfoMediator : Mediator<MapCityInfoView>
{
    /// <summary>
    /// Coordinate of the city shown; set in OnOpen and used by every action, by path finding and by
    /// the highlight removal in OnRemove.
    /// </summary>
    public Coord c;
    /// <summary>
    /// Team whose march time is shown and which attack, reinforce, mass and join send; replaced by
    /// squad selection events and set to null when a slot is deselected.
    /// </summary>
    private MarchTeam _playerTeam;
    
    private string _playerIcon;
    private string _playerName;
    private string _playerId;
    /// <summary>
    /// Target city level, compared with the player's own fortress level in ShowCampPrompt.
    /// </summary>
    private int _playerCityLevel;
    /// <summary>
    /// Target camp; only a target in the player's own camp triggers the confirm dialog in
    /// ShowCampPrompt.
    /// </summary>
    private CampType _playerCamp;

    /// <summary>
    /// Id of a mass march gathering on this city; when non-empty and the city is allied, a
    /// join-mass entry is offered.
    /// </summary>
    private string _massMarchId;

    /// <summary>
    /// Path length as a coordinate count from CalcPathDone; -1 means no path has arrived yet, which
    /// makes SetMarchTime return early and lets join-mass skip its lateness check.
    /// </summary>
    private long _distance = -1;

    /// <summary>
    /// Kept so SetMarchTime can update these entries' descriptions in place once the path is known;
    /// each stays null until UpdateData creates it.
    /// </summary>
    CityInfoMenu.CityInfoMenuItemInfo _reinforceMenuItem;
    CityInfoMenu.CityInfoMenuItemInfo _joinMassMenuItem;
    CityInfoMenu.CityInfoMenuItemInfo _createMassMenuItem;
    CityInfoMenu.CityInfoMenuItemInfo _attackMenuItem;

    public MapCityInfoMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.MapDataReceived, OnMapDataRefresh);
        AddListener(EventId.MarchTeamSelected, OnMarchTeamSelected);

        AddListener(EventId.CityInfoViewBeforeRemove, OnBeforeRemove);
        // Refreshes the flag countdown on every heartbeat, but only after UpdateData has run,
        // since the view reads the city data it was given in SetInfo.
        AddListener(EventId.HeartBeat, (param) =>{
            if (mHasInit)
            {
                View.UpdateCapturedInfo();
            }
        });

        View.hdlOnPlyerIconClicked = OnPlayerIconClicked;
        View.hdlOnShareCoordClicked = OnShareCoordClicked;

        // The view asks this whether to offer battle watching for this tile.
        View.willShowWatchDele = () => {
            return App.ProxyMgr.MarchProxy.IsInBattle(c);
        };
        // Closes the popup first, then opens the bookmark editor in create mode with a bookmark
        // generated for this coordinate.
        View.hdlBookMarkClicked = ()=>{
            App.GUIMgr.MainChrome.CloseCityInfoView();
            var bookmark = BookmarkProxy.GenerateBookMark(c);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bookmark }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
    }

    public override void OnRemove()
    {
        // The map view may already be gone, so the highlight at c is only cleared when one exists.
        if (MapView.Current)
        {
            MapView.Current.HideHighlight(c);
        }
        base.OnRemove();
    }
    /// <summary>
    /// Undoes the chrome changes UpdateData makes for foreign cities: re-enables click-to-close,
    /// which it disabled, and lowers the squad menu raised by OpenSquadMenu.
    /// </summary>
    private void OnBeforeRemove(object param)
    {
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu);
        App.EventMgr.Post(EventId.CloseAllSubMenus);
    }

    /// <summary>
    /// On each map data update the popup is rebuilt from the fresh tile; if the tile no longer
    /// holds a city and data had already been shown, the popup closes instead.
    /// </summary>
    private void OnMapDataRefresh(object param)
    {
        TileData td = App.ProxyMgr.MapProxy.GetTileData(c);
        if (td == null || td.cityData == null)
        {
            if (mHasInit)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }
        }
        else
        {
            UpdateData(td.cityData);
        }
    }

    /// <summary>
    /// param is an object array: element 1 the Coord, element 2 the MapCity (may be null), element
    /// 3 the mass march id (may be null); element 0 is not read here.
    /// </summary>
    public override void OnOpen(object param)
    {
        // Clears the flag a previous action may have left set, so this opening's data is drawn.
        closeing = false;

        object[] p = param as object[];
        c = (Coord)p[1];
        MapCity mapInfo = p[2] as MapCity;
        _massMarchId = p[3] as string;
        // Without city data only the coordinate is shown; a later MapDataReceived event can still
        // fill the rest through OnMapDataRefresh.
        if (mapInfo == null)
        {
            View.ClearData();
            View.SetStaticData(c.ToString());
        }
        else
        {
            UpdateData(mapInfo);
        }
    }

    /// <summary>
    /// Set by actions that close the popup; from then on UpdateData still sets mHasInit but stops
    /// refreshing fields and menus.
    /// </summary>
    private bool closeing = false;
    /// <summary>
    /// True once any city data has arrived; gates the heartbeat refresh and the auto-close in
    /// OnMapDataRefresh.
    /// </summary>
    private bool mHasInit;

    /// <summary>
    /// Copies the target's identity fields, assembles the menu list and hands it to the view; for
    /// another player's city it then starts the path request whose callback fills in march times.
    /// </summary>
    private void UpdateData(MapCity mapCity)
    {
        mHasInit = true;
        if (closeing)
        {
            return;
        }
        _playerName = mapCity.playerName;
        _playerIcon = mapCity.playerIcon;
        _playerId = mapCity.playerId;
        _playerCityLevel = (int)mapCity.cityLevel;
        _playerCamp = mapCity.camp;

        Coord cityCoord = App.ProxyMgr.CityProxy.city.Coord();
        // The player's own city gets only the enter-city entry; march entries and path finding are
        // only for other cities.
        bool isSelf = cityCoord == c;
        List<CityInfoMenu.CityInfoMenuItemInfo> menuInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        bool calcPath = false;
        if (!isSelf)
        {
            calcPath = true;
            // Disabled here and re-enabled in OnBeforeRemove, so the popup does not close on
            // outside clicks while the squad menu is up.
            App.EventMgr.Post(EventId.EnableClickCloseAction, false);
            // Default team for march times and actions; the squad menu can swap it later through
            // OnMarchTeamSelected.
            _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
            OpenSquadMenu();

            // Allied cities get transport and reinforce, plus join mass when a mass march id came
            // with OnOpen.
            if (App.ProxyMgr.AllianceProxy.IsSameAlliance(mapCity.allianceId))
            {
                menuInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.transport", "icon_btn_transport", null, onTransportClicked, null, true, null, string.Empty));
                _reinforceMenuItem = new CityInfoMenu.CityInfoMenuItemInfo("button.reinforcement", "icon_btn_reinforce", null, onAidClicked, null, true, null, string.Empty);
                menuInfos.Add(_reinforceMenuItem);
                if (!string.IsNullOrEmpty(_massMarchId))
                {
                    _joinMassMenuItem = new CityInfoMenu.CityInfoMenuItemInfo("button.JoinMass", "icon_btn_joinmass", null, OnJoinMassClicked, null, true, null, string.Empty);
                    menuInfos.Add(_joinMassMenuItem);
                }
            }
            else
            {
                CityInfoMenu.CityInfoMenuItemInfo spyMenu = new CityInfoMenu.CityInfoMenuItemInfo("button.scout", "icon_btn_scout", null, OnSpyClicked, null, true, null, string.Empty);
                // A non-empty string from AbleToSpy is the reason scouting is refused and becomes
                // the disabled entry's hint; otherwise a positive cost is shown on the entry.
                string ableSpyReason = App.ProxyMgr.MarchProxy.AbleToSpy((uint)c.x, (uint)c.y);
                if (!string.IsNullOrEmpty(ableSpyReason))
                {
                    spyMenu.isEnabled = false;
                    spyMenu.hint = ableSpyReason;
                }
                else
                {
                    int scoutCost = App.ProxyMgr.MarchProxy.GetSpyCost((uint)c.x, (uint)c.y);
                    if (scoutCost > 0)
                    {
                        spyMenu.costValue = scoutCost;
                    }
                }
                menuInfos.Add(spyMenu);

                bool attackAble = true;
                string hint = string.Empty;
                // A protection end later than server time disables attack, e.g. defenseUntil 5000
                // against time 4000; the same hint is reused for the mass entry below.
                if (mapCity.defenseUntil > System.Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime))
                {
                    attackAble = false;
                    hint = DI18n.T("popup.target_city_protected");
                }
                _attackMenuItem = new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, null, attackAble, null, hint);
                menuInfos.Add(_attackMenuItem);
                // Mass March
                if (App.ProxyMgr.AllianceProxy.HasAlliance())
                {
                    _createMassMenuItem = new CityInfoMenu.CityInfoMenuItemInfo("button.mass", "icon_btn_massatk", null, OnMassClicked, null, true, null, string.Empty);
                    if (!attackAble)
                    {
                        _createMassMenuItem.isEnabled = false;
                        _createMassMenuItem.hint = hint;
                    }
                    else if (mapCity.playerLevel < App.ProxyMgr.MarchProxy.MassedAblePlayerLevel && string.IsNullOrEmpty(mapCity.allianceId))
                    {
                        _createMassMenuItem.isEnabled = false;
                        _createMassMenuItem.hint = DI18n.T("popup.can_be_mass_need_player_level", new Dictionary<string, object> { { "target_level", App.ProxyMgr.MarchProxy.MassedAblePlayerLevel.ToString() } });
                    }
                    menuInfos.Add(_createMassMenuItem);
                }
            }
        }
        else
        {
            menuInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.enter", "icon_btn_entercity", null, OnEnterCityClicked, "EnterCity", true, null, string.Empty));
        }

        // Watch battle is added for any city, own or not, while a battle is running at c.
        if (App.ProxyMgr.MarchProxy.IsInBattle(c))
        {
            menuInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked, null, true, null, string.Empty));
        }

        // The view gets the menu list before path finding starts, so the stored items are already
        // shown when CalcPathDone updates them.
        View.SetInfo(c.ToString(), mapCity.cityLevel, mapCity, isSelf, menuInfos);
        if (calcPath)
        {
            // The path starts at the player's city unless the team is not idle and is stationed at
            // a stronghold, in which case it starts from that team's march destination.
            Coord src = cityCoord;
            if (_playerTeam != null && _playerTeam.status != MarchTeamStatus.TEAM_IDLE)
            {
                bool canStrongHoldAttack = App.ProxyMgr.AllianceTerritoryProxy.CheckIsStrongHoldStation(_playerTeam);
                if (canStrongHoldAttack)
                {
                    var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (march!= null)
                    {
                        src = march.dst;
                    }
                }
            }
            App.ProxyMgr.MapProxy.StartCalcNewPath(src, c, CalcPathDone);
        }
    }

    /// <summary>
    /// Callback of StartCalcNewPath; the distance is stored even when no team or view is present,
    /// so a later selection or the join-mass check can still use it.
    /// </summary>
    public void CalcPathDone(List<Coord> coords, string key)
    {
        _distance = coords.Count;
        if (View == null)
            return;
        if (_playerTeam == null)
            return;
        SetMarchTime();
    }

    /// <summary>
    /// Builds one march time text from the attack march type and writes it into each stored menu
    /// item that exists; with no team the text is null, which blanks those descriptions.
    /// </summary>
    private void SetMarchTime()
    {
        if (_distance < 0)
            return;
        string attackTimeText = null;
        if (_playerTeam != null)
        {
            attackTimeText = DI18n.T("common.march_time") + TimeFormatter.FormatH2M2S2Trim(GetMarchTime(MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH), -1);
        }
        if (_reinforceMenuItem != null)
        {
            _reinforceMenuItem.menuDesc = attackTimeText;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_reinforceMenuItem);
        }
        if (_attackMenuItem != null)
        {
            _attackMenuItem.menuDesc = attackTimeText;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_attackMenuItem);
        }
        if (_createMassMenuItem != null)
        {
            _createMassMenuItem.menuDesc = attackTimeText;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_createMassMenuItem);
        }
        if (_joinMassMenuItem != null)
        {
            _joinMassMenuItem.menuDesc = attackTimeText;
            App.GUIMgr.MainChrome.cityInfoMenu.UpdateOneMenuItemInfo(_joinMassMenuItem);
        }
    }

    /// <summary>
    /// Seconds to cover _distance for the current team, with whether c lies in the player's camp
    /// passed to the proxy.
    /// </summary>
    private int GetMarchTime(MarchType marchType, MarchSubType marchSubType)
    {
        return App.ProxyMgr.MarchTeamProxy.GetMarchTimeSecond(_distance, _playerTeam, marchType, marchSubType, Utils.IsMyCamp(c));
    }

    /// <summary>
    /// The event payload is the squad slot position and whether that slot became selected.
    /// </summary>
    private void OnMarchTeamSelected(object param)
    {
        Tupple<uint, bool> data = param as Tupple<uint, bool>;
        SetMarchTime(data.Item1, data.Item2);
    }

    /// <summary>
    /// Raises the squad menu with the current team's slot as its default position, or -1 when there
    /// is no team.
    /// </summary>
    private void OpenSquadMenu()
    {
        ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest data = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        data.needShowTween = true;
        data.getDefaultPositionHandler = () =>
        {
            if (_playerTeam != null)
            {
                return (int)_playerTeam.position;
            }
            return -1;
        };
        // ReturnToConsole is an iterator, so this only creates the enumerator; its team refresh
        // runs when the menu iterates it.
        data.resumeHandler = ReturnToConsole();
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, data);
    }

    /// <summary>
    /// A deselect clears the team and blanks march times; a select takes the team at that slot and
    /// recomputes them.
    /// </summary>
    private void SetMarchTime(uint pos, bool selected)
    {
        if (!selected)
        {
            _playerTeam = null;
            SetMarchTime();
            return;
        }
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(pos);
        SetMarchTime();
    }

    /// <summary>
    /// The body runs lazily on the first MoveNext and restores the default available team.
    /// </summary>
    System.Collections.IEnumerator ReturnToConsole()
    {
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        yield break;
    }

    /// <summary>
    /// Runs doAction directly for targets in other camps; for the player's own camp it first shows
    /// a confirm dialog whose text depends on how far the player's fortress level exceeds the
    /// target's.
    /// </summary>
    private void ShowCampPrompt(System.Action doAction)
    {
        if (_playerCamp == App.ProxyMgr.PlayerProxy.player.campType)
        {
            string hint = string.Empty;
            uint myCityLevel = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Fortress.ToString()).level;
            // Example: fortress level 20 and target 12 give delta 8; if the two parameters parse
            // to 5 and 10, 8 is above 5 and at most 10, so case2 text is chosen. A parameter that
            // fails to parse stays 0.
            int delta = (int)myCityLevel - _playerCityLevel;
            int delta5 = 0;
            int delta10 = 0;
            int.TryParse(GDSKit.parameter.GetInstance("rob_protection_castle_deltalv_5").parameter_value, out delta5);
            int.TryParse(GDSKit.parameter.GetInstance("rob_protection_castle_deltalv_10").parameter_value, out delta10);
            if (delta <= delta5)
            {
                hint = DI18n.T("popup.rob_protection.case1");
            }
            else if (delta <= delta10)
            {
                hint = DI18n.T("popup.rob_protection.case2");
            }
            else
            {
                hint = DI18n.T("popup.rob_protection.case3");
            }
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(hint, () =>
            {
                doAction();
            }));
        }
        else
        {
            doAction();
        }
    }

    /// <summary>
    /// Closes the popup and marks closing before the camp prompt, so the popup is gone even if that
    /// dialog is cancelled.
    /// </summary>
    private void OnAttackClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        System.Action doAttack = () => {
            // The team check runs only once the camp prompt has passed.
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                MarchStartPositionType positionType = MarchStartPositionType.POSITION_CITY;
                Coord src = c;
                // Idle teams start at the player's city; others start as from a stronghold, at
                // their march destination, or at the city when no march is found.
                if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
                {
                    positionType = MarchStartPositionType.POSITION_CITY;
                    src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    positionType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                    var tmpMarch = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (tmpMarch == null)
                    {
                        src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        src = tmpMarch.dst;
                    }
                }
                App.ProxyMgr.MarchProxy.RequestAttackCityMarch(src, c, _playerTeam.marchTeamId, positionType);
            }
        };
        ShowCampPrompt(doAttack);
    }


    /// <summary>
    /// Unlike attack, the team check comes first and the popup stays open until the join is carried
    /// out.
    /// </summary>
    private void OnJoinMassClicked()
    {
        if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
        {
            System.Action doJoin = () => {
                App.GUIMgr.MainChrome.CloseCityInfoView();
                closeing = true;

                MarchStartPositionType positionType = MarchStartPositionType.POSITION_CITY;
                Coord src = c;
                if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
                {
                    positionType = MarchStartPositionType.POSITION_CITY;
                    src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    positionType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                    var tmpMarch = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                    if (tmpMarch == null)
                    {
                        src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                    }
                    else
                    {
                        src = tmpMarch.dst;
                    }
                }

                App.ProxyMgr.MarchProxy.RequestJoinMassMarch(src, _playerTeam.marchTeamId, _massMarchId, positionType);
            };
            var join = App.ProxyMgr.MarchProxy.GetMassMarchInfo(_massMarchId);
            // The join is dropped without a message unless the mass is still in its waiting state.
            if (join == null || join.marchStatus != MarchStatus.MARCH_STATUS_WAIT_MASS)
            {
                return;
            }
            // Without a path length the arrival time can't be estimated, so the join goes ahead
            // unchecked.
            if (_distance < 0)
            {
                doJoin();
            }
            else
            {
                var marchSeconds = GetMarchTime(MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH);
                // Example: server time 1000 and a 300-second march give arrival 1300; with endAt
                // 1200 the player is asked to confirm joining late.
                var arrivalSeconds = App.ProxyMgr.ApplicationProxy.CurrentServerTime + (ulong)marchSeconds;
                if (arrivalSeconds > join.jobParams.endAt)
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.mass.participant_will_late"),
                        () => { doJoin(); }));
                }
                else
                {
                    doJoin();
                }
            }
        }
    }

    /// <summary>
    /// After the camp prompt this opens the mass time dialog for this target and team; no march
    /// request is sent from here.
    /// </summary>
    private void OnMassClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        System.Action doMass = () => {
            if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
            {
                App.GUIMgr.OpenDialog(GUIDialogId.MassTimeSelect, new Tupple<Coord, string>(c, _playerTeam.marchTeamId));
            }
        };
        ShowCampPrompt(doMass);
    }

    /// <summary>
    /// Reinforcement uses the same start-position rule as attack but skips the camp prompt.
    /// </summary>
    private void onAidClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        if (App.ProxyMgr.MarchTeamProxy.CanMarchWithConfirmation(_playerTeam))
        {
            MarchStartPositionType positionType = MarchStartPositionType.POSITION_CITY;
            Coord src = c;
            if (_playerTeam.status == MarchTeamStatus.TEAM_IDLE)
            {
                positionType = MarchStartPositionType.POSITION_CITY;
                src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
            }
            else
            {
                positionType = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                var tmpMarch = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(_playerTeam.marchTeamId);
                if (tmpMarch == null)
                {
                    src = new Coord((int)App.ProxyMgr.CityProxy.city.x, (int)App.ProxyMgr.CityProxy.city.y);
                }
                else
                {
                    src = tmpMarch.dst;
                }
            }

            App.ProxyMgr.MarchProxy.RequestReinforceMarch(src, c, _playerTeam.marchTeamId, positionType);
        }
    }

    /// <summary>
    /// Passes the target's name, icon and coordinate to the transport dialog.
    /// </summary>
    private void onTransportClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        RpPlayerInfo playerInfo = new RpPlayerInfo();
        playerInfo.playerName = _playerName;
        playerInfo.playerIcon = _playerIcon;
        playerInfo.cityX = (uint)c.x;
        playerInfo.cityY = (uint)c.y;
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceTransport, playerInfo);
    }

    private void OnBookmarkClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, c);
    }

    private void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(c);
    }

    private void OnEnterCityClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        GameUtils.SwitchToCityScene();
    }

    /// <summary>
    /// Reads the player id from the current tile rather than _playerId, and sends nothing if the
    /// tile no longer holds a city.
    /// </summary>
    private void OnSpyClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        TileData tileData = App.ProxyMgr.MapProxy.GetTileData(c);
        if (tileData != null && tileData.cityData != null)
        {
            App.ProxyMgr.MarchProxy.RequestSpy((uint)c.x, (uint)c.y, tileData.cityData.playerId);
        }
    }

    private void OnPlayerIconClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        // Opens the own profile when the city belongs to the player, otherwise the other player's
        // info dialog.
        App.GUIMgr.OpenDialog(App.ProxyMgr.PlayerProxy.playerId == _playerId ? GUIDialogId.PlayerProfile : GUIDialogId.PlayerInfo, _playerId);
    }

    private void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        closeing = true;
        ChatShareInfo shareInfo = new ChatShareInfo();
        // The coordinate is packed as x*10000+y, e.g. (123, 45) becomes "1230045".
        shareInfo.shareId = (c.x * 10000 + c.y).ToString();
        shareInfo.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_COORD, shareInfo));
    }
}
