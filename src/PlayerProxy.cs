/*
 * Holds the local player's latest server snapshot and derives client values from it: regenerating
 * energy, free trade-station refreshes, glory rank data, and a per-player level-change time kept
 * in PlayerPrefs. Snapshots arrive through the PLAYER response listener, which calls Seed. Seed
 * compares the new level with the old one before replacing _player, then refreshes dependent
 * proxies, posts update events and checks for an alliance change. Most members dereference
 * _player, so they need at least one Seed after DoInit. Energy and free-trade counts are a stored
 * count plus the whole cooldown periods elapsed since a server timestamp, which is given in
 * seconds and scaled to milliseconds.
 */
using System;
using UnityEngine;

public class PlayerProxy : Proxy
{
    public const uint maxPlayerLevel = 100;
    public const int GloryRewardRefreshTime = 4;//声望领奖 重置时间
    public const uint EnergyGetOneBuyTimes = 50; //购买一个体力需要的游戏币

    /// <summary>
    /// Replaced wholesale by Seed and set to null in DoDestroy; every member that reads player
    /// assumes it is non-null.
    /// </summary>
    private proto_structs.RpPlayer _player;

    #region energy

    // takes 360,000ms (6 minutes) to add one energy
    public const long ENERGY_SPAWN_COOLDOWN = 360000;
    //ori value 80
    private const uint EnergyLimitInitValue = 80;

    // buy how many times for energy today
    private uint _eneryBuyTimes = 0;
    #endregion energy

    #region feat

    // buy how many times for feats today
    private int _featBuyTimes = 0;

    // max refresh times for free refresh
    private int _max_free_times = -1;
    #endregion

    //前一个公会id
    private string mPreAllianceId;
    /// <summary>
    /// Stays false until the first CheckAllianceUpdate. That first call records the alliance id
    /// without posting OnChangeAlliance, so the first snapshot never counts as an alliance switch.
    /// </summary>
    private bool mHasInitAllianceId;
    public PlayerProxy()
    {
    }
    #region

    public proto_structs.RpPlayer player
    {
        get { return _player; }
    }

    public string playerId
    {
        // Throws a NullReferenceException before the first Seed, since _player is null until then.
        get { return _player.id; }
    }
    
    public uint eneryBuyTimes
    {
        get { return _eneryBuyTimes; }
    }
    public int featBuyTimes
    {
        get { return _featBuyTimes; }
    }

   
    #endregion

    #region method

    /// <summary>
    /// Seeds the player.
    /// </summary>
    /// <param name="player">Player.</param>
    public void Seed(proto_structs.RpPlayer player)
    {
        //If the user is not in FTE, Check if there is a player level upgrade.
        if( !AppEnv.IsFTE && _player != null && _player.level != player.level )
        {
            // Runs only outside FTE, when a previous snapshot exists and the level differs in
            // either direction. The setter keys on the id of the current _player, which is still
            // the previous snapshot here, because the assignment below comes afterwards.
            LevelChangedAt = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            FTETriggerCondition.isLevelUp = true;
            PlatformManager.Instance.DataSDK.RecordPlayerSetLevel(
                player.id, (int)player.level,
                player.name, player.realmId.ToString(), AppEnv.realmNameDict[player.realmId] );
		    // playerId and CreateAt read the previous snapshot, while name, level and realm come
		    // from the incoming one.
		    PlatformManager.Instance.PlatformSDK.UploadPlayerData(
                "upgradeRole", playerId, player.name,
                player.level, player.realmId, AppEnv.realmNameDict[player.realmId],
                CreateAt, LevelChangedAt);
        }

        // Assigned only after the level comparison above, which needs the old value; everything
        // below reads the new snapshot.
        _player = player;

        // GeneralProxy may not exist yet, so in that case the refresh is skipped instead of
        // throwing.
        if (App.ProxyMgr.GeneralProxy != null)
        {
            App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
        }

        // Clears alliance chat on every snapshot for which AllianceProxy reports no alliance, then
        // tells chat filters to update.
        if (!App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.ProxyMgr.ChatProxy.ClearMsgsByChannel(proto_structs.ChatChannelType.CH_ALLIANCE);
            App.EventMgr.Post(EventId.ChatFilterUpdated, null);
        }

        App.EventMgr.Post(EventId.PlayerUpdate, null);

        App.EventMgr.Post(EventId.QuestsDataUpdated, null);

        // Must come after _player is replaced, because it compares against the new allianceId.
        CheckAllianceUpdate();
    }
    public override void DoInit()
    {
        RegisterNetworkHandlers();
    }

