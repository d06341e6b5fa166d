/*
 * Drives the info panel for a super PVE map tile and listens for march team, sweep and
 * attack-count events. On open it reads the tile from the param array, picks an available player
 * team and raises the squad nav menu. It then fills the view with enemy power, level configuration
 * and drop icons. The level key, "super_pvetile" followed by the tile's pveLevel, selects the
 * configuration in several handlers. _playerTeam is kept current by selection and team-list events
 * and is passed to the squad dialog on attack. Menu items depend on raid progress and unlock
 * level, and sweep clicks lead to a request or to VIP or purchase dialogs depending on remaining
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using proto_structs;
using GDSKit;

public class MapSuperPVESpaceInfoMediator : Mediator<MapSuperPVESpaceInfoView>
{
	/// <summary>
	/// The tile the panel was opened for. It is set in OnOpen and read by most handlers, so they
	/// rely on OnOpen having run.
	/// </summary>
	private MapTileVO _mapTileVO;
	private MarchTeam _playerTeam;
    private MarchTeam _pvePointTeam;
    private long _distance = -1;

	public MapSuperPVESpaceInfoMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.MarchTeamSelected, OnMarchTeamSelected);
		AddListener(EventId.CityInfoViewBeforeRemove, OnBeforeRemove);

		AddListener(EventId.MarchTeamsReceived, OnMarchTeamReceived);
        AddListener(EventId.PveSweepReceived, OnSweepResultReceived);

        AddListener(EventId.SuperPveLeftAttackTImesUpdated, OnAttackTimesUpdated);

		// Handlers are assigned before View.Init runs.
		View.hdlOnShareCoordClicked = OnShareCoordClicked; 
		//Bookmark edit
		View.hdlBookMarkClick = delegate 
		{
			// Clicks that arrive before a tile is known are ignored.
			if (_mapTileVO == null)
				return;
			App.GUIMgr.MainChrome.CloseCityInfoView();
			Bookmark bmk = BookmarkProxy.GenerateBookMark(_mapTileVO.coord);
			object[] param = {BookmarkProxy.BookMarkEditMode.Create, bmk};
			App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, param, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
		};

		View.hdlBuySuperPveAttackTimes = OnBtnBuySuperPveAttackTimesClicked;

		View.Init();
	}

	public override void OnOpen(object param)
	{
		var paramList = param as object[];
		// The param must be an object array with the tile at index 1.
		_mapTileVO = (MapTileVO)paramList[1];

        // Turns off click-to-close while the panel is open; OnBeforeRemove posts true to turn it
        // back on.
        App.EventMgr.Post(EventId.EnableClickCloseAction, false);

		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();

		OpenSquadMenu();
        // For example, pveLevel 3 gives "super_pvetile3". The same key is used for the enemy team
        // lookup and the configuration.
        string levelKey = "super_pvetile" + _mapTileVO.pveLevel;

        _pvePointTeam = App.ProxyMgr.MarchTeamProxy.GetPVEEnemyTeam(_mapTileVO.type, 
            levelKey, _mapTileVO.coord.x, _mapTileVO.coord.y, _mapTileVO.pveLevel);

        super_pve_configuration levelConfig = App.GDSMgr.Getsuper_pve_configuration(levelKey);

        var drops = GetSuperPVEDrops(levelConfig);

        View.SetSuperPveData(_mapTileVO.coord.ToString(), levelKey, _pvePointTeam.power, levelConfig, drops);
        View.SetMenuItemInfos(CreateMenuItemInfos());
	}

	private void OnBeforeRemove(object param)
    {
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu);
        App.EventMgr.Post(EventId.CloseAllSubMenus);
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
	}

	public override void OnRemove()
	{
		// The tile highlight is cleared only when a map view exists.
		if(MapView.Current != null) MapView.Current.HideHighlight(_mapTileVO.coord);
		base.OnRemove();
	}

	private List<CityInfoMenu.CityInfoMenuItemInfo> CreateMenuItemInfos()
	{
		var infos = new List<CityInfoMenu.CityInfoMenuItemInfo>();

        // Once raid progress reaches this tile's level, both sweep and attack are offered. For
        // example, progress 5 on a level 3 tile shows both, while progress 2 shows attack only.
        if (App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess >= _mapTileVO.pveLevel)
        {
            infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.sweep", "icon_btn_sweep", null, OnSweepClicked, "MapPVESpaceInfoViewAttackButton"));
            infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, "MapPVESpaceInfoViewAttackButton"));
        }
        else
        {
            function_unlock superPveUnlock = App.GDSMgr.Getfunction_unlock("unlock_super_pve");
            // Below the unlock level, the attack item is still added, but it is built with false
            // and an error text naming the required player level.
            if(superPveUnlock.player_level <= App.ProxyMgr.PlayerProxy.player.level)
            {
                infos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, "MapPVESpaceInfoViewAttackButton"));
            }
            else
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("player_level", superPveUnlock.player_level);
                var errorString = DI18n.T("dialog.super_pve.level_limit", dic);
                var soloAttackInfo = new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, "MapPVESpaceInfoViewAttackButton", false, null, errorString);
                infos.Add(soloAttackInfo);
            }           
        }

		return infos;
	}

	private void OpenSquadMenu()
	{
        var raiseMarchTeamNavMenuReq = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        raiseMarchTeamNavMenuReq.needShowTween = true;
        // The default position is the held team's slot, or -1 when no team is held. It is
        // evaluated only when the menu asks for it.
        raiseMarchTeamNavMenuReq.getDefaultPositionHandler = () => _playerTeam != null ? (int)_playerTeam.position : -1;
        // Calling ReturnToConsole() here only creates the iterator; its body, which picks the
        // available team again, runs when the menu iterates it.
        raiseMarchTeamNavMenuReq.resumeHandler = ReturnToConsole();
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, raiseMarchTeamNavMenuReq);
	}

	private void OnMarchTeamSelected(object param)
	{
		// Item2 false means the team was deselected, so the team is cleared; otherwise the team at
		// slot Item1 is held.
		var paramObj = param as Tupple<uint, bool>;
		if (!paramObj.Item2)
		{
			_playerTeam = null;
			return;
		}
		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(paramObj.Item1);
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


    List<DropItemVO>  GetSuperPVEDrops(super_pve_configuration config)
    {
        MarchTeamProxy proxy = App.ProxyMgr.MarchTeamProxy;
        List<DropItemVO> drops = new List<DropItemVO>();
        DropItemVO tem = null;
        // Each of the four display icon fields is parsed in turn and null results are skipped, so
        // the list holds 0 to 4 drops in icon order.
        tem = proxy.ParsePveDrop(config.display_icon1);
        if (tem != null)
        {
            drops.Add(tem);
        }
        tem = proxy.ParsePveDrop(config.display_icon2);
        if (tem != null)
        {
            drops.Add(tem);
        }
        tem = proxy.ParsePveDrop(config.display_icon3);
        if (tem != null)
        {
            drops.Add(tem);
        }
        tem = proxy.ParsePveDrop(config.display_icon4);
        if (tem != null)
        {
            drops.Add(tem);
        }
        return drops;

    }

	private void OnMarchTeamReceived(object param)
	{
		// The held team is looked up again by id in the newly received data, so later uses see the
		// server's state.
		if (_playerTeam == null) return;
		_playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(_playerTeam.marchTeamId);
	}

	private void OnShareCoordClicked()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();
        ChatShareInfo inferior = new ChatShareInfo();
		// The coordinate is packed as x*10000+y, e.g. (12, 345) becomes "120345".
		inferior.shareId = (_mapTileVO.coord.x * 10000 + _mapTileVO.coord.y).ToString();
		inferior.shareDesc  = string.Empty;
		App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_COORD, inferior), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}

	private void OnBtnBuySuperPveAttackTimesClicked()
	{
		App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy, _mapTileVO.pveLevel);
	}
    
    private void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(_mapTileVO.coord);
    }
	//-------------------  Functional Btn Action - Start  -------------------------//
	private void OnAttackClicked()
	{
        
        // Attack posts false here; ReturnToMenu posts true and resumes the hidden chrome when the
        // squad dialog hands control back.
        App.EventMgr.Post(EventId.OpenNGUIEventListener, false);

		var gmc = App.GUIMgr.MainChrome;
		var exceptions = new List<Type>();
		exceptions.Add(typeof(CityInfoMenu));
		// Hides the main chrome except CityInfoMenu, so the menu stays visible under the squad
		// dialog.
		gmc.HideInclude(exceptions);

		var param = new object[3];
		param[0] = SquadInfoType.SuperPve;
		param[1] = _playerTeam;
		param[2] = _mapTileVO;

		App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo, param, null, ReturnToMenu());
	}

	private void OnSweepClicked()
	{
		var targetCoord = VOExtension.Coord(App.ProxyMgr.CityProxy.city);
		var sweepCoord = _mapTileVO.coord;

		// A sweep is requested only when both the daily and the per-level counts are positive. If
		// only the daily count is used up, the VIP tip opens; if only the level count is used up,
		// the purchase dialog opens.
		bool bHasDayCount = App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft > 0;
		bool bHasCurLvCount = App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(_mapTileVO.pveLevel) > 0;

		if(bHasDayCount && bHasCurLvCount)
		{
			App.ProxyMgr.MarchProxy.RequestSweep(sweepCoord, targetCoord, string.Empty, true);
		}
		else if (!bHasDayCount && bHasCurLvCount)
		{
			App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);
		}
		else if (bHasDayCount && !bHasCurLvCount)
		{
            App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy, _mapTileVO.pveLevel);
		}
		else
		{
			// With both counts used up, the VIP level derived from experience decides: below the
			// max VIP level the VIP tip opens, at max the purchase dialog opens.
			GDSKit.vip vip = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);

			bool isMaxVIPLv = vip.vip_level >= App.ProxyMgr.VIPProxy.MaxVIPLevel;
			bool isHasBoughtTimesForLv = App.ProxyMgr.PveProxy.GetBoughtSuperPveTimesByLv(_mapTileVO.pveLevel) < vip.attack_super_pve_buy_times;

			if(!isMaxVIPLv)
			{
                App.GUIMgr.OpenDialog(GUIDialogId.UpgradeVIPTip);
			}
            else
            {
                App.GUIMgr.OpenDialog(GUIDialogId.SuperPveAttackTimesBuy, _mapTileVO.pveLevel);
            }
		}
	}

    private void OnSweepResultReceived(object param)
	{
        var list = param as Battle;
        App.SoundMgr.Play("se_battle_win", -1, 0);
        App.GUIMgr.OpenDialog(GUIDialogId.BattleResult, new Tupple<Battle, bool>(list, true));
        string xpt = "super_pvetile" + _mapTileVO.pveLevel;
        var levelConfig = App.GDSMgr.Getsuper_pve_configuration(xpt);
        var drops = GetSuperPVEDrops(levelConfig);
        // After a sweep result the panel is rebuilt with the same level key and the enemy power
        // captured in OnOpen.
        View.SetSuperPveData(_mapTileVO.coord.ToString(), xpt, _pvePointTeam.power, levelConfig, drops);
	}

    private void OnAttackTimesUpdated(object param)
    {
        string xpt = "super_pvetile" + _mapTileVO.pveLevel;
        var levelConfig = App.GDSMgr.Getsuper_pve_configuration(xpt);
        // Only the attack counts are refreshed here; drops and power stay as they are.
        View.SetAttackTimes(levelConfig);
    }
	//-------------------  Functional Btn Action - End  -------------------------//
}
