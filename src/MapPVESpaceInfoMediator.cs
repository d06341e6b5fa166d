/*
 * Drives the info popup for a PVE map tile and ties it to the march-team navigation menu, so the
 * player can pick a squad before attacking. OnOpen reads the tile, disables click-to-close, raises
 * the squad menu, and loads the enemy team and configuration under the key "pvetile" plus the
 * tile's PVE level. _playerTeam is shared state: it starts as the available team and is then
 * replaced by selection, refresh and resume events. The attack handler passes the current value of
 * _playerTeam to the squad dialog. The CityInfoViewBeforeRemove listener undoes the menu and
 * click-close changes, and OnRemove clears the tile highlight.
 */
using System.Collections;
using System.Collections.Generic;

public class MapPVESpaceInfoMediator : Mediator<MapPVESpaceInfoView>
{
    MapTileVO _mapTileVO;
    proto_structs.MarchTeam _playerTeam;
    proto_structs.MarchTeam _pvePointTeam;
    long _distance = -1;

    public MapPVESpaceInfoMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.MarchTeamSelected, OnMarchTeamSelected);
        AddListener(EventId.CityInfoViewBeforeRemove, OnBeforeRemove);
        AddListener(EventId.MarchTeamsReceived, OnMarchTeamReceived);

        View.hdlOnShareCoordClicked = OnShareCoordClicked;

        View.hdlBookMarkClick = () =>
        {
            if (_mapTileVO == null)
            {
                return;
            }
            App.GUIMgr.MainChrome.CloseCityInfoView();
            proto_structs.Bookmark bookmark = BookmarkProxy.GenerateBookMark(_mapTileVO.coord);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, bookmark }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };

        View.Init();
    }

    public override void OnOpen(System.Object param)
    {
        object[] ps = param as object[];

        // As in the open-tile popup, the second element of the object array carries the MapTileVO.
        _mapTileVO = (MapTileVO)ps[1];

        App.EventMgr.Post(EventId.EnableClickCloseAction, false);

        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();

        OpenSquadMenu();

        // For pveLevel 3 the key is "pvetile3", and the same key selects both the enemy team and
        // the configuration row.
        string key = "pvetile" + _mapTileVO.pveLevel;

        _pvePointTeam = App.ProxyMgr.MarchTeamProxy.GetPVEEnemyTeam(_mapTileVO.type, key, _mapTileVO.coord.x, _mapTileVO.coord.y, _mapTileVO.pveLevel);
        GDSKit.pve_configuration config = App.GDSMgr.Getpve_configuration(key);

        List<DropItemVO> drops = GetPVEDrops(config);
        View.SetPveData(_mapTileVO.coord.ToString(), key, _pvePointTeam.power, config, drops);
        View.SetMenuItemInfos(CreateMenuItemInfos());
    }

    void OnBeforeRemove(object param)
    {
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu);
        App.EventMgr.Post(EventId.CloseAllSubMenus);
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
    }

    public override void OnRemove()
    {
        if (MapView.Current != null)
        {
            MapView.Current.HideHighlight(_mapTileVO.coord);
        }
        base.OnRemove();
    }

    private List<CityInfoMenu.CityInfoMenuItemInfo> CreateMenuItemInfos()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();

        // Attack is always listed; spectate is added only while a battle is running at this
        // coordinate.
        menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, "MapPVESpaceInfoViewAttackButton"));
        if (App.ProxyMgr.MarchProxy.IsInBattle(_mapTileVO.coord))
        {
            menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked));
        }
        return menuItemInfos;
    }

    private void OpenSquadMenu()
    {
        ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest request = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        request.needShowTween = true;
        // The default squad slot is the held team's position, or -1 when no team is held.
        request.getDefaultPositionHandler = () =>
        {
            if (_playerTeam != null)
            {
                return (int)_playerTeam.position;
            }
            return -1;
        };
        // ReturnToConsole is an iterator, so calling it here only creates the enumerator. Its
        // body, which re-reads the available team, runs when the enumerator is first advanced.
        request.resumeHandler = ReturnToConsole();
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, request);
    }

    private void OnMarchTeamSelected(object param)
    {
        Tupple<uint, bool> tupple = param as Tupple<uint, bool>;
        // Item1 is a team position and Item2 says whether it is selected; a deselect clears
        // _playerTeam.
        if (!tupple.Item2)
        {
            _playerTeam = null;
            return;
        }

        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(tupple.Item1);
    }

    private IEnumerator ReturnToConsole()
    {
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        yield break;
    }

    public IEnumerator ReturnToMenu()
    {
        App.EventMgr.Post(EventId.OpenNGUIEventListener, true);
        App.GUIMgr.MainChrome.ResumeFromHide();
        yield break;
    }

    public List<DropItemVO> GetPVEDrops(GDSKit.pve_configuration config)
    {
        MarchTeamProxy pve = App.ProxyMgr.MarchTeamProxy;
        List<DropItemVO> result = new List<DropItemVO>();
        DropItemVO vo = null;
        // Reads the four display icon slots in order and keeps only those that parse, so the list
        // holds zero to four drops.
        vo = pve.ParsePveDrop(config.display_icon1);
        if (vo != null)
        {
            result.Add(vo);
        }
        vo = pve.ParsePveDrop(config.display_icon2);
        if (vo != null)
        {
            result.Add(vo);
        }
        vo = pve.ParsePveDrop(config.display_icon3);
        if (vo != null)
        {
            result.Add(vo);
        }
        vo = pve.ParsePveDrop(config.display_icon4);
        if (vo != null)
        {
            result.Add(vo);
        }
        return result;
    }

    private void OnMarchTeamReceived(object param)
    {
        if (_playerTeam == null)
        {
            return;
        }
        // Replaces the held team with the fresh object of the same id once new team data arrives.
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(_playerTeam.marchTeamId);
    }

    private void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        proto_structs.ChatShareInfo info = new proto_structs.ChatShareInfo();
        // Same packing as the open-tile share, e.g. x=12, y=345 gives "120345".
        info.shareId = (_mapTileVO.coord.x * 10000 + _mapTileVO.coord.y).ToString();
        info.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>(proto_structs.ChatMsgType.SHARE_COORD, info), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(_mapTileVO.coord);
    }

    private void OnAttackClicked()
    {
        // Disables the event listener and hides the chrome while the squad dialog is open.
        // ReturnToMenu, passed to OpenDialog, re-enables the listener and resumes the chrome once
        // it is iterated. _playerTeam is passed as it stands, so it can be null after a deselect.
        App.EventMgr.Post(EventId.OpenNGUIEventListener, false);
        App.GUIMgr.MainChrome.HideInclude(new List<System.Type> { typeof(CityInfoMenu) });
        object[] param = new object[] { SquadInfoType.Pve, _playerTeam, _mapTileVO };
        App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo, param, null, ReturnToMenu());
    }

}