    public override void DoDestroy()
    {
        _player = null;

        UnRegisterNetworkHandlers();
    }

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(common.ResponseId.PLAYER, OnRqPlayer);
        // energy
        App.SocketMgr.AddListener(common.ResponseId.ENERGY_BUY_TIMES, OnRpEnergyBuyTimes);

        // feat
        App.SocketMgr.AddListener(common.ResponseId.BUY_FEATS_TIMES, OnRpBuyFeatsTimes);
    }
    public void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(common.ResponseId.PLAYER, OnRqPlayer);
        // energy
        App.SocketMgr.RmListener(common.ResponseId.ENERGY_BUY_TIMES, OnRpEnergyBuyTimes);

        // feat
        App.SocketMgr.RmListener(common.ResponseId.BUY_FEATS_TIMES, OnRpBuyFeatsTimes);
    }

    #region handle network
    private void OnRqPlayer(object rp)
    {
        var p = rp as proto_structs.RpPlayer;
        // Objects that are not an RpPlayer are ignored, so Seed never receives null from this
        // path.
        if (p != null)
            Seed(p);
    }

    /// <summary>
    /// check alliance changed
    /// call this function after player changed
    /// </summary>
    private void CheckAllianceUpdate()
    {
        if (!mHasInitAllianceId)
        {
            mPreAllianceId = _player.allianceId;
            mHasInitAllianceId = true;
            return;
        }

        // Any change of id, including to or from null or empty, posts OnChangeAlliance once. It
        // also updates the remembered id, so a later snapshot with the same id stays silent.
        if (mPreAllianceId != _player.allianceId)
        {
            mPreAllianceId = _player.allianceId;

            App.EventMgr.Post(EventId.OnChangeAlliance, null);
        }
    }
    #endregion handle network

    #region energy

    /// <summary>
    /// handle network
    /// </summary>
    /// <param name="rp"></param>
    private void OnRpEnergyBuyTimes(object rp)
    {
        var brp = rp as proto_structs.RpEnergyBuyTimes;
        // Overwrites the cached count before posting EnergyBuyTimesUpdate, so listeners read the
        // new value through eneryBuyTimes.
        _eneryBuyTimes = brp.value;
        App.EventMgr.Post(EventId.EnergyBuyTimesUpdate, null);
    }
    /// <summary>
    /// server pushedback user profile automatically 
    /// request extra for buy times only
    /// OnRpEnergyBuyTimes will be called. 
    /// </summary>
    public void RequestEnergyBuyTimes()
    {
        proto_structs.RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_GET_ENERGY_BUY_TIMES, rq.seqNum, rq, true, null, null);
    }

    /// <summary>
    /// request to buy feat, level means player buy grade feat
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="sc"></param>
    public void RequestBuyFeat(int grade, SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        proto_structs.RqBuyFeats rq = RequestVO.Create<proto_structs.RqBuyFeats>();
        // A negative grade wraps to a large uint in this cast.
        rq.grade = (uint)grade;
        App.SocketMgr.SendProto(common.RequestId.H_BUY_FEATS, rq.rqData.seqNum, rq, true, sc, fc);
    }
    /// <summary>
    /// Request to buy energy.
    /// </summary>
    /// <param name="times"></param>
    /// <param name="sc"></param>
    public void RequestBuyEnergy(uint times, SocketMgr.SuccessCallback sc)
    {
        proto_structs.RqBuyEnergyTimes rq = RequestVO.Create<proto_structs.RqBuyEnergyTimes>();
        rq.value = times;
        App.SocketMgr.SendProto(common.RequestId.H_PUT_BUY_ENERGY_TIMES, rq.rqData.seqNum, rq, true, sc, null);
    }

    /// <summary>
    /// Returns the max energy limit.
    /// </summary>
    /// <returns>The energy limit.</returns>
    public uint GetEnergyLimit()
    {
        proto_structs.Building bd = App.ProxyMgr.CityProxy.GetBuilding(BuildingTypeName.Get(BuildingType.HallofWar));
        // A missing hall or a level-0 hall falls back to the fixed 80; otherwise the hall table
        // row for the building's level supplies stamina_limit.
        if ( bd == null || bd.level == 0 )
            return EnergyLimitInitValue;

        GDSKit.building_hallofwar hall = GDSKit.building_hallofwar.GetInstance((int)bd.level);

        return (uint)hall.stamina_limit;
    }
    public uint GetCurrentEnergy()
    {
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        // lastEnergySpawnAt is in seconds and is scaled here to milliseconds to match
        // CurrentServerTimeMS.
        long then = player.lastEnergySpawnAt * 1000;

        long delta = 0;

        // When server time is not past the spawn time, delta stays 0 instead of the unsigned
        // subtraction underflowing.
        if (now > (ulong)then)
            delta = Convert.ToInt64(now - (ulong)then);

        // current energy
        uint curEnergy = Convert.ToUInt32(player.energy);

        // add certain energy at certain duration
        curEnergy += Convert.ToUInt32(delta / ENERGY_SPAWN_COOLDOWN);

        uint max = GetEnergyLimit();

        curEnergy = Math.Min(max, curEnergy);

        // Example: energy 10, 1,000,000 ms since the last spawn and limit 80. Integer division
        // 1,000,000 / 360,000 gives 2 whole periods, so the result is 12. The Max keeps a stored
        // energy above the limit, such as 95, from being cut down to 80.
        return Math.Max(curEnergy, player.energy);
    }
    public ulong GetEnergyFullTime()
    {
        uint max = GetEnergyLimit();

        // Energy at or above the limit returns 0 instead of a time.
        if (max <= player.energy)
            return 0;

        ulong deltaTime = Convert.ToUInt64((max - player.energy) * ENERGY_SPAWN_COOLDOWN);

        // Returns an absolute server time in milliseconds, not a duration. With limit 80, energy
        // 70 and the last spawn at second S, it is S*1000 + 10*360,000.
        return (ulong)(player.lastEnergySpawnAt * 1000) + deltaTime;
    }
    #endregion energy

    /// <summary>
    /// 检查金币是否足够消费
    /// </summary>
    /// <param name="checkGold"></param>
    /// <returns></returns>
    public bool IsEnoughGold(int checkGold)
    {
        // A negative checkGold wraps to a huge ulong in the cast, so the check fails. On failure
        // the not-enough-gold UI opens as a side effect, so calling this only to test a balance
        // still shows that UI.
        if (player.gold >= (ulong)checkGold)
            return true;
        App.GUIMgr.OpenGoldNotEnough();
        return false;
    }

    #region player level up

    /// <summary>
    /// Gets the player creation time.
    /// </summary>
    /// <value>The created at.</value>
    public long CreateAt { get { return player.createAt; } }

    /// <summary>
    /// Synchronizes the last played time.
    /// This function will only set the time if this cannot be read from PlayerPrefs,
    /// To prevent FTE from getting time.
    /// </summary>
    public void SyncLevelChangedTime()
    {
        // Uses the same per-player key as LevelChangedAt and writes the creation time only when
        // the key is absent, so a stored time is never overwritten here.
        string key = "LevelChangedAt_" + player.id;
        if( !PlayerPrefs.HasKey( key ) )
            LevelChangedAt = CreateAt;
    }

    /// <summary>
    /// Gets the last level changed time from PlayerPrefs.
    /// if there is no readable value in PlayerPrefs return the creation time
    /// </summary>
    /// <value>The changed at.</value>
    public long LevelChangedAt
    {
        get
        {
            long result = 0;
            string key = "LevelChangedAt_" + player.id;
            // Reading a missing key also writes the creation time to it, so the first read
            // persists a value.
            if( !PlayerPrefs.HasKey( key ) )
            {
                PlayerPrefs.SetString(key, CreateAt.ToString());
                return CreateAt;
            }
            // An unparsable stored string returns the creation time but leaves the bad value
            // stored.
            if( long.TryParse( PlayerPrefs.GetString(key, "0" ), out result ) )
            {
                return result;
            }
            return CreateAt;
        }
        set
        {
            PlayerPrefs.SetString( "LevelChangedAt_" + player.id, value.ToString() );
        }
    }

    #endregion 

    #region change name
    public bool HasRename()
    {
        // Any nonzero count of name changes counts as renamed.
        return player.nameChangedTimes != 0;
    }
    #endregion
    #region sanctions

    /// <summary>
    /// 是否在新手保护期
    /// </summary>
    public bool IsAbsolvedFromSanction()
    {
        // Protection runs from createAt for the configured parameter, compared inclusively against
        // CurrentServerTime; the parameter is parsed again on every call.
        var absolvedTime = (ulong)App.ProxyMgr.PlayerProxy.player.createAt + ulong.Parse(GDSKit.parameter.GetInstance("new_player_protection_time").parameter_value);
        return App.ProxyMgr.ApplicationProxy.CurrentServerTime <= absolvedTime;
    }

    /// <summary>
    /// 是否在加入公会保护期
    /// </summary>
    /// <returns></returns>
    public bool IsInAllianceSanction()
    {
        // Returns true up to and including canJoinAllianceAt.
        return App.ProxyMgr.ApplicationProxy.CurrentServerTime <= (ulong)App.ProxyMgr.PlayerProxy.player.canJoinAllianceAt;
    }

    public void GuideToJoinAlliance()
    {
        // Returns silently when the managers are missing; otherwise it asserts the player has no
        // alliance before choosing the sanction dialog or the guide dialog.
        if (null == App.ProxyMgr || App.ProxyMgr.AllianceProxy == null)
            return;
        Utils.Assert(!App.ProxyMgr.AllianceProxy.HasAlliance(), string.Empty);

        if (IsInAllianceSanction())
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceSanction, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        else
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceGuide, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    #endregion

    #region glory

    public object GetGloryDat(string dat_type, object args = null)
    {
        #region MyGlory
        // Dispatches on a string key and returns boxed values, so callers must unbox to the
        // matching type: int for MyGlory, TodayGainGlory, TodayMaxGainGlory and MyRank, and bool
        // for TodayRewardIsGot, CanUnlock and NeedNotify. RankName, RankIconS and LeaderShip need
        // args to be a boxed int. Derived keys call back into this method, and an unknown key
        // returns null.
        if (dat_type == "MyGlory")
            return (int)_player.feats;
        #endregion MyGlory
        #region TodayGainGlory
        if (dat_type == "TodayGainGlory")
            return (int)_player.getFeatsToday;
        #endregion TodayGainGlory
        #region TodayMaxGainGlory
        if (dat_type == "TodayMaxGainGlory")
        {
            var game_const = GDSKit.parameter.GetInstance("glory_daily_acquire_limit");
            var limit = int.Parse(game_const.parameter_value);
            return limit;
        }
        #endregion
        #region MyRank
        if (dat_type == "MyRank")
            return (int)_player.featsLevel;
        #endregion
        #region TodayRewardIsGot
        if (dat_type == "TodayRewardIsGot")
        {
            // The result is the negation of IsBeyondHour for the last award time and refresh hour
            // 4, so the reward counts as collected while IsBeyondHour returns false.
            bool reslut = GUIUtils.IsBeyondHour((ulong)_player.lastTimeFeatsAward, PlayerProxy.GloryRewardRefreshTime);
            return !reslut;
        }
        #endregion
        #region MyRankIcon
        if (dat_type == "MyRankIcon")
        {
            var rank = (int)GetGloryDat("MyRank", null);
            var instance = GDSKit.player_nobility.GetInstance(rank);
            return instance.rank_icon;
        }
        #endregion
        #region MyRankIconS
        if (dat_type == "MyRankIconS")
        {
            var rank = (int)GetGloryDat("MyRank", null);
            // Delegates to RankIconS, so rank 0 gets its fixed sprite name instead of a table
            // lookup.
            return GetGloryDat("RankIconS", rank);
        }
        #endregion
        #region MyRankName
        if (dat_type == "MyRankName")
        {
            var rank = (int)GetGloryDat("MyRank", null);
            return DI18n.T("nobility.lv_" + rank + ".name");
        }
        #endregion
        #region RankName
        if (dat_type == "RankName")
        {
            var rank = (int)args;
            return DI18n.T("nobility.lv_" + rank + ".name");
        }
        #endregion
        #region RankIconS
        if (dat_type == "RankIconS")
        {
            var rank = (int)args;
            // Rank 0 bypasses the table; other ranks put "s_" in front of the row's rank_icon.
            if (rank == 0)
            {
                return "s_nobility_rank0";
            }
            else
            {
                var instance = GDSKit.player_nobility.GetInstance(rank);
                return "s_" + instance.rank_icon;
            }
        }
        #endregion
        #region MyRankLeaderShip
        if (dat_type == "MyRankLeaderShip")
        {
            var rank = (int)GetGloryDat("MyRank", null);
            var instance = GDSKit.player_nobility.GetInstance(rank);
            // A rank with no table row yields 0.
            if (instance == null)
                return 0;
            else
                return instance.rank_leader_ship;
        }
        #endregion
        #region LeaderShip
        if (dat_type == "LeaderShip")
        {
            var rank = (int)args;
            if (rank == 0)
                return 0;
            var instance = GDSKit.player_nobility.GetInstance(rank);
            if (instance == null)
                return 0;
            else
                return instance.rank_leader_ship;
        }
        #endregion
        #region CanUnlock
        if (dat_type == "CanUnlock")
        {
            var funcUnlockInstance = GDSKit.function_unlock.GetInstance("player_nobility");
            var p = App.ProxyMgr.PlayerProxy.player;
            var levelLimit = p.level < funcUnlockInstance.player_level;//如果功能未开放(策划那些要手动匹配)
            if (levelLimit)
                return false;

            var currentRank = (int)GetGloryDat("MyRank", null);
            var currentGlory = (int)GetGloryDat("MyGlory", null);
            var maxRankNum = GDSKit.player_nobility.GetCount();
            // Ranks are treated as running from 1 to GetCount(), so a rank equal to the row count
            // has no next rank.
            if (currentRank == maxRankNum)
                return false;
            var target = GDSKit.player_nobility.GetInstance(currentRank + 1);
            // Only the next single rank is checked. For example, rank 2 with 500 glory and rank 3
            // needing 400 gives true.
            return currentGlory >= target.need_glory;
        }
        #endregion
        #region NeedNotify
        if (dat_type == "NeedNotify")
        {
            var unlock = GDSKit.function_unlock.GetInstance("player_nobility");
            var p = App.ProxyMgr.PlayerProxy.player;
            var levelLimit = p.level < unlock.player_level; //如果功能未开放
            if (levelLimit)
                return false;
            // Notifies when a rank-up is possible. Otherwise only players above rank 0 are
            // notified, and only until today's reward is collected.
            var canUnlock = (bool)App.ProxyMgr.PlayerProxy.GetGloryDat("CanUnlock", null);
            if (canUnlock)
                return true;
            var rank = (int)GetGloryDat("MyRank", null);
            if (rank > 0)
            {
                var reg = (bool)App.ProxyMgr.PlayerProxy.GetGloryDat("TodayRewardIsGot", null);
                return !reg;
            }
            else
                return false;
        }
        #endregion
        return null;
    }

    public void UpgradeGloryRank(SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        // Both glory requests send an empty payload and pass the caller's optional callbacks
        // straight to SendProto.
        proto_structs.RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_PUT_UPGRADE_FEATS_LEVEL, rq.seqNum, rq, true, sc, fc);
    }

    public void GetGloryReward(SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        proto_structs.RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_GET_FEATS_AWARD, rq.seqNum, rq, true, sc, fc);
    }

    #endregion glory

    #region trade tax

    public ulong TRADESTATION_UPDATE_COOLDOWN
    {
        get
        {
            // default 4 hours
            ulong result = 14400000;

            if (GDSKit.parameter.HasInstance("tap_resource_free_refresh_time"))
            {
                // The parameter is in seconds and is scaled to milliseconds. It is re-read on
                // every access, and the 14,400,000 default applies only when the row is absent.
                result = Convert.ToUInt64(GDSKit.parameter.GetInstance("tap_resource_free_refresh_time").parameter_value) * 1000;
            }
            return result;
        }
    }

    private int GetMaxFreeTimes()
    {
        // -1 marks the limit as not loaded. After the first read it is cached for the proxy's
        // lifetime, and DoDestroy does not reset it.
        if (_max_free_times == -1)
        {
            _max_free_times = Convert.ToInt32(GDSKit.parameter.GetInstance("tap_resource_daily_free_times_limit").parameter_value);
        }
        return _max_free_times;
    }

    /// <summary>
    /// 当前免费次数
    /// </summary>
    public int GetCurrentFreeTradeCount()
    {
        // Example with the default 14,400,000 ms cooldown: a stored count of 1 and 30,000,000 ms
        // elapsed adds 2 whole periods, giving 3, which is then capped at the daily maximum.
        // Unlike energy, a stored count above the maximum is cut down to it.
        int maxTimes = GetMaxFreeTimes();

        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        // Seconds are scaled to milliseconds, as with energy.
        long then = player.tradePortDrawFreeTimesLastUpdateAt * 1000;

        ulong delta = 0;

        if (now > (ulong)then)
            delta = now - (ulong)then;

        // current free times
        int cur = Convert.ToInt32(player.tradePortDrawFreeTimes);

        // add certain times at certain duration
        cur += Convert.ToInt32(delta / TRADESTATION_UPDATE_COOLDOWN);

        //大于最大次数不管
        return Math.Min(maxTimes, cur);
    }
    /// <summary>
    /// 下一次免费次数倒计时
    /// </summary>
    public ulong NextTradeStationUpdateTimeMS()
    {
        int maxTimes = GetMaxFreeTimes();

        int cur = GetCurrentFreeTradeCount();
        // Only equality returns early; the current count is already capped at the maximum, so it
        // cannot exceed it.
        if (maxTimes == cur)
            return 0;//时间不够返回0

        // time delta for changing amount from 'cur' to 'cur + 1'
        ulong deltaTime = (Convert.ToUInt64(cur + 1) - player.tradePortDrawFreeTimes) * TRADESTATION_UPDATE_COOLDOWN;

        // Returns a remaining duration in milliseconds. With a stored count of 1, a current count
        // of 1 and the last update at T ms, it is T + 14,400,000 minus now. The subtraction is
        // unsigned, so it requires that target time not to have passed yet.
        return (ulong)(player.tradePortDrawFreeTimesLastUpdateAt * 1000) + deltaTime - App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
    }
    /// <summary>
    /// 刷新到最大次数时间倒计时
    /// </summary>
    public ulong GetFreeTradeFullDelayTime()
    {
        int maxTimes = GetMaxFreeTimes();

        int cur = GetCurrentFreeTradeCount();
        if (cur >= maxTimes)
            return 0;

        // time delta for changing amount from the stored count to the maximum (ms)
        ulong deltaTime = (Convert.ToUInt64(maxTimes) - player.tradePortDrawFreeTimes) * TRADESTATION_UPDATE_COOLDOWN;
        // Returns seconds, not milliseconds as NextTradeStationUpdateTimeMS does. Example: maximum
        // 3, stored count 1 and 10,000,000 ms since the last update give 2 * 14,400,000 -
        // 10,000,000 = 18,800,000 ms, returned as 18,800.
        return (ulong)(player.tradePortDrawFreeTimesLastUpdateAt * 1000 + (long)deltaTime - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS) / 1000;
    }
    #endregion trade tax

    #region feats buy

    private void OnRpBuyFeatsTimes(object rp)
    {
        var result = rp as proto_structs.RpBuyFeatsTimes;
        // BuyFeatsTimesUpdate is posted even when the response is not an RpBuyFeatsTimes, and the
        // old count then stays in place.
        if (result != null)
            _featBuyTimes = result.buyTimes;

        App.EventMgr.Post(EventId.BuyFeatsTimesUpdate, null);
    }

    /// <summary>
    /// Request feat times that user has bought today.
    /// If success, OnRpBuyFeatsTimes will be called.
    /// </summary>
    public void RequestBuyFeatTimes()
    {
        proto_structs.RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_GET_BUY_FEATS_TIMES, rq.seqNum, rq, true, null, null);
    }
    #endregion feats buy

    #region game constant

    public int GetGloryExchangeNeedVIP()
    {
        var count = GDSKit.vip.GetCount();
        // Scans VIP rows 1 through GetCount() and returns the level of the first row whose
        // vip_exchange_glory is exactly "TRUE", compared case-sensitively; 999 is returned when no
        // row matches.
        for (int i = 1; i <= count; i++)
        {
            GDSKit.vip vip = GDSKit.vip.GetInstance(i);
            if (vip.vip_exchange_glory.Equals("TRUE"))
            {
                return vip.vip_level;
            }
        }
        return 999;
    }
    #endregion 
    #endregion
}
