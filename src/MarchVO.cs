/*
 * Wraps one server MarchInfo for the client map, keeping its from and to coordinates as src and
 * dst and holding the computed path. CalcPathDone feeds a path in. CheckDataComplete then asks
 * MapView.Current to create the march line once, and after that to take each new path; ResetData
 * makes the next update create the line again. The rest are queries over MarchInfo: localised
 * descriptions and destination names, the client line model, comparisons with newer infos, and
 * status or type predicates. Most predicates switch over each listed status or type and throw
 * NotImplementedException for any value without a case.
 */
using System;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// March数据
/// </summary>
public class MarchVO
{
    /// <summary>
    /// 人马数据变化类型
    /// </summary>
    public enum eDataChangeType
    {
		/// <summary>
		/// Flags enum: values are bits combined with |= and tested with &amp;. eDCT_Null (0) means
		/// no change is recorded, and eDCT_FromTo is 1 &lt;&lt; 0 = 1.
		/// </summary>
		eDCT_Null = 0,
		/// <summary>
		/// From，To参数发生变化
		/// </summary>
		eDCT_FromTo   = 1 << 0,
    }

    /// <summary>
    /// 行军线模型类型定义
    /// <remarks>不同的任务时间与状态，导致行军线模型有四种</remarks>
    /// </summary>
    public enum eMarchLineModel
    {
        /// <summary>
        /// 攻击胜利
        /// <remarks>包含四种子状态</remarks>
        /// </summary>
        eMLM_BattleWin,

        /// <summary>
        /// 攻击失败
        /// </summary>
        eMLM_BattleLose,

        /// <summary>
        /// 捡满资源
        /// </summary>
        eMLM_ResourceFull,

        /// <summary>
        /// 捡空资源
        /// </summary>
        eMLM_ResourceEmpty,

        /// <summary>
        /// 集结行军
        /// </summary>
        eMLM_MassMarch,

        /// <summary>
        /// 运输行军
        /// </summary>
        eMLM_TransportArmy
    }

    /// <summary>
    /// Bit set of pending changes. CalcPathDone sets eDCT_FromTo, and CheckDataComplete reads it
    /// once the line exists. Within this class bits are only ever added, never removed.
    /// </summary>
    private eDataChangeType m_dataChangeType = eDataChangeType.eDCT_Null;
    private MarchInfo m_marchInfo = null;
    /// <summary>
    /// Starts as an empty, non-null list, so IsDataComplete already holds before any path arrives;
    /// only CalcPathDone(null) makes it fail.
    /// </summary>
    private List<Coord> _paths = new List<Coord>();
    /// <summary>
    /// Records whether MapView.Current.CreateMarch has run for this march. It decides whether the
    /// next complete update creates a line or reports a new path, and ResetData clears it.
    /// </summary>
    private bool _hasMarchLineCreate = false;
    /// <summary>
    /// src and dst mirror MarchInfo.from and MarchInfo.to. updateScrAndDst rebuilds them whenever
    /// the info is set through the constructor or the MarchInfo setter.
    /// </summary>
    public Coord src;
    public Coord dst;
    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller's changes to it show up here.
    /// CalcPathDone swaps in the caller's list.
    /// </summary>
    public List<Coord> Paths
    {
        get { return _paths; }
    }

    public delegate void CreateNewCallback(MarchVO march);

    public MarchInfo MarchInfo
    {
        get { return m_marchInfo; }
        // Setting new info refreshes src and dst only. It leaves Paths and the change flags alone
        // and calls no map method, so a redraw still waits for CalcPathDone.
        set
        {
            m_marchInfo = value;
            updateScrAndDst();
        }
    }
    public delegate void DataFromToRefreshCallback(MarchVO march);
    /// <summary>
    /// march must be non-null, since updateScrAndDst reads its from and to straight away. No map
    /// line is created here; that waits for the first complete CalcPathDone.
    /// </summary>
    public MarchVO(MarchInfo march)
    {
        m_marchInfo = march;
        updateScrAndDst();
    }

