/*
 * Tracks which map blocks are on screen, sums the server time each non-barren visible block has
 * been watched, and asks the server for block data once a block has been watched past a configured
 * threshold. SetVisibleBlocks replaces the visible set and starts or drops per-block timers. Each
 * UpdateVisibleBlocks call adds the elapsed time and hands over-threshold blocks to
 * GetBlocksFromServer. GetBlocksFromServer sends each block's last update time from the cache. The
 * file also holds per-tile map data with a resource gathering estimate, a gold-spend confirmation
 * dialog and its mediator, and a boss PVE tile info panel and its mediator.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;
using proto_structs;
using common;

public class RemoteMapDataSource
{
    /// <summary>
    /// Supplies tile data to GetTileData and each block's LastUpdateAt to outgoing requests.
    /// </summary>
    MapDataCache cache = new MapDataCache();
    /// <summary>
    /// Memo of barren checks per block id; ClearVisibleBlocksData leaves it intact, so each block
    /// is scanned at most once.
    /// </summary>
    Dictionary<uint, bool> barrenFlags = new Dictionary<uint, bool>();
    /// <summary>
    /// Milliseconds each visible, non-barren block has been watched; barren blocks never get an
    /// entry, so they are never timed or requested.
    /// </summary>
    Dictionary<uint, ulong> visibleBlocksDic = new Dictionary<uint, ulong>();
    /// <summary>
    /// The exact set last passed to SetVisibleBlocks, including barren blocks.
    /// </summary>
    HashSet<uint> visibleBlocksSet = new HashSet<uint>();
    /// <summary>
    /// Scratch list reused by UpdateVisibleBlocks and cleared after each send.
    /// </summary>
    List<uint> getServerBlockList = new List<uint>();
    /// <summary>
    /// MaxValue is a sentinel for no baseline yet; the first UpdateVisibleBlocks call only records
    /// the time.
    /// </summary>
    ulong lastCheckTime = UInt64.MaxValue;
    /// <summary>
    /// Default threshold in milliseconds, replaced by OnDdsLoaded.
    /// </summary>
    ulong RequestBlockDataMinWatchTime = 1500;
    /// <summary>
    /// Holds keys to remove, because visibleBlocksDic cannot be changed while its Keys are being
    /// enumerated.
    /// </summary>
    List<uint> deletaList = new List<uint>();
    /// <summary>
    /// Blocks in the last sent request, used to suppress an identical request sent straight after.
    /// </summary>
    HashSet<uint> lastGetBlocksSet = new HashSet<uint>();
    public MapDataCache Cache
    {
        get { return cache; }
    }

    public HashSet<uint> VisibleBlocks
    {
        get { return visibleBlocksSet; }
    }

    public void OnDdsLoaded()
    {
        // UInt64.Parse throws if the configured value is not an unsigned integer in range.
        RequestBlockDataMinWatchTime = UInt64.Parse(parameter.GetInstance("RequestBlockDataMinWatchTime").parameter_value);
    }

    public void UpdateVisibleBlocks()
    {
        if(lastCheckTime == ulong.MaxValue)
        {
            lastCheckTime = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
            return;
        }
        // Elapsed server milliseconds since the previous call, after which the baseline moves to
        // now.
        ulong delta = App.ProxyMgr.ApplicationProxy.DurationSinceMs(lastCheckTime);
        lastCheckTime = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        foreach(uint blockId in visibleBlocksSet)
        {
            if(!visibleBlocksDic.ContainsKey(blockId))
            {
                continue;
            }
            // Example with threshold 1500 and 600 ms per call: totals go 600, 1200, 1800, so the
            // block is requested on the third call; the total is not reset afterwards, so it is
            // listed again on every later call.
            visibleBlocksDic[blockId] += delta;
            // Strictly greater, so a total of exactly 1500 is not yet requested.
            if(visibleBlocksDic[blockId] > RequestBlockDataMinWatchTime)
            {
                getServerBlockList.Add(blockId);
            }
        }
        if(getServerBlockList.Count > 0)
        {
            GetBlocksFromServer(getServerBlockList);
            // Safe to clear here because GetBlocksFromServer copied the ids into lastGetBlocksSet.
            getServerBlockList.Clear();
        }
    }

    public void SetVisibleBlocks(List<uint> blockIds)
    {
        // SetEquals ignores order and duplicates, so an unchanged set keeps every accumulated
        // time.
        if(visibleBlocksSet.SetEquals(blockIds))
        {
            return;
        }
        visibleBlocksSet.Clear();
        visibleBlocksSet.UnionWith(blockIds);
        deletaList.Clear();
        //collect blocks that are no longer visible
        foreach(uint blockId in visibleBlocksDic.Keys)
        {
            if(!visibleBlocksSet.Contains(blockId))
            {
                deletaList.Add(blockId);
            }
        }
        // Entries for blocks that left view are dropped, so a block that comes back starts again
        // from zero.
        for(int i = 0; i < deletaList.Count; i++)
        {
            visibleBlocksDic.Remove(deletaList[i]);
        }
        // Blocks that stayed visible keep their time; only newly visible non-barren blocks start
        // at 0.
        foreach(uint blockId in visibleBlocksSet)
        {
            // The first sight of a block may scan 256 tiles through IsBarrenBlock_Internal.
            if(IsBarrenBlock(blockId))
            {
                continue;
            }
            if(!visibleBlocksDic.ContainsKey(blockId))
            {
                visibleBlocksDic.Add(blockId, 0);
            }
        }
    }

    public void ClearVisibleBlocksData()
    {
        // Clearing lastGetBlocksSet lets the next request go out even if it names the same blocks
        // as before.
        visibleBlocksDic.Clear();
        visibleBlocksSet.Clear();
        lastGetBlocksSet.Clear();
    }

    /// <summary>
    /// Returns null for any tile inside a barren block without consulting the cache.
    /// </summary>
    public TileData GetTileData(int x, int y)
    {
        if (IsBarrenBlock(MapBlockData.TileCoord2BlockId(x, y)))
        {
            return null;
        }

        return cache.GetTileData(x, y);
    }

    /// returns true if the block is barren
    private bool IsBarrenBlock(uint blockId)
    {
        // Computes at most once per block id, then answers from barrenFlags.
        bool barren = false;
        if (!barrenFlags.TryGetValue(blockId, out barren))
        {
            barren = IsBarrenBlock_Internal(blockId);
            barrenFlags.Add(blockId, barren);
        }
        return barren;
    }

    /// returns true if the block is barren
    private bool IsBarrenBlock_Internal(uint blockId)
    {
        // A block covers 16x16 tiles, and one MapTileVO is passed to every GetTile call.
        MapTileVO vo = new MapTileVO();
        Coord subMapCoord = MapBlockData.BlockId2SubMapCoord(blockId);
        for (int c = 0; c < 16; c++)
        {
            for (int r = 0; r < 16; r++)
            {
                // For sub-map coordinate (2,3) this visits x 32..47 and y 48..63.
                int x = c + 16 * subMapCoord.x;
                int y = r + 16 * subMapCoord.y;
                MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(x, y, vo);
                // A single null tile or a tile of any type other than Block makes the block not
                // barren.
                if (tile == null || tile.type != MapTileType.Block)
                {
                    return false;
                }
            }
        }
        return true;
    }


    private void GetBlocksFromServer(List<uint> blockIds)
    {
        // Same ids as the previous request, in any order, sends nothing.
        if (lastGetBlocksSet.SetEquals(blockIds))
        {
            return;
        }
        lastGetBlocksSet.Clear();
        lastGetBlocksSet.UnionWith(blockIds);

        RqMap rqMap = RequestVO.Create<RqMap>();
        for (int i = 0; i < blockIds.Count; i++)
        {
            var blockId = blockIds[i];
            var bt = new BlockUpdateTime();
            bt.blockId = blockId;

            var localBlockData = cache.GetBlockData(blockId);
            // Blocks not in the cache are sent with lastUpdatedAt 0.
            bt.lastUpdatedAt = localBlockData != null ? localBlockData.LastUpdateAt : 0;

            rqMap.blocks.Add(bt);
            rqMap.blockIds.Add(blockId);
        }

        // The request's own sequence number is sent with it.
        App.SocketMgr.SendProto(RequestId.H_GET_MAP, rqMap.rqData.seqNum, rqMap, false, null, null);
    }
}

/// <summary>
/// Holds the server objects for one map tile; any field may be null when the tile lacks that kind
/// of content.
/// </summary>
public class TileData
{
    public MapCity cityData;
    public MapResource resourceData;
    public MapBuff mapBuffData;
    public MapCityWarCapital captialData;
    public MapBossSummonStrongHold allianceBossData;
    public MapTreasure treasureData;
    public MapAllianceTerritory allianceTerritoryData;
    public proto_structs.MapSuperResource superResourceData;
    public MapBossPve bossPveData;

    /// <summary>
    /// All four outputs stay 0 when there is no resource, no owner or no resource_tile config
    /// entry; res_tile serves only as that check.
    /// </summary>
    public void GetResourceGatherInfo(out uint remainValue, out uint curValue, out uint maxValue, out int remainTime)
    {
        remainValue = 0;
        curValue = 0;
        remainTime = 0;
        maxValue = 0;

        if (resourceData == null)
        {
            return;
        }

        if (resourceData.owner == null)
        {
            return;
        }

        var res_tile = GDSKit.resource_tile.GetInstance(MapProxy.getMapResourceKey(resourceData.resourceType), System.Convert.ToInt32(resourceData.resourceLevel));
        if (res_tile == null)
        {
            return;
        }

        float perSecondCollect = (float)resourceData.owner.gatherSpeedEffect;
        // Gatherable amount is the smaller of what remains and the march load, less what was
        // already taken; for example remain 1000, load 800 and startTaken 100 give 700.
        uint maxCollectValue = System.Math.Min(resourceData.resourceRemain, resourceData.owner.marchTeamLoad) - (uint)resourceData.owner.startTaken;
        // With a speed of 10 per second, 700 gives a full gather time of 70 seconds.
        int maxTime = (int)System.Math.Ceiling((double)(maxCollectValue / perSecondCollect));

        var takeStartTime = App.ProxyMgr.ApplicationProxy.DurationSince(resourceData.owner.takenAt);

        var elapsedSec = (int)App.ProxyMgr.ApplicationProxy.SecondsSince(resourceData.owner.takenAt);
        // Clamped at 0 once elapsed seconds reach the full time; with 30 elapsed seconds this
        // gives 40.
        remainTime = maxTime > elapsedSec ? maxTime - elapsedSec : 0;

        // Rounded up and capped at the gatherable amount; if the DurationSince reading is also 30
        // at speed 10, this gives 300.
        uint collectValue = (uint)Mathf.CeilToInt(perSecondCollect * takeStartTime);
        collectValue = collectValue > maxCollectValue ? maxCollectValue : collectValue;
        // Floored at 0; in the example 1000 - 300 = 700, then curValue 400 and maxValue 800.
        remainValue = (uint)(resourceData.resourceRemain < collectValue ? 0 : resourceData.resourceRemain - collectValue);
        curValue = collectValue + (uint)resourceData.owner.startTaken;
        maxValue = maxCollectValue + (uint)resourceData.owner.startTaken;
    }
}
/// <summary>
/// Shows a gold cost with confirmation text; its buy button calls whatever hdlBtnSpendGold the
/// mediator assigns.
/// </summary>
public class CommonSpendGoldDialog : GUIDialog
{
    public UILabel lblGold;
    public UIButton btnGold;
    public UILabel lblConfirm;
    public UILabel btnTipLb;
    public Action hdlBtnSpendGold;

    public CommonSpendGoldDialog()
    {
    }

    public void Init(int gold, string text)
    {
        lblGold.text = gold.ToString();
        lblConfirm.text = text;
        btnTipLb.text = DI18n.T("button.buy");
    }

    public void OnBtnSpendGold()
    {
        // Does nothing when no handler has been assigned.
        if (hdlBtnSpendGold != null)
        {
            hdlBtnSpendGold();
        }
    }
}
/// <summary>
/// Opens the dialog from a CommonSpendGoldInfo and runs its callback on confirmation.
/// </summary>
public class CommonSpendGoldMediator : Mediator<CommonSpendGoldDialog>
{
    CommonSpendGoldInfo info;
    public CommonSpendGoldMediator()
    {
    }

    public override void OnOpen(object param)
    { 
        base.OnOpen(param);
        // OnOpen expects a CommonSpendGoldInfo as its parameter.
        info = param as CommonSpendGoldInfo;
        View.hdlBtnSpendGold = SpendGold;
        View.Init(info.gold, info.desc);
    }
    public void SpendGold()
    {
        // The callback runs before the dialog closes, and the dialog closes even without a
        // callback.
        if(info.callback != null)
        {
            info.callback();
        }
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }

    public class CommonSpendGoldInfo
    {
        public int gold;
        public string desc;
        public Action callback;
    }
}
/// <summary>
/// Drives the info panel for a boss PVE tile at co: fills the view, builds the attack and spectator
/// menu, tracks the selected march team and the boss team, and opens the squad dialog for an
/// attack.
/// </summary>
public class MapBossPVESpaceInfoMediator : Mediator<MapBossPVESpaceInfoView>
{
    /// <summary>
    /// The team used for an attack; null when no team is available or the selection was cleared.
    /// </summary>
    MarchTeam _playerTeam;
    /// <summary>
    /// Null until the PveBossTeamReceived reply to RequestPveBossTeam arrives, and is passed to the
    /// attack dialog as it is.
    /// </summary>
    MarchTeam _pveBossTeam;
    Coord co;
    int bossId;
    long _distance = -1;

    public MapBossPVESpaceInfoMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.MarchTeamSelected, new EventKit.EventHandler(OnMarchTeamSelected));
        AddListener(EventId.CityInfoViewBeforeRemove, OnBeforeRemove);
        AddListener(EventId.MarchTeamsReceived, OnMarchTeamReceived);
        // Refreshes the menu on player updates, since attack availability depends on alliance
        // membership.
        AddListener(EventId.PlayerUpdate, (param =>
        {
            UpdateMenus();
        }));
        AddListener(EventId.PveBossTeamReceived, param =>
        {
            var pveTeamInfo = param as RpPveBossTeam;
            _pveBossTeam = App.ProxyMgr.PveBossProxy.GetBossMarchTeam(bossId,pveTeamInfo);
        });
        // Closes the panel if fresh map data shows the tile no longer holds a PVE boss.
        AddListener(EventId.MapDataReceived, (param =>
        {
            var data = App.ProxyMgr.MapProxy.GetTileData(co);
            if(data == null || data.bossPveData == null)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }

        }));
        View.hdlOnShareCoordClicked = OnShareCoordClicked;
        View.hdlBookMarkClick = () =>
        {
            App.GUIMgr.MainChrome.CloseCityInfoView();
            Bookmark mark = BookmarkProxy.GenerateBookMark(co);
            App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Create, mark },
                waitOption: GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
        View.Init();
    }

    public override void OnOpen(object param)
    {
        // Expects an object array with the tile Coord at index 1 and the MapBossPve at index 2.
        var array = param as object[];
        co = (Coord)array[1];
        var bossPveInfo = array[2] as MapBossPve;
        bossId = bossPveInfo.bossId;
        // Click-to-close stays disabled until OnBeforeRemove turns it back on.
        App.EventMgr.Post(EventId.EnableClickCloseAction, false);
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetAvailableTeam();
        OpenSquadMenu();
        var bossConfig = world_boss_configuration.GetInstance(bossPveInfo.bossId);
        View.SetPveData(co.ToString(),DI18n.T("pvetile." + bossConfig.world_boss_name + ".name"),bossConfig.model_name, GetAttackDropItems(bossConfig),GetKillDropItems(bossConfig));
        UpdateMenus();
        // The reply arrives through the PveBossTeamReceived listener and fills _pveBossTeam.
        App.ProxyMgr.PveBossProxy.RequestPveBossTeam(co.x, co.y);
    }

    /// <summary>
    /// Reverses what OnOpen and OpenSquadMenu set up on the main UI.
    /// </summary>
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
            MapView.Current.HideHighlight(co);
        }
        base.OnRemove();
    }

    void UpdateMenus()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        // Without an alliance the attack button is still listed but disabled, with an explanation
        // message.
        bool available = App.ProxyMgr.AllianceProxy.HasAlliance();
        string msg = null;
        if (!available)
        {
            msg = DI18n.T("dialog.attack_pve_boss.no_alliance");
        }
        menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttackClicked, "MapPVESpaceInfoViewAttackButton", available, null, msg));
        // The spectator button appears only while a battle is running at this coordinate.
        if (App.ProxyMgr.MarchProxy.IsInBattle(co))
        {
            menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattleClicked));
        }
        View.SetMenuItemInfos(menuItemInfos);
    }

    void OpenSquadMenu()
    {
        var raiseEvt = new ConsoleMenuMediator.RaiseMarchTeamNavMenuRequest();
        raiseEvt.needShowTween = true;
        raiseEvt.getDefaultPositionHandler = () =>
        {
            // -1 means no default slot when no team is selected.
            return _playerTeam != null ? (int)_playerTeam.position : -1;
        };
        // ReturnToConsole is an iterator, so this call only creates the enumerator; its body runs
        // when that enumerator is stepped.
        raiseEvt.resumeHandler = ReturnToConsole();
        App.EventMgr.Post(EventId.RaiseMarchTeamNavMenu, raiseEvt);
    }

    void OnMarchTeamSelected(object param)
    {
        var evt = param as Tupple<uint, bool>;
        // A false flag means deselection and clears the team.
        if (!evt.Item2)
        {
            _playerTeam = null;
            return;
        }
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(evt.Item1);
    }
    IEnumerator ReturnToConsole()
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
    /// <summary>
    /// Collects up to four display drops in config field order, skipping any that ParsePveDrop
    /// returns as null.
    /// </summary>
    List<DropItemVO> GetAttackDropItems(world_boss_configuration config)
    {
        var marchTeamProxy = App.ProxyMgr.MarchTeamProxy;
        var attackDropItems = new List<DropItemVO>();
        DropItemVO attackGoldDropItem = null;
        attackGoldDropItem = marchTeamProxy.ParsePveDrop(config.damage_reward_display_icon1);
        if(attackGoldDropItem != null)
        {
            attackDropItems.Add(attackGoldDropItem);
        }
        attackGoldDropItem = marchTeamProxy.ParsePveDrop(config.damage_reward_display_icon2);
        if (attackGoldDropItem != null)
        {
            attackDropItems.Add(attackGoldDropItem);
        }
        attackGoldDropItem = marchTeamProxy.ParsePveDrop(config.damage_reward_display_icon3);
        if (attackGoldDropItem != null)
        {
            attackDropItems.Add(attackGoldDropItem);
        }
        attackGoldDropItem = marchTeamProxy.ParsePveDrop(config.damage_reward_display_icon4);
        if (attackGoldDropItem != null)
        {
            attackDropItems.Add(attackGoldDropItem);
        }
        return attackDropItems;
    }

    /// <summary>
    /// Same as GetAttackDropItems, but reads the kill reward fields.
    /// </summary>
    List<DropItemVO> GetKillDropItems(world_boss_configuration config)
    {
        var marchTeamProxy = App.ProxyMgr.MarchTeamProxy;
        var killDropItems = new List<DropItemVO>();
        DropItemVO killGoldDropItem = null;
        killGoldDropItem = marchTeamProxy.ParsePveDrop(config.kill_reward_display_icon1);
        if (killGoldDropItem != null)
        {
            killDropItems.Add(killGoldDropItem);
        }
        killGoldDropItem = marchTeamProxy.ParsePveDrop(config.kill_reward_display_icon2);
        if (killGoldDropItem != null)
        {
            killDropItems.Add(killGoldDropItem);
        }
        killGoldDropItem = marchTeamProxy.ParsePveDrop(config.kill_reward_display_icon3);
        if (killGoldDropItem != null)
        {
            killDropItems.Add(killGoldDropItem);
        }
        killGoldDropItem = marchTeamProxy.ParsePveDrop(config.kill_reward_display_icon4);
        if (killGoldDropItem != null)
        {
            killDropItems.Add(killGoldDropItem);
        }
        return killDropItems;
    }

    /// <summary>
    /// Replaces the cached team with the fresh object for the same id after teams are received.
    /// </summary>
    void OnMarchTeamReceived(object param)
    {
        if (_playerTeam == null)
        {
            return;
        }
        _playerTeam = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(_playerTeam.marchTeamId);
    }
    void OnShareCoordClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        ChatShareInfo info = new ChatShareInfo();
        // Packs the coordinate as x * 10000 + y, so (123, 456) becomes "1230456".
        info.shareId = (co.x * 10000 + co.y).ToString();
        info.shareDesc = string.Empty;
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog,
            new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_COORD, info),
        waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
    }

    void OnWatchBattleClicked()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.ProxyMgr.BattleProxy.WatchBattle(co);
    }

    void OnAttackClicked()
    {
        // Input is turned off and the chrome hidden except CityInfoMenu; ReturnToMenu, passed as
        // afterClosing, restores both.
        App.EventMgr.Post(EventId.OpenNGUIEventListener, false);
        MainChrome mainChrome = App.GUIMgr.MainChrome;
        mainChrome.HideInclude(new List<Type>() { typeof(CityInfoMenu) });
        var param = new object[] { SquadInfoType.BossPve, _playerTeam, co, bossId,_pveBossTeam };
        App.GUIMgr.OpenDialog(GUIDialogId.PVESquadInfo, param, afterClosing: ReturnToMenu(), waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
/// <summary>
/// Panel for a boss PVE tile; its buttons forward to handlers the mediator assigns.
/// </summary>
public class MapBossPVESpaceInfoView : GUIView, ICityInfoView
{
    public GameObject menuGo;
    public UILabel spaceName;
    public UILabel coord;
    public CityInfoMenuItem menuItemTemplate;
    public UILabel attackDesc;
    public UILabel killDesc;
    public UISprite spaceIcon;
    public UIGrid attackDrops;
    public UIGrid killDrops;
    public GameObject dropItemTemplate;
    public TooltipBtn tooltip;
    Color _oriColor;
    public Action hdlOnShareCoordClicked;
    public Action hdlBookMarkClick;

    public MapBossPVESpaceInfoView()
    {
    }

    void Start()
    {
        _oriColor = menuItemTemplate.lblMenu.color;
    }

    public UnityEngine.Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    /// <summary>
    /// These ICityInfoView members have nothing to do for this panel.
    /// </summary>
    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
    }

    public void Init()
    {

    }

    /// <summary>
    /// Items go to the shared city info menu in MainChrome rather than to menuGo.
    /// </summary>
    public void SetMenuItemInfos(List<CityInfoMenu.CityInfoMenuItemInfo> menuItems)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItems);
    }

    public void SetPveData(string c, string name, string icon, List<DropItemVO> attackDropItems, List<DropItemVO> killDropItems)
    {
        coord.text = c;
        attackDesc.text = DI18n.T("dialog.attack_pve_boss.battle_award");
        killDesc.text = DI18n.T("dialog.attack_pve_boss.kill_award");
        spaceName.text = name;
        tooltip.msg = DI18n.T("hints.pve_boss");
        spaceIcon.spriteName = App.ProxyMgr.PveBossProxy.GetBossIcon(icon);
        // A new child is added to each grid for every drop item on each call.
        foreach (DropItemVO attackDropItem in attackDropItems)
        {
            var go = NGUITools.AddChild(attackDrops.gameObject,dropItemTemplate);
            var dropItem = go.GetComponent<DropItem>();
            dropItem.SetData(attackDropItem);
        }
        // Tells the grid to lay out the children just added.
        attackDrops.repositionNow = true;

        foreach (DropItemVO killDropItem in killDropItems)
        {
            var go = NGUITools.AddChild(killDrops.gameObject, dropItemTemplate);
            var dropItem = go.GetComponent<DropItem>();
            dropItem.SetData(killDropItem);
        }
        killDrops.repositionNow = true;

        // Marks the anchors dirty so they re-layout around the new label text.
        coord.GetComponent<GUIAnchor>().SetDirty();
        spaceName.GetComponent<GUIAnchor>().SetDirty();
    }

    public void OnBtnShareCoordClicked()
    {
        // Both button callbacks do nothing until the mediator assigns a handler.
        if (hdlOnShareCoordClicked != null)
        {
            hdlOnShareCoordClicked();
        }
    }

    public void OnBtnBookMarkClicked()
    {
        if (hdlBookMarkClick != null)
        {
            hdlBookMarkClick();
        }
    }
}
