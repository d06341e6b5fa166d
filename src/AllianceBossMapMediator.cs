/*
 * Mediator for a map panel about an alliance boss stronghold tile. OnRegister subscribes to march,
 * boss-list, map, heartbeat and removal events, and binds the view's share and bookmark buttons.
 * OnOpen stores the tile and stronghold data, then requests the alliance's stronghold list. The
 * list response is matched back to this tile and sent to the view. The dst, mapData and playerTeam
 * fields are shared across these handlers and supply the attack, bookmark and share actions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class AllianceBossMapMediator : Mediator<AllianceBossMapView>
{
    /// <summary>
    /// Team passed to the attack dialog: taken from an available team on open, replaced on
    /// selection, cleared on deselection and re-fetched when teams arrive.
    /// </summary>
    private MarchTeam playerTeam = null;
    /// <summary>
    /// Only assigned when the player belongs to the stronghold's alliance, so OnAttack may pass
    /// null.
    /// </summary>
    private MarchTeam pveBossTeam = null;
    private MapBossSummonStrongHold mapData;
    /// <summary>
    /// Entry from the latest stronghold list whose x and y equal mapData's; keeps its previous
    /// value when no entry matches.
    /// </summary>
    private BossSummonStrongHold strongHoldData;
    private string bossId = string.Empty;
    private Coord dst = new Coord(0, 0);

    public AllianceBossMapMediator() : base() { }

    
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.MarchTeamSelected, new EventKit.EventHandler(OnMarchTeamSelected));
        AddListener(EventId.MarchTeamsReceived, new EventKit.EventHandler(OnMarchTeamRecv));
        AddListener(EventId.MarchTeamStatUpdated, new EventKit.EventHandler(OnMarchUpdate));
        AddListener(EventId.AllianceBossRevBossList, new EventKit.EventHandler(OnRecvBossHold));
        AddListener(EventId.CityInfoViewBeforeRemove, new EventKit.EventHandler(BeforeRemove));
        AddListener(EventId.HeartBeat, new EventKit.EventHandler(OnHeatBeat));
        AddListener(EventId.MapDataReceived, new EventKit.EventHandler(OnRecvMapData));
        View.hdlOnShareCoordClicked = OnShareCoordClicked;
        // Closes the info panel first, then opens the bookmark editor in create mode for the
        // stored tile.
        View.hdlOnBookMarkClicked = delegate()
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            var bookMark = BookmarkProxy.GenerateBookMark(dst);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] {
                BookmarkProxy.BookMarkEditMode.Create,
                bookMark,
            }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
    }

   
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        App.EventMgr.Post(EventId.EnableClickCloseAction, false);
        // Expects an object array holding a Coord at index 1 and a MapBossSummonStrongHold at
        // index 2; other shapes throw on the casts.
        var _param = param as System.Object[];
        var tile = (Coord)_param[1];
        this.dst = tile;
        var data = (MapBossSummonStrongHold)_param[2];
        this.mapData = data;
        this.bossId = data.bossId;
        View.attackHandler = OnAttack;
        View.watchBattleHandler = OnWatchBattleClicked;
        // Must run after mapData is set, because ReqData returns without requesting anything while
        // mapData is null.
        ReqData();
        playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        View.InitBase(bossId, data.allianceId, dst);
        OnSuardMenu();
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
        // The map view may already be gone when the panel closes, so the highlight is only hidden
        // if one exists.
        if (MapView.Current != null)
        {
            MapView.Current.HideHighlight(this.dst);
        }
        base.OnRemove();
    }

    #region Action

    public void OnAttack()
    {
        // Disables the NGUI listener and hides all chrome except CityInfoMenu; ReturnToMenu
        // re-enables both when the squad dialog finishes.
        App.EventMgr.Post(EventId.OpenNGUIEventListener, false);
        var mainChrome = App.GUIMgr.MainChrome;
        mainChrome.HideInclude(new List<Type> { typeof(CityInfoMenu), });

        App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo,
            new object[] {SquadInfoType.AllianceBoss,playerTeam, pveBossTeam,
               App.ProxyMgr.MapProxy.GetTile(dst, null)}, null, ReturnToMenu(),GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private void OnWatchBattleClicked(Coord _coord)
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(_coord);
    }

    public void OnMarchTeamSelected(object param)
    {
        // The payload carries a team position and a selected flag; a false flag clears the team
        // instead of looking one up.
        var _param = param as Tupple<uint, bool>;
        if (!_param.Item2)
        {
            playerTeam = null;
            OnDisSelectMarchTeam();
            return;
        }

        playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(_param.Item1, null);
        if (playerTeam != null)
        {
            StartCalacPath();
        }
    }

    private void OnRecvMapData(object param)
    {
        // After map data refreshes, the panel closes itself if its tile no longer carries alliance
        // boss data.
        if (mapData != null)
        {
            var strongHoldData = new Coord((int)mapData.x, (int)mapData.y);
            var data = App.ProxyMgr.MapProxy.GetTileData(strongHoldData);
            if (data == null || data.allianceBossData == null)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }
        }
    }

    private void OnDisSelectMarchTeam()
    {

    }

    private void OnMarchUpdate(object param)
    {

    }

    private void OnMarchTeamRecv(object param)
    {
        if (playerTeam != null)
        {
            // Re-fetches by id so the status check below sees the latest state; the result is null
            // if the team no longer exists.
            playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(playerTeam.marchTeamId);
        }

        if (playerTeam != null
            && playerTeam.status == MarchTeamStatus.TEAM_IDLE)
        {
            StartCalacPath();
        }
    }

    private void OnRecvBossHold(object param)
    {
        var _param = param as RpBossSummonStrongHoldList;

        // Ignores responses that are not a stronghold list or that arrive before OnOpen sets
        // mapData.
        if (_param != null && mapData != null)
        {
            var strongHoldData = new Coord((int)mapData.x, (int)mapData.y);
            var data = App.ProxyMgr.MapProxy.GetTileData(strongHoldData);
            if (data == null || data.allianceBossData == null)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
                return;
            }
            for (int i = 0; i < _param.strongHoldList.Count; i++)
            {
                var bossStrongHold = _param.strongHoldList[i];
                // Matches on raw map coordinates; the first matching entry wins.
                if (bossStrongHold.x == mapData.x && bossStrongHold.y == mapData.y)
                {
                    this.strongHoldData = bossStrongHold;
                    break;
                }
            }

            if (App.ProxyMgr.AllianceProxy.HasAlliance()
                && App.ProxyMgr.AllianceProxy.IsSameAlliance(_param.allianceId))
            {
                pveBossTeam = App.ProxyMgr.AllianceBossProxy.GetAllianceBossMarchTeam(this.strongHoldData);
            }

            View.SetData(_param, this.strongHoldData);
        }
    }

    private void BeforeRemove(object param)
    {
        // Runs when the info view is about to be removed and undoes the menu raise and click-close
        // lock set on open.
        App.EventMgr.Post(EventId.LowerMarchTeamNavMenu, null);
        App.EventMgr.Post(EventId.CloseAllSubMenus, null);
        App.EventMgr.Post(EventId.EnableClickCloseAction, true);
    }

    private void OnHeatBeat(object param)
    {
        // Each heartbeat refreshes the remaining-time display.
        View.SetDisAppearTime();
    }

    #endregion

    #region

    private void StartCalacPath()
    {

    }

    private void OnCalcPathDone(List<Coord> coords, string key)
    {

    }

    #endregion

    private void ReqData()
    {
        if (mapData == null)
        {
            return;
        }
        // The reply arrives later as an AllianceBossRevBossList event handled by OnRecvBossHold.
        App.ProxyMgr.AllianceBossProxy.ReqAllianceStrongHoldList(mapData.allianceId,null, null);
    }

    private bool CanAttack()
    {
        if (mapData != null)
        {
            var allianceId = mapData.allianceId;
            if (App.ProxyMgr.AllianceProxy.HasAlliance()
                && App.ProxyMgr.AllianceProxy.IsSameAlliance(allianceId))
            {
                return true;
            }
        }

        return false;
    }

    private void OnSuardMenu()
    {
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest
        {
            needShowTween = true,
            getDefaultPositionHandler = () =>
            {
                // A position of -1 is reported while no team is held.
                return (playerTeam != null) ? (int)playerTeam.position : -1;
            },
            resumeHandler = ReturnToConsole()
        });
    }

    private IEnumerator ReturnToConsole()
    {
        // Runs only when the nav menu iterates the enumerator built in OnSuardMenu, picking a
        // fresh available team at resume time.
        playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        yield break;
    }

    public IEnumerator ReturnToMenu()
    {
        App.EventMgr.Post(EventId.OpenNGUIEventListener, true);
        App.GUIMgr.MainChrome.ResumeFromHide();
        yield break;
    }

    private void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();

        var shareInfo = new ChatShareInfo();
		// Packs the tile into one number, e.g. x 12, y 345 gives 12*10000+345 = 120345.
		shareInfo.shareId = (dst.x * 10000 + dst.y).ToString();
        shareInfo.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog,
            new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_COORD, shareInfo), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