    /// <summary>
    /// Stores coords as the path, marks a from/to change and lets CheckDataComplete decide what the
    /// map should do. Passing null leaves the data incomplete, so nothing reaches the map.
    /// </summary>
    public void CalcPathDone(List<Coord> coords)
    {
        _paths = coords;
        m_dataChangeType |= eDataChangeType.eDCT_FromTo;
        CheckDataComplete();
    }

    /// <summary>
    /// Clears the created-line marker so the next complete CalcPathDone calls
    /// MapView.Current.CreateMarch again instead of OnCalcNewPath.
    /// </summary>
    public void ResetData()
    {
        _hasMarchLineCreate = false;
    }
    private void updateScrAndDst()
    {
        src = new Coord(m_marchInfo.from);
        dst = new Coord(m_marchInfo.to);
    }
    /// <summary>
    /// 检测数据是否准备完成，完成则触发相关回调函数
    /// </summary>
    private void CheckDataComplete()
    {
        // Nothing is sent to the map until both the info and a path are present.
        if (!IsDataComplete())
        {
            return;
        }

        // The first complete update creates the march line. If no MapView is current yet, the
        // marker stays false and a later CalcPathDone tries again.
        if (!_hasMarchLineCreate)
        {
            if (MapView.Current != null)
            {
                MapView.Current.CreateMarch(this);
                _hasMarchLineCreate = true;
            }
        }
        else 
        {
            // Once the line exists, a change with the from/to bit set is reported as a new path.
            // CalcPathDone always sets that bit, so each later complete call reaches OnCalcNewPath
            // whenever a map view is present.
            if ((m_dataChangeType & eDataChangeType.eDCT_FromTo) != 0 && MapView.Current != null)
            {
                MapView.Current.OnCalcNewPath(this);
            }
        }
    }

    private bool IsDataComplete()
    {
        // Example: a new MarchVO starts with an empty list, so this is true; after
        // CalcPathDone(null) it is false.
        return m_marchInfo != null && _paths != null;
    }

