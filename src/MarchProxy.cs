/*
 * Keeps the client's view of map marches in step with the server and starts march requests
 * (attack, mining, treasure, reinforce, sweep, mass and territory). Each server reply is handled
 * in the same order: drop malformed entries, merge the ids into one of three membership sets (own,
 * attacker, block), refresh the shared `_allMarches` store through UpdateMarchesInfo, then rebuild
 * the per-tile battle index. Path-finding runs asynchronously through MapProxy, with
 * `_calculatingPaths` counting pending requests per march so that a path already being computed is
 * not requested twice. Separate sections turn the sentry building's level into spy and alarm
 * detail, and keep a list of mass marches updated by full and incremental replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using common;
using Newtonsoft.Json;
using proto_structs;
using UnityEngine;
using GDSKit;

public class MarchProxy : Proxy, EventKit.IEventListener
{
    /// <summary>
    /// Tracks path-finding for one march: the endpoints of the latest request and how many requests
    /// are still pending. Example: a march asks for (1,1)-&gt;(5,5), so the count is 1; its target
    /// changes to (6,6) before that finishes, so the endpoints are replaced and the count becomes
    /// 2; the first CalcPathDone brings it to 1 and the entry stays; the second brings it to 0 and
    /// the entry is removed.
    /// </summary>
    private class CalcPathData
    {
        private proto_structs.Coord _from;
        private proto_structs.Coord _to;
        private int _count;

        public CalcPathData(proto_structs.Coord _from, proto_structs.Coord _to)
        {
            this.UpdatePathData(_from, _to);
            _count = 0;
        }


        /// <summary>
        /// Compares the stored endpoints field by field, so two coordinate objects with equal x and
        /// y count as the same path.
        /// </summary>
        public bool IsSamePath(proto_structs.Coord from, proto_structs.Coord to)
        {
            return _from.x == from.x && _from.y == from.y && _to.x == to.x && _to.y == to.y;
        }

        /// <summary>
        /// Overwrites only the endpoints and leaves the pending count as it is, so callbacks from
        /// older requests still balance the count.
        /// </summary>
        public void UpdatePathData(proto_structs.Coord from, proto_structs.Coord to)
        {
            _from = from;
            _to = to;
        }

        public void AddCount()
        {
            ++_count;
        }

        public void DecCount()
        {
            --_count;
        }

        /// <summary>
        /// A count of zero or less means no request is outstanding, and CalcPathDone then drops the
        /// entry.
        /// </summary>
        public bool NeedRemove()
        {
            return (_count <= 0);
        }
    }
    //当前映射关系 key-marchId
        Dictionary<string, CalcPathData> _calculatingPaths = new Dictionary<string, CalcPathData>();

        /// <summary>
        /// Master store of every known march, keyed by march id. The id sets below only index into
        /// it, and the cache dictionaries are rebuilt from it after each merge.
        /// </summary>
        Dictionary<string, MarchVO> _allMarches = new Dictionary<string, MarchVO>();

        /// <summary>
        /// Attacker ids come only from target-march-list replies. Marches owned by players of the
        /// player's own alliance are never added to this set.
        /// </summary>
        HashSet<string> _attackerMarchesSet = new HashSet<string>();          //key - marchId
        Dictionary<string, MarchVO> _attackerCacheMarches = new Dictionary<string, MarchVO>();      //key - marchId
        /// <summary>
        /// Replaced wholesale by each target-march-list reply and searched by GetMarchDetail.
        /// </summary>
        List<MarchDetailInfo> _detailList = new List<MarchDetailInfo>();

        HashSet<string> _selfMarchesSet = new HashSet<string>();              //key - marchId
        Dictionary<string, MarchVO> _selfCacheMarches = new Dictionary<string, MarchVO>();          //key - marchId

        HashSet<string> _blockMarchesSet = new HashSet<string>();             //key - marchId
        Dictionary<string, MarchVO> _blockCacheMarches = new Dictionary<string, MarchVO>();         //key - marchId

    
        Dictionary<Coord, List<MarchInfo>> _tileMarches = new Dictionary<Coord, List<MarchInfo>>();                  //key - 坐标，value : marches
    
        List<RpReinforceTeam> _reinforceTeams = new List<RpReinforceTeam>();
    
        public const int MaxReinforceMarchsCount = 10;

        /// <summary>
        /// Set when a spy request is sent and cleared by the callback passed with that request.
        /// Exposed as Spying.
        /// </summary>
        bool _spying = false;

        /// <summary>
        /// Type of the last requested mass list. OnRpMassMarchInfo drops incremental updates of any
        /// other type.
        /// </summary>
        MassMarchType massListType;
        /// <summary>
        /// Stays null until the first mass list reply arrives. The incremental and dismissal
        /// handlers do nothing while it is null.
        /// </summary>
        List<MarchInfo> mMassMarchList;

        #region VO

    /// <summary>
    /// Flags filled cumulatively by GetSpyLevelInfo: each higher spy level turns on one more kind
    /// of detail.
    /// </summary>
    public class SpyLevelInfo
    {
        public bool showSilver = false;
        public bool showAvailable = false;
        public bool showPower = false;
        public bool showDetail = false;
        public bool showReinforceCount = false;
        public bool showReinforcePower = false;
        public bool showReinforceDetail = false;
        public bool showReinforcePlayer = false;
        public bool showBuff = false;
    }

    /// <summary>
    /// Flags filled by GetAlarmLevelInfo from the sentry's warning level, used to decide how much
    /// of an incoming attack to reveal.
    /// </summary>
    public class AttackersAlarmLevelInfo
    {
        public bool showPlayer = false;
        public bool showTime = false;
        public bool showPower = false;
        public bool showDetail = false;
    }

        #endregion

        public MarchProxy()
        {
        }

        public enum SpyType
        {
            Attacker ,
            Defender ,
            Reinforce ,
            Coattack 
        }

        /// <summary>
        /// Network handlers and the alliance-change listener are registered here and removed in
        /// DoDestroy. The two methods must stay paired so that no handler outlives the proxy.
        /// </summary>
        public override void DoInit()
        {
            RegisterNetworkHandlers();
            App.EventMgr.Register(EventId.OnChangeAlliance, this);
        }

        public override void DoDestroy()
        {
            UnRegisterNetworkHandlers();
            App.EventMgr.Remove(EventId.OnChangeAlliance, this);
        }

        #region Network 消息处理



        public void RegisterNetworkHandlers()
        {
            // Every reply type this proxy consumes is bound here. Any handler added must also be
            // removed in UnRegisterNetworkHandlers with the same delegate.
            App.SocketMgr.AddListener(ResponseId.TARGET_MARCH_LIST, OnRpTargetMarchList);
            App.SocketMgr.AddListener(ResponseId.MARCHES, OnRpMarches);
            App.SocketMgr.AddListener(ResponseId.REFRESH_MARCHES_IN_BLOCKS, OnRpRefreshMarchesInBlocks);
            App.SocketMgr.AddListener(ResponseId.UPDATE_MARCHES_IN_BLOCKS, OnRpUpdateMarchesInBlocks);
            App.SocketMgr.AddListener(ResponseId.REINFORCE_TEAMS, OnRpReinforceTeams);
            App.SocketMgr.AddListener(ResponseId.FORTRESS_LEVEL, OnRpFotress);
            App.SocketMgr.AddListener(ResponseId.SWEEP_MONSTER_RESULT, OnRpSweepResult);
            App.SocketMgr.AddListener(ResponseId.MASS_MARCH_INFO, OnRpMassMarchInfo);
            App.SocketMgr.AddListener(ResponseId.MASS_MARCH_LIST, OnRpMassMarchList);
            App.SocketMgr.AddListener(ResponseId.MASS_MARCH_COUNT, OnRpMassMarchCount);
            App.SocketMgr.AddListener(ResponseId.DISMISSED_MASS_MARCH, OnRpDeleteMassMarch);
        }

        public void UnRegisterNetworkHandlers()
        {
            App.SocketMgr.RmListener(ResponseId.TARGET_MARCH_LIST, OnRpTargetMarchList);
            App.SocketMgr.RmListener(ResponseId.MARCHES, OnRpMarches);
            App.SocketMgr.RmListener(ResponseId.REFRESH_MARCHES_IN_BLOCKS, OnRpRefreshMarchesInBlocks);
            App.SocketMgr.RmListener(ResponseId.UPDATE_MARCHES_IN_BLOCKS, OnRpUpdateMarchesInBlocks);
            App.SocketMgr.RmListener(ResponseId.REINFORCE_TEAMS, OnRpReinforceTeams);
            App.SocketMgr.RmListener(ResponseId.FORTRESS_LEVEL, OnRpFotress);
            App.SocketMgr.RmListener(ResponseId.SWEEP_MONSTER_RESULT, OnRpSweepResult);
            App.SocketMgr.RmListener(ResponseId.MASS_MARCH_INFO, OnRpMassMarchInfo);
            App.SocketMgr.RmListener(ResponseId.MASS_MARCH_LIST, OnRpMassMarchList);
            App.SocketMgr.RmListener(ResponseId.MASS_MARCH_COUNT, OnRpMassMarchCount);
            App.SocketMgr.RmListener(ResponseId.DISMISSED_MASS_MARCH, OnRpDeleteMassMarch);
        }

    /// <summary>
    /// Only the alliance-change event is handled. It empties the cached mass march list, because
    /// that list belongs to the old alliance.
    /// </summary>
    public void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            case EventId.OnChangeAlliance:
                OnChangeAlliance();
                break;
        }
    }

    #endregion


    #region MarchLine管理


    /// <summary>
    /// Copies the store's values into a list first, so lines can be rebuilt for every known march,
    /// for example after the map view is created.
    /// </summary>
    public void CreateMarchlines()
    {
        List<MarchVO> marches = new List<MarchVO>(_allMarches.Values);
        CreateMarchlines(marches);
    }

    public Dictionary<string, MarchVO> AllMarches { get { return _allMarches; } }




    /// <summary>
    /// Requests a fresh route only when the endpoints differ from any request already pending for
    /// this march. The result comes back through CalcPathDone keyed by the march id.
    /// </summary>
    void UpdateMarchFromTo(MarchVO marchVo)
    {
        if (!NeedCalcNewPath(marchVo.MarchInfo))
            return;
        App.ProxyMgr.MapProxy.StartCalcNewPath(marchVo.src, marchVo.dst, CalcPathDone, marchVo.MarchInfo.id);
    }

    /// <summary>
    /// Does nothing until a map view exists. For each march it removes any existing line first, so
    /// a rebuilt march never leaves a stale line, then skips marches whose status has no line.
    /// </summary>
    void CreateMarchlines(List<MarchVO> newMarches)
    {
        if (MapView.Current == null)//如果没有进入过地图
            return;

        for (int i = 0; i < newMarches.Count; i++)
        {
            MarchVO marchVo = newMarches[i];

            if (MapView.Current.MarchLines.ContainsKey(marchVo.MarchInfo.id))//如果coff-mapview中已经有这条行军线 则删除
                MapView.Current.FinishMarch(marchVo.MarchInfo.id);

            if (!marchVo.HasMarchLine())
                continue;

            MarchInfo info = marchVo.MarchInfo;
            // A slave march of a mass that is marching or recalling moves inside its master's
            // line, so no route is computed for it.
            if (info.marchType == MarchType.MASS_MARCH && info.subMarchType == MarchSubType.SLAVE_MASS_MARCH && (info.marchStatus == MarchStatus.MARCH_STATUS_MARCHING || info.marchStatus == MarchStatus.MARCH_STATUS_RECALL_MASS))  // 集结加入的队伍是不需要计算路线的，他们隐藏在主力队伍中
            {
                continue;
            }
            if (!NeedCalcNewPath(marchVo.MarchInfo))
                continue;
            // The VO's drawn state is reset before the new route is requested, because the route
            // arrives later and is applied to this VO by CalcPathDone.
            marchVo.ResetData();
            App.ProxyMgr.MapProxy.StartCalcNewPath(marchVo.src, marchVo.dst, CalcPathDone, info.id);//计算两点之间真实的行军路线

        }
    }

    /// <summary>
    /// Returns false while a request for the same endpoints is still pending. Otherwise it records
    /// the new endpoints, raises the pending count and returns true, so each true result must be
    /// matched by exactly one CalcPathDone.
    /// </summary>
    bool NeedCalcNewPath(MarchInfo marchInfo)
    {
        if (_calculatingPaths.ContainsKey(marchInfo.id))
        {
            if (_calculatingPaths[marchInfo.id].IsSamePath(marchInfo.from, marchInfo.to))
            {
                return false;
            }
            _calculatingPaths[marchInfo.id].UpdatePathData(marchInfo.from, marchInfo.to);
        }
        else
        {
            _calculatingPaths[marchInfo.id] = new CalcPathData(marchInfo.from, marchInfo.to);
        }
        _calculatingPaths[marchInfo.id].AddCount();
        return true;
    }
    /// <summary>
    /// Balances the count raised in NeedCalcNewPath before anything else, so the tracking entry is
    /// released even when the march has since been removed or lost its line.
    /// </summary>
    void CalcPathDone(List<Coord> coords, string marchId)
    {
        _calculatingPaths[marchId].DecCount();
        if (_calculatingPaths[marchId].NeedRemove())
        {
            _calculatingPaths.Remove(marchId);
        }

        // The march may have gone idle or been dropped while the route was computed. In that case
        // the coordinates are thrown away.
        if (!_allMarches.ContainsKey(marchId))
            return;

        if (!_allMarches[marchId].HasMarchLine())
            return;

        _allMarches[marchId].CalcPathDone(coords);
    }

    /// <summary>
    /// Merges fresh march data into `_allMarches` and decides what the map must redraw. Each march
    /// is sorted into one of three lists: path changed, status changed, or needs a brand-new line.
    /// The sorting compares against the old VO before it is overwritten, and the lists are only
    /// processed after every VO holds the new data.
    /// </summary>
    void UpdateMarchesInfo(List<MarchInfo> newMarchInfos)
    {
        List<string> newCreateMarches = new List<string>();
        List<string> updateFromTosMarches = new List<string>();
        List<string> updateStateMarches = new List<string>();

        for (int i = 0; i < newMarchInfos.Count; i++)
        {
            MarchInfo marchInfo = newMarchInfos[i];

            // An idle march is dropped from the map, from every id set and cache except the block
            // cache, and from the store.
            if (MarchVO.IsMarchIdle(marchInfo.marchStatus))
            {
                RemoveMarchline(marchInfo.id);
                OnRemoveMarchData(marchInfo.id); 
                _allMarches.Remove(marchInfo.id);
            }
            else
            {
                if (MapView.Current != null)
                {
                    // A status without a line (for example one that is not moving) ends any drawn
                    // line at once.
                    if (!MarchVO.HasMarchLine(marchInfo.marchStatus))
                    {
                        MapView.Current.FinishMarch(marchInfo.id);
                    }
                    else
                    {
                        MarchVO oldMarch = _allMarches.ContainsKey(marchInfo.id) ? _allMarches[marchInfo.id] : null;
                        // An existing line is updated in place only when the old VO, its line and
                        // its model all still match. Any other case rebuilds the line through
                        // CreateMarchlines.
                        if (oldMarch != null && MapView.Current.MarchLines.ContainsKey(marchInfo.id) && oldMarch.IsSameModel(marchInfo))
                        {
                            if (!oldMarch.IsSamePath(marchInfo))
                                updateFromTosMarches.Add(marchInfo.id);
                            if (!oldMarch.IsSameStatus(marchInfo))
                                updateStateMarches.Add(marchInfo.id);
                        }
                        else
                        {
                            newCreateMarches.Add(marchInfo.id);
                        }
                    }
                }

                // The existing VO object is kept and its fields replaced, so references held
                // elsewhere see the new data.
                if (_allMarches.ContainsKey(marchInfo.id))
                {
                    _allMarches[marchInfo.id].MarchInfo = marchInfo;
                    _allMarches[marchInfo.id].src = new Coord(marchInfo.from);
                    _allMarches[marchInfo.id].dst = new Coord(marchInfo.to);
                }
                else
                {
                    MarchVO newMarch = new MarchVO(marchInfo);
                    _allMarches.Add(newMarch.MarchInfo.id, newMarch);
                    // The march sound plays only for marches first seen after login that belong to
                    // the local player.
                    if (App.ProxyMgr.LoginProxy.LoginSuccessful && newMarch.MarchInfo.playerInfo != null && newMarch.MarchInfo.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.player.id)
                    {
                        App.SoundMgr.Play("se_map_marchvoice", -1f, 0);
                    }
                }
            }
        }

        // Runs after all VOs are updated, so UpdateMarchFromTo reads the new src and dst.
        for (int i = 0; i < updateFromTosMarches.Count; i++)
        {
            var marchId = updateFromTosMarches[i];
            UpdateMarchFromTo(_allMarches[marchId]);
        }

        // These ids were collected only while a map view existed, which is why MapView.Current is
        // used without a check here. The job end time and duration drive the line's progress.
        for (int i = 0; i < updateStateMarches.Count; i++)
        {
            var marchInfo = _allMarches[updateStateMarches[i]].MarchInfo;
            MapView.Current.UpdateMarchState(marchInfo.id, marchInfo.jobParams.endAt, (uint)marchInfo.jobParams.duration);
        }

        List<MarchVO> newMarches = new List<MarchVO>();
        for (int i = 0; i < newCreateMarches.Count; i++)
        {
            var marchId = newCreateMarches[i];
            newMarches.Add(_allMarches[marchId]);
        }

        CreateMarchlines(newMarches);
    }


    #endregion

    #region 网络回包处理--数据处理

    /// <summary>
    /// Empties the three id sets, the own and attacker caches, and the master store. The map lines
    /// themselves are not touched here.
    /// </summary>
    public void ClearAllMarchData() {
        _selfMarchesSet.Clear();
        _attackerMarchesSet.Clear();
        _blockMarchesSet.Clear();
        _selfCacheMarches.Clear();
        _attackerCacheMarches.Clear();
        _allMarches.Clear();
    }


    /// <summary>
    /// Removes an id from every membership set and from the own and attacker caches. The caller
    /// decides whether to also drop it from `_allMarches`.
    /// </summary>
    void OnRemoveMarchData(string marchId) {
        _selfMarchesSet.Remove(marchId);
        _attackerMarchesSet.Remove(marchId);
        _blockMarchesSet.Remove(marchId);
        _selfCacheMarches.Remove(marchId);
        _attackerCacheMarches.Remove(marchId);
    }

    void RemoveMarchline(string marchId) {
        if (MapView.Current != null)
        {
            MapView.Current.FinishMarch(marchId);
        }
    }

    /// <summary>
    /// Merges one server list into one membership set and its cache. New ids are added, and ids
    /// missing from the list are removed from the set. A removed id leaves `_allMarches` and the
    /// map only when no other set still holds it. The store is then refreshed, the cache rebuilt
    /// from the set, and the tile battle index recomputed.
    /// </summary>
    void UpdateMarchesIndex(HashSet<string> currentMarchesSet, Dictionary<string, MarchVO> cachedCurrentMarchesDic, List<MarchInfo> newMarchInfos, bool isAttackerMarches)
    {
        HashSet<string> newMarchesSet = new HashSet<string>();
        List<string> toBeRemove = new List<string>();

        for (int i = 0; i < newMarchInfos.Count; i++)
        {
            MarchInfo march = newMarchInfos[i];
            newMarchesSet.Add(march.id);
            if (currentMarchesSet.Contains(march.id))
                continue;
            // In attacker lists, marches of players in the player's own alliance are skipped, as
            // are marches whose alliance id is empty.
            if (isAttackerMarches)
            {
                string allianceId = march.playerInfo.rpPlayerInfo.allianceId;
                if (string.IsNullOrEmpty(allianceId) || allianceId != App.ProxyMgr.AllianceProxy.allianceInfo.id)
                    currentMarchesSet.Add(march.id);
            }
            else
            {
                currentMarchesSet.Add(march.id);
            }
        }

        // Ids are only collected here and removed in the next loop, because a HashSet cannot be
        // changed while it is being enumerated.
        foreach (var marchId in currentMarchesSet)
        {
            if (newMarchesSet.Contains(marchId))
                continue;
            // For the player's own marches, a march that disappears while its cached VO was
            // retreating is taken as back home and shows a toast.
            if (!isAttackerMarches && cachedCurrentMarchesDic[marchId].IsRetreat())
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.march_back_to_city"));
            toBeRemove.Add(marchId);
        }

        for (int i = 0; i < toBeRemove.Count; i++)
        {
            var marchId = toBeRemove[i];
            // The id leaves this set before ShouldMarchBeRemoved runs, so that check only sees the
            // other two sets. For example, an attacker march also seen in a block stays in the
            // store.
            currentMarchesSet.Remove(marchId);
            if (!ShouldMarchBeRemoved(marchId))
                continue;
            RemoveMarchline(marchId);
            _allMarches.Remove(marchId);
        }

        UpdateMarchesInfo(newMarchInfos);

        // The cache is rebuilt from the set after UpdateMarchesInfo, so each entry points at the
        // refreshed VO in `_allMarches`.
        if (cachedCurrentMarchesDic != null)
        {
            cachedCurrentMarchesDic.Clear();
            foreach (var march in currentMarchesSet)
            {
                cachedCurrentMarchesDic[march] = _allMarches[march];
            }
        }
        UpdateTileMarches();
    }

    /// <summary>
    /// A march stays in the store while any of the three membership sets still references it.
    /// </summary>
    bool ShouldMarchBeRemoved(string marchId)
    {
        if (_selfMarchesSet.Contains(marchId))
            return false;
        if (_blockMarchesSet.Contains(marchId))
            return false;
        if (_attackerMarchesSet.Contains(marchId))
            return false;
        return true;
    }

    public MarchVO GetMarchByMarchId(string marchId) {
        return _allMarches.ContainsKey(marchId) ? _allMarches[marchId] : null;
    }

    /// <summary>
    /// Returns true for a march whose status implies a running job but which carries no job
    /// parameters. Such entries are logged as JSON and filtered out of each list before indexing,
    /// because later code reads `jobParams` without checking it.
    /// </summary>
    bool IsMarchIllegal(MarchInfo info)
    {
        bool isLegal = true;

        if (MarchVO.MarchHasJob(info.marchStatus))
        {
            if (info.jobParams == null)
                isLegal = false;
        }

        if (!isLegal)
            DebugLogger.LogError("Illegal MarchInfo : " + JsonConvert.SerializeObject(info, Formatting.Indented), DebuggerType.Common);

        return !isLegal;
    }


        #endregion

    #region 侦查


    /// <summary>
    /// 得到当前侦查等级对应的信息量
    /// </summary>
    /// <param name="sentryLevel"></param>
    /// <returns></returns>
    public SpyLevelInfo GetSpyLevelInfo(int sentryLevel)
    {
        // Each spy level above 1 turns on one more flag, in a fixed order. Example: spy_level 5
        // passes the >1 through >4 checks, turning on silver, available, power and detail, and
        // leaves the reinforce and buff flags off. Levels 0 and 1 both return an object with every
        // flag off, never null.
        var sentry = building_sentry.GetInstance(sentryLevel);
        int spyLevel = sentry == null ? 0 : sentry.spy_level;
        SpyLevelInfo info = new SpyLevelInfo();
        if (spyLevel == 0)
            return info;
        if (spyLevel > 1)
            info.showSilver = true;
        if (spyLevel > 2)
            info.showAvailable = true;
        if (spyLevel > 3)
            info.showPower = true;
        if (spyLevel > 4)
            info.showDetail = true;
        if (spyLevel > 5)
            info.showReinforceCount = true;
        if (spyLevel > 6)
            info.showReinforcePower = true;
        if (spyLevel > 7)
            info.showReinforceDetail = true;
        if (spyLevel > 8)
            info.showReinforcePlayer = true;
        if (spyLevel > 9)
            info.showBuff = true;
        return info;
    }


    public AttackersAlarmLevelInfo GetAlarmLevelInfo()
    {
        // Unlike GetSpyLevelInfo, this returns null when the warning level is 0 (no sentry built
        // or no alarm at that level), and callers treat null as no alarm at all.
        var sentryBuilding = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Sentry.ToString().ToLower());
        var sentry = sentryBuilding.level == 0 ? null : building_sentry.GetInstance((int)sentryBuilding.level);
        int warningLevel = sentry == null ? 0 : sentry.warning_level;
        AttackersAlarmLevelInfo info = new AttackersAlarmLevelInfo();
        if (warningLevel == 0)
            return null;
        // Warning level 3, for example, turns on player and time but not power. The detail flag is
        // decided by the building level rather than the warning level.
        if (warningLevel > 1)
            info.showPlayer = true;
        if (warningLevel > 2)
            info.showTime = true;
        if (warningLevel > 3)
            info.showPower = true;
        if (sentryBuilding.level > 4)
            info.showDetail = true;
        return info;
    }


    /// <summary>
    /// 是否能侦查某坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public string AbleToSpy(uint x, uint y)
    {
        // Returns null when spying is allowed, and otherwise a localized reason: spying locked, or
        // the target city is protected.
        var sentryBuilding = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Sentry.ToString().ToLower());
        var sentry = sentryBuilding.level == 0 ? null : building_sentry.GetInstance((int)sentryBuilding.level);
        int spyLevel = sentry == null ? 0 : sentry.spy_level;

        // The lowest sentry level whose config grants any spy level goes into the locked message.
        // It stays at 99 if no config row qualifies.
        var buildings = building_sentry.Find(bs => { return bs.spy_level >= 1; });
        int buildingLevel = 99;
        foreach (var building in buildings)
        {
            if (building.sentry_level < buildingLevel)
                buildingLevel = building.sentry_level;
        }

        TileData tileData = App.ProxyMgr.MapProxy.GetTileData(new Coord((int)x, (int)y));
        if (spyLevel < 1)
        {
            var options = new Dictionary<string, object>();
            options.Add("building_level", buildingLevel);
            return DI18n.T("spy.cannot_spy_locked", options);
        }
        else if(tileData != null && tileData.cityData != null)
        {
            // The city's protection end time minus the current server time; any positive remainder
            // blocks spying.
            long protectionTime = tileData.cityData.defenseUntil - Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
            if (protectionTime > 0)
            {
                return DI18n.T("spy.cannot_spy_protected_city");
            }
        }
        return null;
    }

    /// <summary>
    /// Reply to RequestFortressLevel, sent by GetSpyCost for non-city tiles. It computes the spy
    /// cost from the reported level and posts it as SpyCostGot.
    /// </summary>
    void OnRpFotress(object vo)
    {
        var data = vo as RpFortressLevel;


        var sentryBuilding = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Sentry.ToString().ToLower());

        var sentry = sentryBuilding.level == 0 ? null : building_sentry.GetInstance((int)sentryBuilding.level);
        int spyLevel = sentry == null ? 0 : sentry.spy_level;

        // Each coefficient comes from the parameter table and falls back to 100 when the key is
        // missing.
        int sentry_coefficient = parameter.HasInstance("spy_sentry_coefficient") ? int.Parse(parameter.GetInstance("spy_sentry_coefficient").parameter_value) : 100;
        int fortress_coefficient = parameter.HasInstance("spy_fortress_coefficient") ? int.Parse(parameter.GetInstance("spy_fortress_coefficient").parameter_value) : 100;
        int base_coefficient = parameter.HasInstance("spy_base_coefficient") ? int.Parse(parameter.GetInstance("spy_base_coefficient").parameter_value) : 100;
        
        // Example with every coefficient at 100, spy level 3 and fortress level 5: 100*2 + 100*5 +
        // 100 = 800. A spy level of 1 adds nothing for the sentry.
        int cost = sentry_coefficient * (spyLevel - 1) + fortress_coefficient * data.level + base_coefficient;

        App.EventMgr.Post(EventId.SpyCostGot, cost);
    }

        public void RequestFortressLevel(string playerId)
        {
            var rq = RequestVO.Create<RqGetPlayerFortressLevel>();
            rq.playerId = playerId;
            App.SocketMgr.SendProto(RequestId.H_GET_PLAYER_FORTRESS_LEVEL, rq.rqData.seqNum, rq);
        }

        /// <summary>
        /// 侦查消耗计算
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int GetSpyCost(uint x, uint y)
    {
        // For a city tile the cost is returned at once, with the same formula as OnRpFotress using
        // the city level. For owned resource, treasure, territory or super-resource tiles it
        // requests the owner's fortress level and returns 0, and the real cost then arrives
        // through the SpyCostGot event.
        int sentry_coefficient = parameter.HasInstance("spy_sentry_coefficient") ? int.Parse(parameter.GetInstance("spy_sentry_coefficient").parameter_value) : 100;
        int fortress_coefficient = parameter.HasInstance("spy_fortress_coefficient") ? int.Parse(parameter.GetInstance("spy_fortress_coefficient").parameter_value) : 100;
        int base_coefficient = parameter.HasInstance("spy_base_coefficient") ? int.Parse(parameter.GetInstance("spy_base_coefficient").parameter_value) : 100;

        var sentryBuilding = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Sentry.ToString().ToLower());

        var sentry = sentryBuilding.level == 0 ? null : building_sentry.GetInstance((int)sentryBuilding.level);
        int spyLevel = sentry == null ? 0 : sentry.spy_level;

        TileData tileData = App.ProxyMgr.MapProxy.GetTileData(new Coord((int)x, (int)y));
        if (tileData != null && tileData.cityData != null)
        {
            int cost = sentry_coefficient * (spyLevel - 1) + fortress_coefficient * (int)tileData.cityData.cityLevel + base_coefficient;
            return cost;
        }
        else if (tileData != null && (tileData.resourceData != null || tileData.treasureData != null || tileData.allianceTerritoryData != null || tileData.superResourceData != null))//这里相应坐标的侦查消耗要根据相应坐标具体的等级，所以需要向服务器再发送一次索取等级的请求
        {
            // Only the first matching tile kind is used, in this order: resource, treasure,
            // territory, super-resource. For a super-resource tile the first member is treated as
            // the owner, and no request is sent when it has no members.
            if (tileData.resourceData != null)
                RequestFortressLevel(tileData.resourceData.owner.playerId);
            else if (tileData.treasureData != null)
                RequestFortressLevel(tileData.treasureData.pid);
            else if (tileData.allianceTerritoryData != null)
                RequestFortressLevel(tileData.allianceTerritoryData.terr.createdBy);
            else if (tileData.superResourceData != null)
            {
                SuperResourceTileOwner sresoO = tileData.superResourceData.members.Count > 0 ? tileData.superResourceData.members[0] : null;
                if (sresoO != null)
                    RequestFortressLevel(sresoO.playerId);
            }
        }
        return 0;
    }

    public bool Spying { get { return _spying; } }

    /// <summary>
    /// The flag is set before sending, so Spying reads true until the request's callback runs.
    /// </summary>
    public void RequestSpy(uint x, uint y, string playerId)
    {
        _spying = true;
        var rq = RequestVO.Create<RqSpy>();
        rq.x = x;
        rq.y = y;
        rq.spyPlayerId = playerId;
        App.SocketMgr.SendProto(RequestId.H_GET_SPY_INFO, rq.rqData.seqNum, rq, true, () =>
        {
            _spying = false;
            
        });
    }

    #endregion

    #region 当前行军--集结
    public Dictionary<string, MarchVO> AttackerMarches { get { return _attackerCacheMarches; } }

        /// <summary>
        /// Searches the detail list from the latest target-march-list reply and returns the list's
        /// default value when no entry has that id.
        /// </summary>
        public MarchDetailInfo GetMarchDetail(string marchId)
        {
            return _detailList.Find(md => { return md.id == marchId; });
        }

    /// <summary>
    /// Malformed entries are removed before indexing. The detail list is taken from the same reply,
    /// so GetMarchDetail matches the current attacker set.
    /// </summary>
    void OnRpTargetMarchList(object vo)
        {
            var proto = vo as RpTargetMarchList;
            _detailList = proto.detailList;
            proto.marchList.RemoveAll(_marchInfo => { return IsMarchIllegal(_marchInfo); });
            UpdateMarchesIndex(_attackerMarchesSet, _attackerCacheMarches, proto.marchList, true);
            App.EventMgr.Post(EventId.AttackerMarchesReceived);
        }

       

        /// <summary>
        /// 得到可见的敌方行军
        /// </summary>
        public Dictionary<string, MarchVO> VisibleAttackersMarches()
        {
            // Returns null when no alarm is available, so callers can tell "cannot see" apart from
            // "no attackers". Otherwise it returns a new dictionary holding only the hostile
            // attacker marches.
            AttackersAlarmLevelInfo info = GetAlarmLevelInfo();
            if (info == null)
                return null;
            Dictionary<string, MarchVO> marches = new Dictionary<string, MarchVO>();
            foreach (var march in AttackerMarches)
            {
                if (march.Value.IsHostileMarch())
                {
                    marches.Add(march.Key, march.Value);
                }
            }
            return marches;
        }

        /// <summary>
        /// 判断某坐标是否受到攻击
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool IsCoordBeAttacked(uint x, uint y)
        {
            // Goes through the global MarchProxy instance. A coordinate counts as attacked only
            // when a visible hostile march that is marching or in battle targets exactly that x
            // and y.
            var attackerMarches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
            if (attackerMarches == null)
                return false;
            foreach (var attacker in attackerMarches.Values)
            {
                if (attacker.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || attacker.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING)
                {
                    if (attacker.MarchInfo.to.x == x && attacker.MarchInfo.to.y == y)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否受到 针对本京的行军
        /// </summary>
        /// <returns></returns>
        public bool HasCityAttackers()
        {
            // Checks every cached attacker march, without the visibility filter, and counts only
            // those in battle status whose target is the player's city coordinate.
            foreach (var marchPair in this.AttackerMarches)
            {
                var march = marchPair.Value.MarchInfo;
                if (march.marchStatus == MarchStatus.MARCH_STATUS_BATTLE &&
                    march.to.x == App.ProxyMgr.CityProxy.city.Coord().x &&
                    march.to.y == App.ProxyMgr.CityProxy.city.Coord().y)
                    return true;
            }
            return false;
        }

        #endregion



        #region 自己的行军

        public Dictionary<string, MarchVO> Marches { get { return _selfCacheMarches; } }

        /// <summary>
        /// Linear scan of the store that returns the first match in dictionary order, or null when
        /// no march uses that team.
        /// </summary>
        public MarchVO GetMarchByMarchTeamId(string marchTeamId)
        {
            foreach (KeyValuePair<string, MarchVO> id in _allMarches)
            {
                if (id.Value.MarchInfo.marchTeamId == marchTeamId)
                {
                    return id.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the master march of a mass whose member list includes the team. This is used when
        /// the team only rides inside another player's mass.
        /// </summary>
        public MarchVO GetMasterMassMarchByMarchTeamId(string marchTeamId)
        {
            foreach (KeyValuePair<string, MarchVO> id in _allMarches)
            {
                if (id.Value.MarchInfo.massMarchInfo != null && id.Value.MarchInfo.marchType == MarchType.MASS_MARCH && id.Value.MarchInfo.subMarchType == MarchSubType.MASTER_MASS_MARCH)
                {
                    foreach (var member in id.Value.MarchInfo.massMarchInfo.memberList)
                    {
                        if (member.marchTeam.marchTeamId == marchTeamId)
                        {
                            return id.Value;
                        }
                    }
                }
            }
            return null;
        }

        public bool IsMine(string marchId)
        {
            return _selfMarchesSet.Contains(marchId);
        }

        #region 行军出击

        /// <summary>
        /// Sends the same attack request as an ordinary attack, without the protection prompt that
        /// RequestAttackCityMarch adds.
        /// </summary>
        public void RequestAttackPVEMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            DoRequestAttackMarch(src, dst, teamId, ty);
        }

        public void RequestAttackBossPveMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            var rq = RequestVO.Create<RqAttackMarch>();
            // Coordinates are narrowed to ushort in these march requests, while fortress, sweep,
            // mass and territory requests use uint.
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.marchTeamId = teamId;
            rq.siegeCount = 0;
            rq.positionType = ty;
            App.SocketMgr.SendProto(RequestId.H_POST_PVE_BOSS_ATTACK_MARCH, rq.rqData.seqNum, rq);
        }

        /// <summary>
        /// While the player's city is under protection, the request is only sent from the confirm
        /// action of a dialog warning that protection will be cancelled. Cancelling the dialog
        /// sends nothing.
        /// </summary>
        public void RequestAttackCityMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            if (App.ProxyMgr.CityProxy.IsUnderProtection())
            {
                App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.cancel_protection"),
                    () => { DoRequestAttackMarch(src, dst, teamId, ty); }));
                return;
            }
            DoRequestAttackMarch(src, dst, teamId, ty);
        }


        public void RequestFFortressMarch(string fortressId, string teamId, Coord src, MarchStartPositionType ty)
        {
            // The target fortress must belong to the player's own camp, and the assertion checks
            // this before any request is built.
            Utils.Assert(BorderFortressProxy.IsMyCampFortress(fortressId), string.Empty);
            if (App.ProxyMgr.CityProxy.IsUnderProtection())
            {
                App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.cancel_protection"),
                    () => { DoRequestFFortressMarch(fortressId, teamId, src, ty); }));
                return;
            }
            DoRequestFFortressMarch(fortressId, teamId, src, ty);
        }

        void DoRequestFFortressMarch(string fortressId, string teamId, Coord src, MarchStartPositionType ty)
        {
            var rq = RequestVO.Create<RqFrontierFortressMarch>();
            rq.fortressId = fortressId;
            rq.marchTeamId = teamId;
            rq.fromX = (uint)src.x;
            rq.fromY = (uint)src.y;
            rq.positionType = ty;
            App.SocketMgr.SendProto(RequestId.H_CREATE_FRONTIER_FORTRESS_MARCH, rq.rqData.seqNum, rq);
        }

        void DoRequestAttackMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            var rq = RequestVO.Create<RqAttackMarch>();
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.marchTeamId = teamId;
            rq.positionType = ty;
            rq.siegeCount = 0;
            App.SocketMgr.SendProto(RequestId.H_POST_ATTACK_MARCH, rq.rqData.seqNum, rq);
        }

        public void RequestMiningMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            var tileData = App.ProxyMgr.MapProxy.GetTileData(dst);
            // The protection prompt appears only when the target resource tile has an owner whose
            // relation to the player is neither self nor alliance. Unowned tiles and tiles held by
            // allies are gathered without a prompt.
            if (App.ProxyMgr.CityProxy.IsUnderProtection() && tileData != null && tileData.resourceData != null && tileData.resourceData.owner != null)
            {
                var rel = TempRelationFunc.GetRelation(tileData.resourceData.owner.playerId, tileData.resourceData.owner.allianceId, tileData.resourceData.owner.playerCamp);
                if (rel != RelationType.my && rel != RelationType.guild)
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.cancel_protection"),
                        () => { DoRequestMiningMarch(src, dst, teamId, ty);
                            }));
                    return;
                }
            }

            DoRequestMiningMarch(src, dst, teamId, ty);
        }

        void DoRequestMiningMarch(Coord src, Coord dst, string teamId, MarchStartPositionType posTy)
        {
            var rq = RequestVO.Create<RqMiningMarch>();
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.marchTeamId = teamId;
            rq.positionType = posTy;
            App.SocketMgr.SendProto(RequestId.H_POST_MINING_MARCH, rq.rqData.seqNum, rq);
        }

        public void RequestTreasureMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
           DoRequestTreasureMarch(src, dst, teamId, ty);
        }

        void DoRequestTreasureMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            // Uses the same request structure as mining; only the request id sent differs.
            var rq = RequestVO.Create<RqMiningMarch>();
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.marchTeamId = teamId;
            rq.positionType = ty;
            App.SocketMgr.SendProto(RequestId.H_POST_TREASURE_MARCH, rq.rqData.seqNum, rq);
        }

        public void ReqAllianceBossAttackMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            DoReqAllianceBossAttackMarch(src, dst, teamId, ty);
        }

        void DoReqAllianceBossAttackMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            var rq = RequestVO.Create<RqAttackMarch>();
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.marchTeamId = teamId;
            rq.siegeCount = 0;
            rq.positionType = ty;
            App.SocketMgr.SendProto(RequestId.H_POST_BOSS_SUMMON_ATTACK_MARCH, rq.rqData.seqNum, rq);
        }

        #endregion


        /// <summary>
        /// The same filter-then-index path as the attacker list, but for the player's own marches.
        /// MyMarchUpdated is posted after the store and caches are refreshed.
        /// </summary>
        void OnRpMarches(object vo)
        {
            var proto = vo as RpMarches;
            proto.marches.RemoveAll(march => { bool illegal = IsMarchIllegal(march); return illegal; });
            UpdateMarchesIndex(_selfMarchesSet, _selfCacheMarches, proto.marches, false);
            App.EventMgr.Post(EventId.MyMarchUpdated);
        }

        #endregion



        #region 行军预测

        /// <summary>
        /// Block lists only add ids to the set and never remove any, unlike UpdateMarchesIndex.
        /// Marches leave the store only when they turn idle through UpdateMarchesInfo.
        /// </summary>
        void UpdateMarchesIndexBlock(HashSet<string> currentMarchesSet, Dictionary<string, MarchVO> cachedCurrentMarchesDic, List<MarchInfo> newMarchInfos)
        {
            HashSet<string> newMarchesSet = new HashSet<string>();

            for (int i = 0; i < newMarchInfos.Count; i++)
            {
                MarchInfo march = newMarchInfos[i];
                newMarchesSet.Add(march.id);
                if (currentMarchesSet.Contains(march.id))
                    continue;
                currentMarchesSet.Add(march.id);
            }

            UpdateMarchesInfo(newMarchInfos);

            if (cachedCurrentMarchesDic != null)
            {
                cachedCurrentMarchesDic.Clear();
                foreach (var march in currentMarchesSet)
                {
                    cachedCurrentMarchesDic[march] = _allMarches[march];
                }
            }
            UpdateTileMarches();
        }


        /// <summary>
        /// Full refresh of the marches inside the viewed map blocks, merged through the add-only
        /// block path.
        /// </summary>
        void OnRpRefreshMarchesInBlocks(object vo)
        {
            var proto = vo as RpRefreshMarchesInBlock;
            proto.marchList.RemoveAll(_marchInfo => { return IsMarchIllegal(_marchInfo); });
            UpdateMarchesIndexBlock(_blockMarchesSet, _blockCacheMarches, proto.marchList);
        }

        void OnRpUpdateMarchesInBlocks(object vo)
        {
            var proto = vo as RpUpdateMarchesInBlock;
            // Only the first march in the update is registered in the block set, and only if it
            // survives the illegal-entry filter. The block cache is not rebuilt here.
            string firstId = proto.marchList.Count > 0 ? proto.marchList[0].id : null;

            proto.marchList.RemoveAll(_marchInfo => { return IsMarchIllegal(_marchInfo); });
            if (firstId != null && proto.marchList.Exists(m => m.id == firstId) && !_blockMarchesSet.Contains(firstId))
                _blockMarchesSet.Add(firstId);
            UpdateMarchesInfo(proto.marchList);
            UpdateTileMarches();

            // Listeners are told about block marches only after an incremental update like this
            // one.
            App.EventMgr.Post(EventId.BlockMarchesReceived);
        }

        public Dictionary<Coord, List<MarchInfo>> TileMarches { get { return _tileMarches; } }

        /// <summary>
        /// Returns null rather than an empty list when no battling march targets that tile.
        /// </summary>
        public List<MarchInfo> GetTileMarchList(Coord coord)
        {
            return _tileMarches.ContainsKey(coord) ? _tileMarches[coord] : null;
        }

        public bool IsInBattle(Coord coord)
        {
            if (!_tileMarches.ContainsKey(coord))
                return false;
            return _tileMarches[coord].Count > 0;
        }

        /// <summary>
        /// Rebuilds the whole index from scratch after every merge, grouping each battling march
        /// under its destination coordinate, then notifies listeners.
        /// </summary>
        void UpdateTileMarches()
        {
            _tileMarches.Clear();
            foreach (var march in AllMarches)
            {
                if (march.Value.IsBattling())
                {
                    if (!_tileMarches.ContainsKey(march.Value.dst))
                        _tileMarches.Add(march.Value.dst, new List<MarchInfo>());
                    _tileMarches[march.Value.dst].Add(march.Value.MarchInfo);
                }
            }
            App.EventMgr.Post(EventId.TileMarchesUpdated);
        }

        #endregion


        #region 联盟援军
        public List<RpReinforceTeam> ReinforceTeams { get { return _reinforceTeams; } }

        /// <summary>
        /// Destination and source are narrowed to ushort like the other march requests. The reply
        /// is not handled here.
        /// </summary>
        public void RequestReinforceMarch(Coord src, Coord dst, string teamId, MarchStartPositionType ty)
        {
            var rq = RequestVO.Create<RqReinforceMarch>();
            rq.toX = (ushort)dst.x;
            rq.toY = (ushort)dst.y;
            rq.fromX = (ushort)src.x;
            rq.fromY = (ushort)src.y;
            rq.marchTeamId = teamId;
            rq.positionType = ty;
            App.SocketMgr.SendProto(RequestId.H_PUT_REINFORCE_MARCH, rq.rqData.seqNum, rq);
        }

        /// <summary>
        /// Replaces the whole team list with the server's list.
        /// </summary>
        void OnRpReinforceTeams(object vo)
        {
            var proto = vo as RpReinforceTeams;
            _reinforceTeams = proto.teams;
            App.EventMgr.Post(EventId.AllianceReinforceReceived);
        }

        /// <summary>
        /// The body is empty; the server answers with a reinforce-teams reply handled by
        /// OnRpReinforceTeams.
        /// </summary>
        public void GetReinforceMarches()
        {
            var rq = RequestVO.CreateEmpty();
            App.SocketMgr.SendProto(RequestId.H_GET_REINFORCE_TEAMS, rq.seqNum, rq);
        }
        #endregion

        #region Pve扫荡

        public void RequestSweep(Coord dst, Coord fromCoord, string teamId, bool isSuper)
        {
            RqSweepMonster rq = RequestVO.Create<RqSweepMonster>();
            rq.marchTeamId = teamId;
            // A sweep is always sent once, and `isSuper` only selects which request id is used.
            rq.times = 1;
            rq.toX = (uint)dst.x;
            rq.toY = (uint)dst.y;
            rq.fromX = (uint)fromCoord.x;
            rq.fromY = (uint)fromCoord.y;
            RequestId requestId = (RequestId)(isSuper ? 3038 : 3305);
            App.SocketMgr.SendProto(requestId, rq.rqData.seqNum, rq);
        }

        void OnRpSweepResult(object vo)
        {
            var proto = vo as proto_structs.RpSweepMonsterResult;
            App.EventMgr.Post(EventId.PveSweepReceived, proto.battle);
        }

        #endregion

        #region 集结

        public List<MarchInfo> MassMarchList { get { return mMassMarchList; } }
        public uint MassAttackCount { get; set; }
        public uint MassDefenseCount { get; set; }

        /// <summary>
        /// Linear search of the cached mass list. It returns null before the first list reply or
        /// when the id is absent.
        /// </summary>
        public MarchInfo GetMassMarchInfo(string marchId)
        {
            if (mMassMarchList == null)
                return null;

            for (int i = 0; i < mMassMarchList.Count; i++)
            {
                MarchInfo info = mMassMarchList[i];
                if (info.id == marchId)
                    return info;
            }
            return null;
        }

        /// <summary>
        /// 可创建/加入集结的玩家等级.
        /// </summary>
        public int MassedAblePlayerLevel
        {
            get
            {
                // Read straight from the parameter table with int.Parse on every access; the key
                // is not checked before the lookup.
                return int.Parse(parameter.GetInstance("can_be_mass_need_player_level").parameter_value);
            }
        }

        #region 请求

        public void RequestMassMarchList(MassMarchType massType)
        {
            var rq = RequestVO.Create<RqGetMassMarchList>();
            rq.type = massType;
            // The requested type is remembered so that later single-march updates of other types
            // can be told apart and ignored.
            massListType = massType;
            App.SocketMgr.SendProto(RequestId.H_GET_MASS_MARCH_LIST, rq.rqData.seqNum, rq, true);
        }

        public void RequestCreateMassMarch(Coord fromCoord, Coord toCoord, string marchTeamId, uint time, SocketMgr.SuccessCallback sc)
        {
            // Returns silently when the team is unknown. Otherwise an idle team sets out from the
            // city at `fromCoord`, and a busy team is marked as starting from a stronghold, taking
            // its current march's destination as the source when that march is known.
            var info = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(marchTeamId);
            if (info == null)
            {
                return;
            }

            Coord src = fromCoord;
            MarchStartPositionType ty = MarchStartPositionType.POSITION_CITY;
            if (info.status == MarchTeamStatus.TEAM_IDLE)
            {
                ty = MarchStartPositionType.POSITION_CITY;
            }
            else
            {
                ty = MarchStartPositionType.POSITION_ALLIANCE_STRONGHOLD;
                var vo = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeamId);
                if (vo != null)
                {
                    src = vo.dst;
                }
            }

            // The request is built in a closure so the same send can run either straight away or
            // from the confirm action of the shield-break dialog.
            System.Action doCreateMass = () =>
            {
                RqCreateMassMarch rq = RequestVO.Create<RqCreateMassMarch>();
                rq.fromX = (uint)src.x;
                rq.fromY = (uint)src.y;
                rq.toX = (uint)toCoord.x;
                rq.toY = (uint)toCoord.y;
                rq.marchTeamId = marchTeamId;
                rq.duration = time;
                rq.positionType = ty;
                App.SocketMgr.SendProto(RequestId.H_CREATE_MASS_MARCH, rq.rqData.seqNum, rq, true, sc);
            };

            if (App.ProxyMgr.CityProxy.IsUnderProtection())
            {
                App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, 
                    new Tupple<string, Action>(DI18n.T("mass.sponsor.prompt.break_shield"), () => doCreateMass()),
                     null ,null , GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
            }
            else
            {
                doCreateMass();
            }
        }

        public void RequestJoinMassMarch(Coord src, string marchTeamId, string marchId, MarchStartPositionType ty)
        {
            // Same pattern as creating a mass: the join request is sent at once unless the city is
            // protected, in which case only the dialog's confirm action sends it.
            System.Action doJoinMass = () =>
            {
                RqJoinMassMarch rq = RequestVO.Create<RqJoinMassMarch>();
                rq.marchId = marchId;
                rq.marchTeamId = marchTeamId;
                rq.fromX = (uint)src.x;
                rq.fromY = (uint)src.y;
                rq.positionType = ty;
                App.SocketMgr.SendProto(RequestId.H_JOIN_MASS_MARCH, rq.rqData.seqNum, rq, true);
            };

            if (App.ProxyMgr.CityProxy.IsUnderProtection())
            {
                App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm,
                    new Tupple<string, Action>(DI18n.T("mass.participant.prompt.break_shield"), () => doJoinMass()));
            }
            else
            {
                doJoinMass();
            }

        }

        public void RequestDismissMassMarch(string marchID, SocketMgr.SuccessCallback sc)
        {
            RqDismissMassMarch rq = RequestVO.Create<RqDismissMassMarch>();
            rq.marchId = marchID;
            App.SocketMgr.SendProto(RequestId.H_DISMISS_MASS_MARCH, rq.rqData.seqNum, rq, true, sc);
        }

        #endregion

        /// <summary>
        /// The list is emptied in place rather than set to null, so MassMarchList reads as empty
        /// and the update handlers keep working.
        /// </summary>
        void OnChangeAlliance()
        {
            if (mMassMarchList != null)
            {
                mMassMarchList.Clear();
            }
        }
        /// <summary>
        /// Keeps every mass march that is not retreating and sorts them by player id with
        /// String.Compare. The previous list is cleared before being replaced, so a caller still
        /// holding the old reference sees it empty.
        /// </summary>
        void OnRpMassMarchList(object vo)
        {
            RpMassMarchList rp = vo as RpMassMarchList;

            List<MarchInfo> tmp = new List<MarchInfo>();

            for (int i = 0; i < rp.massMarchList.Count; i++)
            {
                var info = rp.massMarchList[i];

                if (info.marchStatus != MarchStatus.MARCH_STATUS_RETREAT)
                {
                    tmp.Add(info);
                }
            }

            tmp.Sort((infoA, infoB) =>
            {
                return String.Compare(infoA.playerInfo.rpPlayerInfo.playerId, infoB.playerInfo.rpPlayerInfo.playerId);
            });
            if (mMassMarchList != null)
            {
                mMassMarchList.Clear();
            }

            mMassMarchList = tmp;

            App.EventMgr.Post(EventId.MassMarchUpdate);
        }

        /// <summary>
        /// Applies a single-march update to the cached list. It is ignored before the first list
        /// reply or when its mass type differs from the last requested list.
        /// </summary>
        void OnRpMassMarchInfo(object vo)
        {
            if (mMassMarchList == null)
                return;

            RpMassMarchInfo rp = vo as RpMassMarchInfo;
            MarchInfo info = rp.massMarchInfo;

            bool foundSameInfoFlag = false;

            var massType = MassUtils.GetMassType(info);

            if (massType != massListType)
            {
                return;
            }

            for (int i = 0; i < mMassMarchList.Count; i++)
            {
                MarchInfo item = mMassMarchList[i];

                if (item.id == info.id )
                {
                    if (info.marchStatus != MarchStatus.MARCH_STATUS_RETREAT)
                    {
                        mMassMarchList[i] = info;
                        // The toast fires only when the local player is a member of this mass and
                        // some member has just arrived, as found by HasNewArrivedMember.
                        if (MassUtils.IsMarchMember(info) && HasNewArrivedMember(item.massMarchInfo.memberList, info.massMarchInfo.memberList))
                        {
                            App.GUIMgr.ShowTextToaster(DI18n.T("mass.participant.toaster.join"));
                        }
                    }
                    else
                    {
                        mMassMarchList.RemoveAt(i);
                    }
                    foundSameInfoFlag = true;
                }
            }

            // An update for a march not yet listed is appended, unless it is retreating.
            if (!foundSameInfoFlag && info.marchStatus != MarchStatus.MARCH_STATUS_RETREAT)
            {
                mMassMarchList.Add(info);
            }

            App.EventMgr.Post(EventId.MassMarchUpdate);
        }

        /// <summary>
        /// Compares every new member with every previous one by march id. It returns true when any
        /// member went from JOIN_MASS in the old list to WAIT_MASS in the new one, meaning it has
        /// reached the rally point.
        /// </summary>
        bool HasNewArrivedMember(List<MassMarchMember> prevList, List<MassMarchMember> newList)
        {
            for (int i = 0; i < newList.Count; i++)
            {
                MassMarchMember newItem = newList[i];
                for (int j = 0; j < prevList.Count; j++)
                {
                    MassMarchMember prevItem = prevList[j];

                    if (newItem.marchId == prevItem.marchId && newItem.marchStatus == MarchStatus.MARCH_STATUS_WAIT_MASS && prevItem.marchStatus == MarchStatus.MARCH_STATUS_JOIN_MASS)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the first entry with the dismissed id and posts MassMarchUpdate only when
        /// something was actually removed.
        /// </summary>
        void OnRpDeleteMassMarch(object vo)
        {
            if (mMassMarchList == null)
                return;

            RpDismissedMassMarch rp = vo as RpDismissedMassMarch;
            bool removeFlag = false;

            for (int i = 0; i < mMassMarchList.Count; i++)
            {
                MarchInfo item = mMassMarchList[i];
                if (item.id == rp.marchId)
                {
                    mMassMarchList.RemoveAt(i);
                    removeFlag = true;
                    break;
                }
            }

            if (removeFlag)
            {
                App.EventMgr.Post(EventId.MassMarchUpdate);
            }
        }

        void OnRpMassMarchCount(object vo)
        {
            RpMassMarchCount rp = vo as RpMassMarchCount;
            // Active counts are stored as attack masses and passive counts as defense masses.
            MassAttackCount = rp.activeMassMarchCount;
            MassDefenseCount = rp.passiveMassMarchCount;
            App.EventMgr.Post(EventId.MassMarchCountUpdate);
        }

        /// <summary>
        /// Uses the mining request structure with the territory request id, and passes both
        /// callbacks through to SendProto.
        /// </summary>
        public void CreatAllianceTerritoryMarch(Coord src, Coord dst, string marchTeamId, MarchStartPositionType posType, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
        {
            System.Action doCreatTerritoryMarch = () =>
            {
            var rq = RequestVO.Create<RqMiningMarch>();
            rq.fromX = (uint)src.x;
            rq.fromY = (uint)src.y;
            rq.toX = (uint)dst.x;
            rq.toY = (uint)dst.y;
            rq.marchTeamId = marchTeamId;
                rq.positionType = posType;
                App.SocketMgr.SendProto(RequestId.H_POST_CREATE_ALLIANCE_TERRITORY_MARCH, rq.rqData.seqNum, rq,true,sc,fc);
            };
            var tileData = App.ProxyMgr.MapProxy.GetTileData(dst);
            // The protection prompt appears only when the territory belongs to another alliance.
            // The tile and its territory data are read without a null check, so the destination
            // must be a loaded territory tile.
            if (App.ProxyMgr.CityProxy.IsUnderProtection() && tileData.allianceTerritoryData.allianceId != App.ProxyMgr.AllianceProxy.allianceInfo.id)
            {
                App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.cancel_protection"),
                    () => { doCreatTerritoryMarch(); }));

            }
            else
            {
                doCreatTerritoryMarch();
            }
        }
        #endregion

        #region 从联盟跳转到行军支持

        /// <summary>
        /// Acts only on transport jobs whose job id matches a known march that is still marching.
        /// It focuses that march on the map, switching to the map scene first when another scene is
        /// showing.
        /// </summary>
        public void HandlePositionTransport(JobVO job)
        {
            if (job == null || job.Type != JobVO.JobType.Transport)
                return;
            string marchId = job.JobID;
            MarchVO march = GetMarchByMarchId(marchId);
            if (march == null)
                return;
            if (march.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING)
            {
                if (App.SceneMgr.IsInMapScene)
                {
                    MapView.Current.SetFocusMarch(march.MarchInfo.id, true);
                }
                else
                {
                    GameUtils.SwitchToMapScene(new SceneMap.EnterArg()
                    {
                        action = SceneMap.EnterArg.Action.FocusOnMarch,
                        marchId = march.MarchInfo.id
                    });
                }
            }
        }


        #endregion
}