    /// <summary>
    /// Picks a localisation key from the status, then from the march type, and returns its
    /// translation. Statuses other than retreat, recall mass, marching and join mass keep the empty
    /// key, which is still passed to DI18n.T.
    /// </summary>
    public string GetOrientationDesc()
    {
        string orientation = string.Empty;
        if (MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_RETREAT || MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_RECALL_MASS)
        {
            orientation = "dialog.march.return";
        }
        else if (MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING)
        {
            // While marching, the key depends on the march type. Any type without a case here,
            // SPY_MARCH among them, throws NotImplementedException.
            switch (MarchInfo.marchType)
            {
                case MarchType.ATTACK_MARCH:
                case MarchType.PVE_BOSS:
                    orientation = "dialog.march.attack";
                    break;
                case MarchType.MINING_MARCH:
                    // Gathering is the default for mining marches. RES_ATTACK_MARCH switches it to
                    // attack, and any other sub type keeps gathering.
                    orientation = "dialog.march.gathering";
                    if (MarchInfo.subMarchType == MarchSubType.RES_ATTACK_MARCH)
                    {
                        orientation = "dialog.march.attack";
                    }
                    else if (MarchInfo.subMarchType == MarchSubType.RES_GATHER_MARCH)
                    {
                        orientation = "dialog.march.gathering";
                    }
                    break;
                case MarchType.TRANSPORT_MARCH:
                    orientation = "alliance.transport_target";
                    break;
                case MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH:
                    orientation = "dialog.march.send_troop";
                    break;
                case MarchType.REINFORCE_MARCH:
                    orientation = "dialog.march.reinforce";
                    break;
                case MarchType.FRONTIER_FORTRESS_MARCH:
                    orientation = "dialog.march.tofortress";
                    break;
                case MarchType.BOSS_SUMMON_MARCH:
                    orientation = "dialog.march_alliance_boss";
                    break;
                case MarchType.ALLIANCE_TERRITORY_MARCH:
                    // Territory marches hand the whole description to AllianceTerritoryProxy, and
                    // the value it returns goes straight to DI18n.T.
                    orientation = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryMarchAttackDesc(MarchInfo);
                    break;
                case MarchType.MASS_MARCH:
                    orientation = "dialog.march.mass";
                    break;
                case MarchType.TREASURE_MARCH:
                    proto_structs.Coord targetPos = MarchInfo.to;
                    // Looks for one of the current player's treasures at MarchInfo.to. Traced: if
                    // a treasure is found, the player's own march gives treasuring and someone
                    // else's gives rob_treasure. If none is found, the player's own march gives
                    // rob_treasure and another player's gives go_to.
                    TreasureInfo treasure = App.ProxyMgr.TreasureProxy.FindMyTreasure(targetPos.x, targetPos.y);
                    if (treasure != null)
                    {
                        if (MarchInfo.playerInfo.rpPlayerInfo.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
                        {
                            orientation = "dialog.march.treasuring";
                        }
                        else
                        {
                            orientation = "dialog.march.rob_treasure";
                        }
                    }
                    else
                    {
                        if (MarchInfo.playerInfo.rpPlayerInfo.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
                        {
                            orientation = "dialog.march.rob_treasure";
                        }
                        else
                        {
                            orientation = "dialog.march.go_to";
                        }
                    }
                    break;
                default:
                    throw new NotImplementedException(MarchInfo.marchType.ToString());
            }
        }
        else if (MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_JOIN_MASS)
        {
            orientation = "dialog.march.mass_join";
        }
        return DI18n.T(orientation);
    }

    /// <summary>
    /// Names the tile at dst by its map type. An unknown tile, or any type without a branch below,
    /// gives an empty string.
    /// </summary>
    public string GetDestinationName()
    {
        // 坐标处目标类型
        MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile(dst);
        if (tileVO == null)
        {
            return string.Empty;
        }

        // 野怪据点
        if (tileVO.type == MapTileType.PVE)
        {
            // Example: pveLevel 3 builds the key "pvetile.pvetile3.name".
            return DI18n.T("pvetile." + "pvetile" + tileVO.pveLevel + ".name");
        }

        // 超级PVE据点
        if (tileVO.type == MapTileType.SuperPVE)
        {
            return DI18n.T("pvetile.super_pve.name");
        }

        // 高级资源点
        if (tileVO.type == MapTileType.SuperResource)
        {
            // The config entry is looked up by pveLevel and camp1, and its name field becomes the
            // middle part of the key.
            var data = GDSKit.super_resource_tile.GetInstance(tileVO.pveLevel, tileVO.camp1);
            return DI18n.T("super_resource_tile." + data.super_resource_tile_name + ".name");
        }

        // 国境要塞
        if (tileVO.type == MapTileType.Stronghold)
        {
            // A stronghold with no config entry yields an empty string rather than a key.
            var golden = tileVO.GetStrongholdGDS();
            if (golden == null)
            {
                return string.Empty;
            }
            else
            {
                return DI18n.T("border_fortress." + golden.tile_id + ".name");
            }
        }

        // 营地，野蛮人
        if (tileVO.type == MapTileType.Camp)
        {
            // 野蛮人主城
            TileData tileData = App.ProxyMgr.MapProxy.GetTileData(dst.x, dst.y);
            // Camp details come from cached tile data. When none is cached, a request for that
            // coordinate is sent and an empty string is returned, so the name appears only on a
            // later call after the data arrives.
            if (tileData != null)
            {
                return GetDestinationName(tileData);
            }
            else
            {
                App.ProxyMgr.MapProxy.RequestCoordData(dst);
                return string.Empty;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Checks the tile's data parts in a fixed order and names the first one present: city,
    /// resource, treasure, alliance building, alliance boss, then world boss. A tile with none of
    /// them gives an empty string.
    /// </summary>
    public static string GetDestinationName(TileData tileData)
    {
        // 主城
        if (tileData.cityData != null)
        {
            // The player's name is joined directly to the translated castle suffix, with no
            // separator.
            return tileData.cityData.playerName + DI18n.T("common.player_castle");
        }

        // 资源点
        if (tileData.resourceData != null)
        {
            return DI18n.T(MapProxy.GetMapResourceNameKey(tileData.resourceData.resourceType, tileData.resourceData.resourceLevel));
        }

        // 宝藏点
        if (tileData.treasureData != null)
        {
            int tid = tileData.treasureData.tid;
            // Example: tid 12 gives the key "treasure.12.name".
            return DI18n.T("treasure." + tid + ".name");
        }

        // 联盟领地建筑
        if (tileData.allianceTerritoryData != null)
        {
            return AllianceTerritoryProxy.GetAllianceBuildingName(tileData.allianceTerritoryData.terr.type);
        }

        // 联盟BOSS
        if (tileData.allianceBossData != null)
        {
            string monsterName = string.Empty;
            string monsterPath = string.Empty;
            // HasInstance is checked first so an unknown monster id returns empty instead of
            // calling GetInstance. The icon path filled in below is not used.
            var instance = GDSKit.alliance_boss_configuration.HasInstance((int)tileData.allianceBossData.monsterId) ? GDSKit.alliance_boss_configuration.GetInstance((int)tileData.allianceBossData.monsterId) : null ;
            if (instance == null)
            {
                return string.Empty;
            }
            AllianceBossProxy.GetMonsterIconAndName(instance, out monsterPath, out monsterName);
            return monsterName;
        }

        // 世界BOSS
        if (tileData.bossPveData != null)
        {
            var instance = GDSKit.world_boss_configuration.GetInstance(tileData.bossPveData.bossId);
            return DI18n.T("pvetile." + instance.world_boss_name + ".name");
        }

        return string.Empty;
    }

    public eMarchLineModel GetMarchLineModel()
    {
        return GetMarchLineModel(m_marchInfo);
    }

    /// <summary>
    /// Maps the server's line model onto the client's line models. ATTACK_LOSS, and any model
    /// without a case, give eMLM_BattleLose.
    /// </summary>
    public static eMarchLineModel GetMarchLineModel(MarchInfo marchInfo)
    {
        eMarchLineModel ret = eMarchLineModel.eMLM_BattleLose;
        switch (marchInfo.marchLineModel)
        {
            case MarchLineModel.MARCH_LINE_ATTACK_LOSS:
                ret = eMarchLineModel.eMLM_BattleLose;
                break;
            case MarchLineModel.MARCH_LINE_ATTACK_MARCHING:
            // Attack, gather-attack and reinforce lines, including the reinforce retreat, all
            // share the battle-win model.
            case MarchLineModel.MARCH_LINE_ATTACK_WIN:
            case MarchLineModel.MARCH_LINE_GATHER_ATTACK_MARCHING:
            case MarchLineModel.MARCH_LINE_REINFORCE:
            case MarchLineModel.MARCH_LINE_REINFORCE_RETREAT:
                ret = eMarchLineModel.eMLM_BattleWin;
                break;
            case MarchLineModel.MARCH_LINE_MASS_MARCHING:
                ret = eMarchLineModel.eMLM_MassMarch;
                break;
            case MarchLineModel.MARCH_LINE_GATHER_MARCHING:
            case MarchLineModel.MARCH_LINE_GATHER_EMPTY:
                ret = eMarchLineModel.eMLM_ResourceEmpty;
                break;
            case MarchLineModel.MARCH_LINE_GATHER_FULL:
            // Transport lines reuse the full-resource model, while troop transfers get their own
            // model.
            case MarchLineModel.MARCH_LINE_TRANSPORT:
                ret = eMarchLineModel.eMLM_ResourceFull;
                break;
            case MarchLineModel.MARCH_LINE_TRANS_TROOP:
                ret = eMarchLineModel.eMLM_TransportArmy;
                break;
            default:
                break;
        }
        return ret;
    }

    public bool IsSameModel(MarchInfo newInfo)
    {
        // Compares the mapped client models, so two different server models in the same group
        // count as equal; for example, ATTACK_WIN and REINFORCE both give eMLM_BattleWin.
        return GetMarchLineModel() == GetMarchLineModel(newInfo);
    }

    public bool IsSamePath(MarchInfo newInfo)
    {
        // Compares the raw from and to coordinates of the two infos, not src, dst or the stored
        // path. Both infos and their from and to must be non-null.
        return (m_marchInfo.from.x == newInfo.from.x && m_marchInfo.from.y == newInfo.from.y && m_marchInfo.to.x == newInfo.to.x && m_marchInfo.to.y == newInfo.to.y);
    }

    /// <summary>
    /// 状态数据是否相同
    /// </summary>
    public bool IsSameStatus(MarchInfo newInfo)
    {
        // When either side lacks jobParams, even when both do, the statuses count as different.
        if (m_marchInfo.jobParams == null || newInfo.jobParams == null)
        {
            return false;
        }
        // The statuses match only when both end time and duration are equal.
        return (m_marchInfo.jobParams.endAt == newInfo.jobParams.endAt && m_marchInfo.jobParams.duration == newInfo.jobParams.duration);
    }

    /// <summary>
    /// 是否有行军线
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public bool HasMarchLine()
    {
        return HasMarchLine(m_marchInfo.marchStatus);
    }

    public static bool HasMarchLine(MarchStatus marchStatus)
    {
        bool ret = false;
        // True for the four moving statuses; any status without a case throws
        // NotImplementedException. IsMarching accepts the same four.
        switch (marchStatus)
        {
            case MarchStatus.MARCH_STATUS_MARCHING:
            case MarchStatus.MARCH_STATUS_RETREAT:
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
            {
                ret = true;
                break;
            }
            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_DONE:
            case MarchStatus.MARCH_STATUS_WAITING:
            case MarchStatus.MARCH_STATUS_BATTLE:
            case MarchStatus.MARCH_STATUS_MINING:
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            {
                ret = false;
                break;
            }
            default:
                throw new NotImplementedException(marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否支持召回
    /// <value>中断式召回</value>
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public bool CanCallBack()
    {
        bool ret = false;
        // Troop-bearing types, the same list HasMarchTeam accepts, defer to the status rules in
        // CanRecallWithBreak. The two transport types are never recallable, and any other type
        // throws.
        switch (m_marchInfo.marchType)
        {
            case MarchType.ATTACK_MARCH:
            case MarchType.SPY_MARCH:
            case MarchType.MINING_MARCH:
            case MarchType.REINFORCE_MARCH:
            case MarchType.FRONTIER_FORTRESS_MARCH:
            case MarchType.BOSS_SUMMON_MARCH:
            case MarchType.TREASURE_MARCH:
            case MarchType.MASS_MARCH:
            case MarchType.ALLIANCE_TERRITORY_MARCH:
            case MarchType.PVE_BOSS:
                {
                    ret = CanRecallWithBreak();
                    break;
                }
            case MarchType.TRANSPORT_MARCH:
            case MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH:
                {
                    ret = false;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchType.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否带有军团
    /// </summary>
    /// <returns>true or false</returns>
    public bool HasMarchTeam()
    {
        bool ret = false;
        switch (MarchInfo.marchType)
        {
            case MarchType.ATTACK_MARCH:
            case MarchType.SPY_MARCH:
            case MarchType.MINING_MARCH:
            case MarchType.REINFORCE_MARCH:
            case MarchType.FRONTIER_FORTRESS_MARCH:
            case MarchType.BOSS_SUMMON_MARCH:
            case MarchType.TREASURE_MARCH:
            case MarchType.MASS_MARCH:
            case MarchType.ALLIANCE_TERRITORY_MARCH:
            case MarchType.PVE_BOSS:
                {
                    ret = true;
                    break;
                }
            case MarchType.TRANSPORT_MARCH:
            case MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH:
                {
                    ret = false;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchType.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 带有敌意行军对城市行军，自动变敌
    /// </summary>
    public bool IsHostileToCityMarch()
    {
        bool ret = false;
        // Attack marches always count. A mass march counts only when it is the master march and
        // still marching. The other listed types are false, and unlisted ones throw.
        switch (MarchInfo.marchType)
        {
            case MarchType.ATTACK_MARCH:
                {
                    ret = true;
                    break;
                }
            case MarchType.MASS_MARCH:
                {
                    ret = MarchInfo.subMarchType == MarchSubType.MASTER_MASS_MARCH
                        && MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING;
                    break;
                }
            case MarchType.SPY_MARCH:
            case MarchType.MINING_MARCH:
            case MarchType.TRANSPORT_MARCH:
            case MarchType.REINFORCE_MARCH:
            case MarchType.FRONTIER_FORTRESS_MARCH:
            case MarchType.BOSS_SUMMON_MARCH:
            case MarchType.TREASURE_MARCH:
            case MarchType.ALLIANCE_TERRITORY_MARCH:
            case MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH:
            case MarchType.PVE_BOSS:
                {
                    ret = false;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchType.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 带有敌意行军，自动变敌
    /// </summary>
    public bool IsHostileMarch()
    {
        bool ret = false;
        // Broader than IsHostileToCityMarch: mining, treasure, mass and territory marches count as
        // hostile whatever their status or sub type.
        switch (MarchInfo.marchType)
        {
            case MarchType.ATTACK_MARCH:
            case MarchType.MINING_MARCH:
            case MarchType.TREASURE_MARCH:
            case MarchType.MASS_MARCH:
            case MarchType.ALLIANCE_TERRITORY_MARCH:
                {
                    ret = true;
                    break;
                }
            case MarchType.SPY_MARCH:
            case MarchType.TRANSPORT_MARCH:
            case MarchType.REINFORCE_MARCH:
            case MarchType.FRONTIER_FORTRESS_MARCH:
            case MarchType.BOSS_SUMMON_MARCH:
            case MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH:
            case MarchType.PVE_BOSS:
                {
                    ret = false;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchType.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否有任务
    /// <remarks>任务状态下才需要倒计时</remarks>
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public static bool MarchHasJob(MarchStatus marchStatus)
    {
        bool ret = false;
        // Differs from HasMarchLine by also returning true for MINING and WAIT_MASS.
        switch (marchStatus)
        {
            case MarchStatus.MARCH_STATUS_MARCHING:
            case MarchStatus.MARCH_STATUS_RETREAT:
            case MarchStatus.MARCH_STATUS_MINING:
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
            {
                ret = true;
                break;
            }
            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_DONE:
            case MarchStatus.MARCH_STATUS_WAITING:
            case MarchStatus.MARCH_STATUS_BATTLE:
            {
                ret = false;
                break;
            }
            default:
            {
                throw new NotImplementedException(marchStatus.ToString());
            }
        }
        return ret;
    }

    public bool HasJob()
    {
        return MarchHasJob(MarchInfo.marchStatus);
    }

    /// <summary>
    /// 是否支持中断式召回
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public bool CanRecallWithBreak()
    {
        bool ret = false;
        switch (MarchInfo.marchStatus)
        {
            // 正在行军，检测到缓存数据的id为自己则可以召回
            case MarchStatus.MARCH_STATUS_MARCHING:
                {
                    // A slave mass march cannot be recalled while marching. Otherwise only a march
                    // owned by the current player can be recalled; another player's stays false.
                    if (MarchInfo.subMarchType == MarchSubType.SLAVE_MASS_MARCH)
                    {
                        ret = false;
                    }
                    else if (MarchInfo.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
                    {
                        ret = true;
                    }
                    break;
                }

            // 集结前往中
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
                {
                    // JOIN_MASS and WAITING return true with no ownership check.
                    ret = true;
                    break;
                }

            // 战斗等待中
            case MarchStatus.MARCH_STATUS_WAITING:
                {
                    ret = true;
                    break;
                }
            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_RETREAT:
            case MarchStatus.MARCH_STATUS_DONE:
            case MarchStatus.MARCH_STATUS_BATTLE:
            case MarchStatus.MARCH_STATUS_MINING:
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
                {
                    ret = false;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否支持非中断式召回
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public bool CanRecallNoBreak()
    {
        bool ret = false;
        switch (MarchInfo.marchStatus)
        {
            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_MARCHING:
            case MarchStatus.MARCH_STATUS_RETREAT:
            case MarchStatus.MARCH_STATUS_DONE:
            case MarchStatus.MARCH_STATUS_WAITING:
            case MarchStatus.MARCH_STATUS_BATTLE:
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
                {
                    ret = false;
                    break;
                }
            // 等待参与集结
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
                {
                    // While waiting for a mass, only the slave side can be recalled this way; the
                    // master and any other sub type stay false.
                    if (MarchInfo.subMarchType == MarchSubType.MASTER_MASS_MARCH)
                    {
                        ret = false;
                    }
                    else if (MarchInfo.subMarchType == MarchSubType.SLAVE_MASS_MARCH)
                    {
                        ret = true;
                    }
                    break;
                }
            // 驻扎中
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_MINING:
                {
                    ret = true;
                    break;
                }
            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否在集结状态
    /// </summary>
    public bool IsMassing()
    {
        // Non-mass marches are never massing, whatever their status.
        if( MarchInfo.marchType != MarchType.MASS_MARCH )
        {
            return false;
        }

        bool ret = false;
        // For a mass march, marching, waiting, battle, wait-mass and join-mass all count as
        // massing.
        switch( MarchInfo.marchStatus )
        {
            // 集结前往中
            case MarchStatus.MARCH_STATUS_MARCHING:
                // 等待战斗
            case MarchStatus.MARCH_STATUS_WAITING:
                // 战斗中
            case MarchStatus.MARCH_STATUS_BATTLE:
                // 准备集结
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
                // 前往集结
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            {
                ret = true;
                break;
            }
            // 未执行
            case MarchStatus.MARCH_STATUS_NOT_RUN:
                // 到达目的地驻扎中
            case MarchStatus.MARCH_STATUS_ENCAMP:
                // 返回
            case MarchStatus.MARCH_STATUS_RETREAT:
                // 返回完毕
            case MarchStatus.MARCH_STATUS_DONE:
                // 采集中
            case MarchStatus.MARCH_STATUS_MINING:
                // 召回集结
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
            {
                ret = false;
                break;
            }
            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否在行军状态
    /// </summary>
    public bool IsMarching()
    {
        bool ret = false;
        switch (MarchInfo.marchStatus)
        {
            // 正在行军
            case MarchStatus.MARCH_STATUS_MARCHING:
                // 返回
            case MarchStatus.MARCH_STATUS_RETREAT:
                // 前往集结
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
                // 召回集结
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
            {
                ret = true;
                break;
            }
            // 未执行
            case MarchStatus.MARCH_STATUS_NOT_RUN:
                // 到达目的地驻扎中
            case MarchStatus.MARCH_STATUS_ENCAMP:
                // 返回完毕
            case MarchStatus.MARCH_STATUS_DONE:
                // 等待战斗
            case MarchStatus.MARCH_STATUS_WAITING:
                // 战斗中
            case MarchStatus.MARCH_STATUS_BATTLE:
                // 采集中
            case MarchStatus.MARCH_STATUS_MINING:
                // 准备集结
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            {
                ret = false;
                break;
            }
            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 正在跑战报流程
    /// </summary>
    public bool IsBattling()
    {
        bool ret = false;
        // True only for WAITING and BATTLE; every other listed status is false, and unlisted ones
        // throw.
        switch( MarchInfo.marchStatus )
        {
            // 等待战斗中
            case MarchStatus.MARCH_STATUS_WAITING:
                // 战斗中
            case MarchStatus.MARCH_STATUS_BATTLE:
            {
                ret = true;
                break;
            }
            // 未执行
            case MarchStatus.MARCH_STATUS_NOT_RUN:
                // 正在行军
            case MarchStatus.MARCH_STATUS_MARCHING:
                // 到达目的地驻扎中
            case MarchStatus.MARCH_STATUS_ENCAMP:
                // 返回
            case MarchStatus.MARCH_STATUS_RETREAT:
                // 返回完毕
            case MarchStatus.MARCH_STATUS_DONE:
                // 采集中
            case MarchStatus.MARCH_STATUS_MINING:
                // 准备集结
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
                // 前往集结
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
                // 召回集结
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
            {
                ret = false;
                break;
            }
            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }

    /// <summary>
    /// 是否属于自己
    /// <remarks>检查PlayerId</remarks>
    /// </summary>
    /// <returns>true: 是，false: 否</returns>
    public bool IsMine()
    {
        // Compares the owner's id with the current player's id, so playerInfo and rpPlayerInfo
        // must be set.
        return MarchInfo.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId;
    }

    /// <summary>
    /// 是否处于空闲状态
    /// </summary>
    /// <returns></returns>
    public bool IsIdle()
    {
        return IsMarchIdle(MarchInfo.marchStatus);
    }

    /// <summary>
    /// 行军是否处于空闲状态
    /// </summary>
    /// <returns></returns>
    public static bool IsMarchIdle(MarchStatus marchStatus)
    {
        bool ret = false;
        // Only DONE counts as idle. The other listed statuses fall through with false, and
        // unlisted ones throw.
        switch (marchStatus)
        {
            case MarchStatus.MARCH_STATUS_DONE:
                ret = true;
                break;

            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_MARCHING:
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_RETREAT:
            case MarchStatus.MARCH_STATUS_WAITING:
            case MarchStatus.MARCH_STATUS_BATTLE:
            case MarchStatus.MARCH_STATUS_MINING:
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
                break;

            default:
                throw new NotImplementedException(marchStatus.ToString());
        }
        return ret;
    }

    public bool IsRetreat()
    {
        bool ret = false;
        // True only for RETREAT; RECALL_MASS counts as not retreating here. Unlisted statuses
        // throw.
        switch (MarchInfo.marchStatus)
        {
            case MarchStatus.MARCH_STATUS_RETREAT:
                ret = true;
                break;

            case MarchStatus.MARCH_STATUS_NOT_RUN:
            case MarchStatus.MARCH_STATUS_MARCHING:
            case MarchStatus.MARCH_STATUS_ENCAMP:
            case MarchStatus.MARCH_STATUS_DONE:
            case MarchStatus.MARCH_STATUS_WAITING:
            case MarchStatus.MARCH_STATUS_BATTLE:
            case MarchStatus.MARCH_STATUS_MINING:
            case MarchStatus.MARCH_STATUS_WAIT_MASS:
            case MarchStatus.MARCH_STATUS_JOIN_MASS:
            case MarchStatus.MARCH_STATUS_RECALL_MASS:
                break;

            default:
                throw new NotImplementedException(MarchInfo.marchStatus.ToString());
        }
        return ret;
    }
}
