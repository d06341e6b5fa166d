/*
 * Collects numeric buffs from several game sources and answers sums over them. Each source owns
 * one BuffDataCluster: static config, player (VIP, nobility, new-player), city buildings,
 * research, illustration collection, fortresses and alliance territory. DoInit builds the
 * clusters, gives each the same path layout and subscribes to events. Each later event clears its
 * one cluster and rebuilds it from the matching proxy. GetBuff adds the answer of every cluster
 * for a path of the form attribute, troop or resource, condition. Squad research buffs, general
 * combo buffs and equipment buffs are held apart and computed per call from their own data.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// 维护战斗和内政中的Buff数据
/// 取值函数的参数比较特殊，可以用 * 表示 WILDCARD, 多级参数，参数之间用 , 分隔
/// </summary>
public class BuffDataProxy : Proxy, EventKit.IEventListener
{
    /// <summary>
    /// Passed to every cluster's constructor and used as a path part in both appends and queries.
    /// AppendGDSBuffTable also drops trailing copies of it from a path before appending.
    /// </summary>
    public const string WILDCARD = "[*]";

    /// <summary>
    /// Attribute keys form the first part of every buff path. Keys not registered in
    /// RegisterClusterDependency, such as BUILDING_SPEED, RESEARCH_SPEED or TRAINING_SPEED, are
    /// appended and read with the attribute alone.
    /// </summary>
    public const string BUILDING_SPEED = "build";
    public const string RESEARCH_SPEED = "research";
    public const string MARCH_SPEED = "march_speed";            // 行军速度，range
    public const string MARCH_SPEED_OTHER_CAMP = "march_speed_other_camp"; // 行军速度，domain
    public const string GATHER_SPEED = "gather_speed";
    public const string TRAINING_SPEED = "train_troop";
    public const string TROOP_CAPACITY_ADDITIVE = "troop_capacity_additive";
    public const string CITYWALL_HP_ADDITIVE = "citywall_hp_additive";

    public const string TROOP_ATTACK = "attack";
    public const string TROOP_DEFENCE = "defense";
    public const string TROOP_LIFE = "life";
    public const string TROOP_ATTACK_SPEED = "attack_speed";
    public const string TROOP_MOVE_SPEED = "speed";             // 移动速度
    public const string TROOP_RANGE = "range";                  // 攻击范围

    public const string TROOP_LOAD = "load";

    public const string TROOP_HIT = "hit_ratio";
    public const string TROOP_DODGE = "dodge_ratio";
    public const string TROOP_CRIT = "crit_ratio";
    public const string TROOP_IMPALE = "base_impale";           // 穿刺力加成

    public const string GENERAL_LEADERSHIP_ADDITIVE = "general_leadership_additive";
    public const string RESOURCE_PRODUCE = "resource_produce";
    public const string RESOURCE_CAPACITY = "resource_capacity";
    public const string RESOURCE_CAPACITY_ADDITIVE = "resource_capacity_additive";
    public const string RESOURCE_COLLECT_CAPACITY = "resource_collect_capacity";
    public const string RESOURCE_COLLECT_CAPACITY_ADDITIVE = "resource_collect_capacity_additive";
    public const string RESOURCE_PROTECT = "resource_protect";
    public const string RESOURCE_PROTECT_ADDITIVE = "resource_protect_additive";

    /// <summary>
    /// Resource names form the second part of resource paths. The resource getters take this part
    /// from CityProxy.ResTypeNameDic, so a query only hits if that table yields these same strings.
    /// </summary>
    public const string FOOD = "food";
    public const string WOOD = "wood";
    public const string SILVER = "silver";

    /// <summary>
    /// Troop names are the second part of troop attribute paths. The same strings are the values of
    /// interactionMap and buffTargetIdMapping, and they are compared directly with General.unitType
    /// and team unit types.
    /// </summary>
    public const string INFANTRY = "infantry";              // 步兵
    public const string PIKEMAN = "pikeman";                // 枪兵
    public const string CAVALRY = "cavalry";                // 骑兵
    public const string ARCHER = "archer";                  // 弓兵

    /// <summary>
    /// Conditions form the third part of troop attribute paths. Getters that are given no condition
    /// use NEITHER.
    /// </summary>
    public const string NEITHER = "neither";                // 无
    public const string SIEGE = "siege";                    // 攻城
    public const string CASTLE_DEFENCING = "castle_defencing"; // 守城
    public const string PVE_RAIDING = "pve_raiding";        // 打野
    public const string RESOURCE_GATHERING = "resource_gathering"; // 采集资源
    public const string FRONT_FORTRESS_RAID = "front_fortress_raid"; // 攻打边境要塞
    
    /// <summary>
    /// Filter values that DoAppendBuff routes to a special handler instead of the cluster. Any
    /// other filter, such as a building name, research key or empty string, appends directly.
    /// </summary>
    const string FILTER_BUILDING_SPEED_TIER2 = "build_in_mid_or_high";
    const string FILTER_BUILDING_SPEED_TIER3 = "build_in_high";

    /// <summary>
    /// Maps a filter string to a handler that decides whether, and under which path, a buff is
    /// appended. Filled in DoInit and cleared in DoDestroy.
    /// </summary>
    Dictionary<string, Action<BuffDataCluster, double, string[]>> specialBuffHandlers = new Dictionary<string, Action<BuffDataCluster, double, string[]>>();

    /// <summary>
    /// All nine clusters in creation order. GetBuff walks this array, so a cluster missing from it
    /// would never be counted.
    /// </summary>
    BuffDataCluster[] dataClusters;
    BuffDataCluster playerCluster;
    BuffDataCluster cityCluster;
    BuffDataCluster staticCluster;
    BuffDataCluster researchCluster;
    BuffDataCluster illustrationCluster;
    BuffDataCluster itemCluster;
    BuffDataCluster fortressCluster;
    BuffDataCluster territoryCluster;
    BuffDataCluster equipmentCluster;
    /// <summary>
    /// Squad research buffs grouped by march_team_buff_effect_attr. AddAllResearchBuff rebuilds it,
    /// and only GetSquadAttrInteractionBuff reads it.
    /// </summary>
    Dictionary<string, List<GDSKit.march_team_buff>> squadInteractionBuffs = new Dictionary<string, List<GDSKit.march_team_buff>>();
    /// <summary>
    /// Maps march_team_buff target ids to troop names, with 5 meaning WILDCARD. An id not listed
    /// here makes the indexer throw KeyNotFoundException.
    /// </summary>
    Dictionary<int, string> interactionMap = new Dictionary<int, string> { 
        {1, INFANTRY}, {2, PIKEMAN}, {3, CAVALRY}, {4, ARCHER},
        {5, WILDCARD}
    };

    public BuffDataProxy() { }

    /// <summary>
    /// Maps general_skill_effect.basic_effect_id to an attribute key. Ids outside 1 to 13 throw in
    /// GetGeneralEquipmentBuff.
    /// </summary>
    static Dictionary<int, string> buffAttributeMapping = new Dictionary<int, string>
    {
        {1, TROOP_ATTACK},
        {2, TROOP_DEFENCE},
        {3, TROOP_LIFE},
        {4, TROOP_MOVE_SPEED},
        {5, TROOP_ATTACK_SPEED},
        {6, TROOP_RANGE},
        {7, GATHER_SPEED},
        {8, MARCH_SPEED},
        {9, TROOP_LOAD},
        { 10, TROOP_HIT },
        { 11, TROOP_DODGE},
        {12, TROOP_CRIT},
        {13, TROOP_IMPALE}
    };

    /// <summary>
    /// Maps table target ids to troop names. Id 0 means WILDCARD and is the fixed target for
    /// new-player and fortress buffs.
    /// </summary>
    static Dictionary<int, string> buffTargetIdMapping = new Dictionary<int, string> {
        {0, WILDCARD}, 
        {1,INFANTRY},
        {2, PIKEMAN},
        {3, CAVALRY},
        {4, ARCHER}
    };

    /// <summary>
    /// Maps table trigger-condition ids to condition names, with 0 meaning WILDCARD.
    /// FRONT_FORTRESS_RAID has no id here and is used only by AddStaticBuff.
    /// </summary>
    static Dictionary<int, string> buffConditionMapping = new Dictionary<int, string>
    {
        { 0, WILDCARD },
        { 1, SIEGE },
        { 2,CASTLE_DEFENCING },
        { 3, PVE_RAIDING },
        { 4, RESOURCE_GATHERING },
        { 5, NEITHER }
    };

    /// <summary>
    /// Building name to the handler that turns that building's level data into city buffs. Filled
    /// by InitBuildingBuffHandlers.
    /// </summary>
    Dictionary<string, Action<proto_structs.Building>> buildingHandlers = new Dictionary<string, Action<proto_structs.Building>>();

    #region Proxy
    /// <summary>
    /// Clusters are created before the events are registered because every event case writes to a
    /// cluster field. AddStaticBuff runs last so the static cluster already has its dependencies.
    /// </summary>
    public override void DoInit()
    {
        // The array index fixes where each cluster sits in GetBuff's sum. Each cluster field also
        // points at its slot so the event handlers can reach it directly.
        dataClusters = new BuffDataCluster[9];
        dataClusters[0] = staticCluster = CreateDataCluster();
        dataClusters[1] = playerCluster = CreateDataCluster();
        dataClusters[2] = cityCluster = CreateDataCluster();
        dataClusters[3] = researchCluster = CreateDataCluster();
        dataClusters[4] = illustrationCluster = CreateDataCluster();
        dataClusters[5] = itemCluster = CreateDataCluster();
        dataClusters[6] = fortressCluster = CreateDataCluster();
        dataClusters[7] = territoryCluster = CreateDataCluster();
        dataClusters[8] = equipmentCluster = CreateDataCluster();

        // Every id registered here needs a case in OnEvent, or that event throws
        // NotSupportedException. DoDestroy removes the same six ids.
        App.EventMgr.Register(EventId.PlayerUpdate, this);
        App.EventMgr.Register(EventId.BuildingListReceived, this);
        App.EventMgr.Register(EventId.ResearchDataReceived, this);
        App.EventMgr.Register(EventId.GeneralIllustrationUpdated, this);
        App.EventMgr.Register(EventId.FortressSimpleInfoRecv, this);
        App.EventMgr.Register(EventId.AllianceTrerritoryListUpdate, this);

        // Dictionary.Add throws on a duplicate key, so DoInit can run again only after DoDestroy
        // has cleared these tables.
        specialBuffHandlers.Add(FILTER_BUILDING_SPEED_TIER2, Handler_BuildingSpeedInTier2);
        specialBuffHandlers.Add(FILTER_BUILDING_SPEED_TIER3, Handler_BuildingSpeedInTier3);

        InitBuildingBuffHandlers();

        // Static buffs are added once here. No event clears staticCluster, so they last until
        // DoDestroy.
        AddStaticBuff();
    }

    /// <summary>
    /// Each cluster gets WILDCARD as its wildcard token and the full shared dependency layout.
    /// </summary>
    BuffDataCluster CreateDataCluster()
    {
        BuffDataCluster cluster = new BuffDataCluster(WILDCARD);
        RegisterClusterDependency(cluster);
        return cluster;
    }

    /// <summary>
    /// Lists, for each attribute, the values each path level after the attribute may take. Every
    /// cluster gets the same layout, so a path valid in one cluster is valid in all of them.
    /// </summary>
    void RegisterClusterDependency(BuffDataCluster dataCluster)
    {
        // Troop attributes use two levels: troop type, then condition. This matches the attribute,
        // troop, condition order used by GetTroopAttrBuff and its siblings.
        dataCluster.RegisterDependency(TROOP_ATTACK, new string[][] {
            new string[] {INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_DEFENCE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_LIFE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_MOVE_SPEED, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_ATTACK_SPEED, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_RANGE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_HIT, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_DODGE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        dataCluster.RegisterDependency(TROOP_CRIT, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });

        dataCluster.RegisterDependency(TROOP_IMPALE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });

        // March speed allows only WILDCARD at the troop level. AddStaticBuff and GetMarchSpeedBuff
        // therefore always put WILDCARD second.
        dataCluster.RegisterDependency(MARCH_SPEED, new string[][] {
            new string[]{WILDCARD},
            new string[] {NEITHER, SIEGE, CASTLE_DEFENCING, PVE_RAIDING, RESOURCE_GATHERING, FRONT_FORTRESS_RAID}
        });
        // Leadership is split only by troop type. The statue handlers append it under their own
        // troop, and GetLeadershipBuff may query with no troop.
        dataCluster.RegisterDependency(GENERAL_LEADERSHIP_ADDITIVE, new string[][] {
            new string[]{INFANTRY, PIKEMAN, CAVALRY, ARCHER}
        });
        // Load has a single level whose only value is SIEGE, matching HDL_RobCenter and the siege
        // branch of GetTroopLoadBuff.
        dataCluster.RegisterDependency(TROOP_LOAD, new string[][] {
            new string[]{SIEGE}
        });
        // Resource attributes have one level, the resource name.
        dataCluster.RegisterDependency(GATHER_SPEED, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_PRODUCE, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_CAPACITY, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_CAPACITY_ADDITIVE, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_COLLECT_CAPACITY, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_COLLECT_CAPACITY_ADDITIVE, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_PROTECT, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
        dataCluster.RegisterDependency(RESOURCE_PROTECT_ADDITIVE, new string[][] {
            new string[]{FOOD, WOOD, SILVER}
        });
    }

    /// <summary>
    /// Clears the handler tables first, then each cluster's dependencies and data, then
    /// unsubscribes. squadInteractionBuffs is not touched here.
    /// </summary>
    public override void DoDestroy()
    {
        specialBuffHandlers.Clear();
        buildingHandlers.Clear();

        Utils.Foreach(dataClusters, (cluster) =>
        {
            cluster.ClearDependencies();
            cluster.ClearBuffData();
        });

        App.EventMgr.Remove(EventId.PlayerUpdate, this);
        App.EventMgr.Remove(EventId.BuildingListReceived, this);
        App.EventMgr.Remove(EventId.ResearchDataReceived, this);
        App.EventMgr.Remove(EventId.GeneralIllustrationUpdated, this);
        App.EventMgr.Remove(EventId.FortressSimpleInfoRecv, this);
        App.EventMgr.Remove(EventId.AllianceTrerritoryListUpdate, this);
    }

    /// <summary>
    /// Each case clears exactly one cluster before rebuilding it. Without the clear, repeated
    /// events would add the same buffs again and double the sums.
    /// </summary>
    public void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            // VIP, nobility and new-player buffs share playerCluster. All three must be re-added
            // together after the clear, or the ones left out are lost.
            case EventId.PlayerUpdate:
                playerCluster.ClearBuffData();
                AddVIPBuff();
                AddNobilityBuff();
                AddNewPlayerBuffs();
                break;
            case EventId.BuildingListReceived:
                cityCluster.ClearBuffData();
                AddAllBuildingBuff();
                break;
            case EventId.ResearchDataReceived:
                researchCluster.ClearBuffData();
                AddAllResearchBuff();
                break;
            case EventId.GeneralIllustrationUpdated:
                illustrationCluster.ClearBuffData();
                AddAllIllustrationBuff();
                break;
            case EventId.FortressSimpleInfoRecv:
                fortressCluster.ClearBuffData();
                AddFotressBuff();
                break;
            case EventId.AllianceTrerritoryListUpdate:
                territoryCluster.ClearBuffData();
                AddTerritoryBuff();
                break;
            default:
                // Reached only for ids registered without a matching case here.
                throw new System.NotSupportedException();
        }
    }
    #endregion  // end of Proxy

    /// <summary>
    /// The parameter is in ten-thousandths: a value of 1500 gives 1500 / 10000 = 0.15 march speed
    /// during front fortress raids. int.Parse throws if the stored text is not an integer.
    /// </summary>
    void AddStaticBuff()
    {
        // marchSpeedFromFortress
        if (GDSKit.parameter.HasInstance("fortress_march_speedup"))
        {
            int percent = int.Parse(GDSKit.parameter.GetInstance("fortress_march_speedup").parameter_value);
            AppendBuff(staticCluster, string.Empty, percent / 10000d, MARCH_SPEED, WILDCARD, FRONT_FORTRESS_RAID);
        }
    }

    /// <summary>
    /// Walks research key to level pairs. Levels of 0 or less are skipped, and a key or level with
    /// no table row is logged and skipped. buff_type 2 or 3 goes into researchCluster with the
    /// research key as filter, type 1 becomes a squad buff, and any other type adds nothing.
    /// </summary>
    void AddAllResearchBuff()
    {
        // Squad buffs are rebuilt from scratch here, just as OnEvent clears researchCluster before
        // this call.
        squadInteractionBuffs.Clear();
        var hashTable = App.ProxyMgr.ResearchProxy.LevelDict;
        foreach (var kv in hashTable)
        {
            if (kv.Value <= 0)
            {
                continue;
            }

            if (!GDSKit.research.HasInstance(kv.Key, kv.Value))
            {
                DebugLogger.LogError(" !!! research GDS 缺少 key : " + kv.Key + "^" + kv.Value, DebuggerType.Common);
                continue;
            }

            GDSKit.research gds = GDSKit.research.GetInstance(kv.Key, kv.Value);
            if (gds.buff_type == 2 || gds.buff_type == 3)
            {
                GDSKit.buff_table gds0 = GDSKit.buff_table.GetInstance(gds.buff_id);
                // The target and condition ids go through the mapping tables, so an id missing
                // from them throws and aborts the rest of the loop.
                AppendGDSBuffTable(researchCluster, kv.Key, gds0, buffTargetIdMapping[gds.buff_targetid], buffConditionMapping[gds.buff_triggercondition]);
            }
            else if (gds.buff_type == 1)
            {
                // 小队研究
                var buff = GDSKit.march_team_buff.GetInstance(gds.buff_id.ToString());
                HandleSquadInteractionBuff(buff);
            }
        }
    }

    /// <summary>
    /// Groups a squad buff under its effect attribute, creating the list on first use. Adding the
    /// same row twice makes it count twice in GetSquadAttrInteractionBuff.
    /// </summary>
    void HandleSquadInteractionBuff(GDSKit.march_team_buff buff)
    {
        List<GDSKit.march_team_buff> tmpBuffs = null;
        if (!squadInteractionBuffs.TryGetValue(buff.march_team_buff_effect_attr, out tmpBuffs))
        {
            tmpBuffs = new List<GDSKit.march_team_buff>();
            squadInteractionBuffs.Add(buff.march_team_buff_effect_attr, tmpBuffs);
        }
        tmpBuffs.Add(buff);
    }

    /// <summary>
    /// Find is used only to visit every illustration row: the predicate always returns false, so
    /// nothing is collected. Each row whose quality count reaches need_general_count adds its buff.
    /// For example, a need of 5 with 6 collected generals qualifies.
    /// </summary>
    void AddAllIllustrationBuff()
    {
        var ip = App.ProxyMgr.IllustrationProxy;
        if (ip == null) { return; }

        GDSKit.general_illustrations.Find(gds =>
        {
            int minNumber = gds.need_general_count;
            int gdsQuality = gds.need_general_quality;
            // A quality of 0 is passed on as -1. How -1 is counted is up to
            // GetCollectionNumberByQuality.
            gdsQuality = gdsQuality == 0 ? -1 : gdsQuality;
            if (ip.GetCollectionNumberByQuality(gdsQuality) >= minNumber)
            {
                AppendGDSBuffTable(illustrationCluster, gds.general_collection_effect_name, GDSKit.buff_table.GetInstance(gds.buff_table_id));
            }
            return false;
        });
    }

    /// <summary>
    /// Returns silently if the player data is not loaded yet or VIP level is 0 or less. VIP table
    /// values are appended as stored, without the /10000 scaling the building handlers apply.
    /// </summary>
    void AddVIPBuff()
    {
        if (null == App.ProxyMgr || App.ProxyMgr.PlayerProxy == null || App.ProxyMgr.PlayerProxy.player == null)
            return;
        int vip = App.ProxyMgr.VIPProxy.VIPLevel();
        if (vip <= 0)
            return;
        GDSKit.vip vipData = GDSKit.vip.GetInstance(vip);
        AppendBuff(playerCluster, string.Empty, vipData.silver_production_speed, RESOURCE_PRODUCE, SILVER);
        AppendBuff(playerCluster, string.Empty, vipData.food_production_speed, RESOURCE_PRODUCE, FOOD);
        AppendBuff(playerCluster, string.Empty, vipData.wood_production_speed, RESOURCE_PRODUCE, WOOD);
        // Troop attack, defence and march speed get no troop or condition parts here, unlike the
        // fortress and territory buffs.
        AppendBuff(playerCluster, string.Empty, vipData.troop_attack, TROOP_ATTACK);
        AppendBuff(playerCluster, string.Empty, vipData.troop_defense, TROOP_DEFENCE);
        AppendBuff(playerCluster, string.Empty, vipData.march_speed, MARCH_SPEED);
        AppendBuff(playerCluster, string.Empty, vipData.construction_speed, BUILDING_SPEED);
    }

    /// <summary>
    /// Rank comes from GetGloryDat cast to int, and a rank of 0 or less adds nothing. Each buff id
    /// listed for the rank is added, then the rank's leadership as a flat additive.
    /// </summary>
    void AddNobilityBuff()
    {
        int rank = (int)App.ProxyMgr.PlayerProxy.GetGloryDat("MyRank");
        if (rank <= 0)
            return;
        GDSKit.player_nobility gds = GDSKit.player_nobility.GetInstance(rank);
        foreach (var buffId in gds.rank_buff_id)
        {
            GDSKit.buff_table buff = GDSKit.buff_table.GetInstance(buffId);
            AppendGDSBuffTable(playerCluster, string.Empty, buff);
        }
        AppendBuff(playerCluster, string.Empty, gds.rank_leader_ship, GENERAL_LEADERSHIP_ADDITIVE);
    }

    /// <summary>
    /// The always-true predicate makes Find return every row. Each row applies to all troops, under
    /// the condition mapped from its trigger id.
    /// </summary>
    void AddNewPlayerBuffs()
    {
        List<GDSKit.new_player_buff_stats> gdss = GDSKit.new_player_buff_stats.Find((g) => { return true; });
        for (int i = 0; i < gdss.Count; i++)
        {
            GDSKit.buff_table gds = GDSKit.buff_table.GetInstance(gdss[i].buff_id);
            AppendGDSBuffTable(playerCluster, string.Empty, gds, buffTargetIdMapping[0], buffConditionMapping[gdss[i].buff_triggercondition]);
        }
    }

    /// <summary>
    /// Only fortresses held by the player's own camp count. Each adds its stronghold rule's buff
    /// for all troops. A fortress whose tile is not loaded in MapProxy is skipped.
    /// </summary>
    void AddFotressBuff()
    {
        proto_structs.RpFrontierFortressSimpleInfo retInfo = App.ProxyMgr.BorderFortressProxy.GetSimpleFortressInfo();
        if (retInfo == null)
            return;
        foreach (proto_structs.FrontierFortressSimple simpleInfo in retInfo.simpleInfo)
        {
            // Assumes PlayerProxy.player is set, since it is dereferenced without a check.
            if (simpleInfo.takenBy != App.ProxyMgr.PlayerProxy.player.campType)
                continue;
            MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(new Coord(simpleInfo.ffPos.x, simpleInfo.ffPos.y));
            if (tile == null)
                continue;
            GDSKit.border_fortress_rule gds = tile.GetStrongholdGDS();
            AppendGDSBuffTable(fortressCluster, string.Empty, GDSKit.buff_table.GetInstance(gds.buff_id), buffTargetIdMapping[0], buffConditionMapping[gds.buff_triggercondition]);
        }
    }

    /// <summary>
    /// Adds nothing unless the player is inside alliance territory. Each parameter defaults to 0
    /// when absent, and those zeros are still appended.
    /// </summary>
    void AddTerritoryBuff()
    {
        bool isIn = App.ProxyMgr.AllianceTerritoryProxy.IsInTerritoryArea();
        if (!isIn) 
        {
            return;
        }

        double tbBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_food_product_buff"))
        {
            tbBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_food_product_buff").parameter_value);
        }
        double twBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_wood_product_buff"))
        {
            twBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_wood_product_buff").parameter_value);
        }
        double tgepsBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_silver_product_buff"))
        {
            tgepsBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_silver_product_buff").parameter_value);
        }
        double tgesBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_gather_speed_buff"))
        {
            tgesBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_gather_speed_buff").parameter_value);
        }
        double tatBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_attack_pve_buff"))
        {
            tatBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_attack_pve_buff").parameter_value);
        }
        double thpBuff = 0;
        if (GDSKit.parameter.HasInstance("territory_hp_pve_buff"))
        {
            thpBuff = Convert.ToDouble(GDSKit.parameter.GetInstance("territory_hp_pve_buff").parameter_value);
        }
 
        // Production values are appended as read, without the /10000 scaling used for buildings.
        AppendBuff(territoryCluster, string.Empty, tbBuff, RESOURCE_PRODUCE, FOOD);
        AppendBuff(territoryCluster, string.Empty, twBuff, RESOURCE_PRODUCE, WOOD);
        AppendBuff(territoryCluster, string.Empty, tgepsBuff, RESOURCE_PRODUCE, SILVER);
        // Gather speed is appended with no resource part, while HDL_TransportField appends it once
        // per resource.
        AppendBuff(territoryCluster, string.Empty, tgesBuff, GATHER_SPEED);
        // Territory attack and life hold for all troops, but only under PVE_RAIDING.
        AppendBuff(territoryCluster, string.Empty, tatBuff, TROOP_ATTACK, WILDCARD, PVE_RAIDING);
        AppendBuff(territoryCluster, string.Empty, thpBuff, TROOP_LIFE, WILDCARD, PVE_RAIDING);
    }

    #region Append Buff
    /// <summary>
    /// The params array is new for each call. This matters because the tier handlers overwrite
    /// parts[0], and a shared array would carry that change back to the caller.
    /// </summary>
    void AppendBuff(BuffDataCluster cluster, string filter, double value, params string[] parts)
    {
        DoAppendBuff(cluster, filter, value, parts);
    }
    /// <summary>
    /// A filter that matches a special handler hands the whole append to that handler, which may
    /// drop it. Otherwise the value goes straight to the cluster. Dictionary.ContainsKey throws on
    /// null, so filter must never be null.
    /// </summary>
    void DoAppendBuff(BuffDataCluster cluster, string filter, double value, string[] parts)
    {
        if (specialBuffHandlers.ContainsKey(filter))
        {
            specialBuffHandlers[filter](cluster, value, parts);
            return;
        }
        cluster.AppendBuff(value, parts);
    }

    /// <summary>
    /// Appends only when the city's map tile is neutral camp or has level 1 or more. parts[0], the
    /// buff type built by AppendGDSBuffTable, is replaced with BUILDING_SPEED. If the city tile is
    /// not loaded, the buff is dropped.
    /// </summary>
    void Handler_BuildingSpeedInTier2(BuffDataCluster cluster, double value, string[] parts)
    {
        Coord cityPos = App.ProxyMgr.CityProxy.city.Coord();
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(cityPos);
        if (tile != null)
        {
            if (tile.IsSameCamp(CampType.CAMP_TYPE_NEUTRAL) || tile.level >= 1)
            {
                parts[0] = BUILDING_SPEED;
                cluster.AppendBuff(value, parts);
            }
        }
    }

    /// <summary>
    /// Same as the tier 2 handler, but a non-neutral tile needs level 2 or more.
    /// </summary>
    void Handler_BuildingSpeedInTier3(BuffDataCluster cluster, double value, string[] parts)
    {
        Coord cityPos = App.ProxyMgr.CityProxy.city.Coord();
        MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(cityPos);
        if (tile != null)
        {
            if (tile.IsSameCamp(CampType.CAMP_TYPE_NEUTRAL) || tile.level >= 2)
            {
                parts[0] = BUILDING_SPEED;
                cluster.AppendBuff(value, parts);
            }
        }
    }
    #endregion

    #region Building Buffs
    /// <summary>
    /// Returns if the building list is not loaded. Buildings that are null or at level 0, or whose
    /// name has no handler, add nothing. The building name becomes the filter, so it only changes
    /// routing if it equals a special filter key.
    /// </summary>
    void AddAllBuildingBuff()
    {
        if (App.ProxyMgr.CityProxy.bdlist == null)
            return;
        foreach (var bd in App.ProxyMgr.CityProxy.bdlist)
        {
            if (bd.Value == null || bd.Value.level == 0)
                continue;

            Action<proto_structs.Building> handler = null;
            if (buildingHandlers.TryGetValue(bd.Value.name, out handler))
            {
                handler(bd.Value);
            }
        }
    }

    /// <summary>
    /// Keys must match proto Building.name exactly. Each handler reads the table row for the
    /// building's level.
    /// </summary>
    void InitBuildingBuffHandlers()
    {
        buildingHandlers.Add("researchcenter", HDL_ResearchCenter);
        buildingHandlers.Add("secondary_archergeneralstatue", HDL_ArcherGeneralStatue);
        buildingHandlers.Add("secondary_cavalrygeneralstatue", HDL_CavalryGeneralStatue);
        buildingHandlers.Add("secondary_infantrygeneralstatue", HDL_InfantryGeneralStatue);
        buildingHandlers.Add("secondary_pikemangeneralstatue", HDL_PikemanGeneralStatue);
        buildingHandlers.Add("secondary_marchcenter", HDL_MarchCenter);
        buildingHandlers.Add("secondary_productionstatue", HDL_ProductionStatue);
        buildingHandlers.Add("secondary_robcenter", HDL_RobCenter);
        buildingHandlers.Add("secondary_storeroom", HDL_StoreRoom);
        buildingHandlers.Add("secondary_trainingpitch", HDL_TrainingPitch);
        buildingHandlers.Add("secondary_transportfield", HDL_TransportField);
        buildingHandlers.Add("secondary_turret", HDL_Turret);
    }

    /// <summary>
    /// Table rates are in ten-thousandths: research_speed 2500 gives 0.25.
    /// </summary>
    void HDL_ResearchCenter(proto_structs.Building b)
    {
        GDSKit.building_researchcenter gds = GDSKit.building_researchcenter.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.research_speed / 10000d, RESEARCH_SPEED);
    }
    /// <summary>
    /// Statue leadership is a flat additive and is not scaled, unlike the rate fields.
    /// </summary>
    void HDL_ArcherGeneralStatue(proto_structs.Building b)
    {
        GDSKit.building_secondary_archergeneralstatue gds = GDSKit.building_secondary_archergeneralstatue.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.archer_general_leadership, GENERAL_LEADERSHIP_ADDITIVE, ARCHER);
    }
    void HDL_CavalryGeneralStatue(proto_structs.Building b)
    {
        GDSKit.building_secondary_cavalrygeneralstatue gds = GDSKit.building_secondary_cavalrygeneralstatue.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.cavalry_general_leadership, GENERAL_LEADERSHIP_ADDITIVE, CAVALRY);
    }
    void HDL_InfantryGeneralStatue(proto_structs.Building b)
    {
        GDSKit.building_secondary_infantrygeneralstatue gds = GDSKit.building_secondary_infantrygeneralstatue.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.infantry_general_leadership, GENERAL_LEADERSHIP_ADDITIVE, INFANTRY);
    }
    void HDL_PikemanGeneralStatue(proto_structs.Building b)
    {
        GDSKit.building_secondary_pikemangeneralstatue gds = GDSKit.building_secondary_pikemangeneralstatue.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.pikeman_general_leadership, GENERAL_LEADERSHIP_ADDITIVE, PIKEMAN);
    }
    /// <summary>
    /// Appended under MARCH_SPEED_OTHER_CAMP with no further parts. That key has no registered
    /// levels and is separate from MARCH_SPEED.
    /// </summary>
    void HDL_MarchCenter(proto_structs.Building b)
    {
        GDSKit.building_secondary_marchcenter gds = GDSKit.building_secondary_marchcenter.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.other_region_march_speed / 10000d, MARCH_SPEED_OTHER_CAMP);
    }
    void HDL_ProductionStatue(proto_structs.Building b)
    {
        GDSKit.building_secondary_productionstatue gds = GDSKit.building_secondary_productionstatue.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.food_per_rate / 10000d, RESOURCE_PRODUCE, FOOD);
        AppendBuff(cityCluster, b.name, gds.wood_per_rate / 10000d, RESOURCE_PRODUCE, WOOD);
        AppendBuff(cityCluster, b.name, gds.silver_per_rate / 10000d, RESOURCE_PRODUCE, SILVER);
    }
    /// <summary>
    /// Load applies only under SIEGE. GetTroopLoadBuff(true) reads this path, while
    /// GetTroopLoadBuff(false) queries TROOP_LOAD alone.
    /// </summary>
    void HDL_RobCenter(proto_structs.Building b)
    {
        GDSKit.building_secondary_robcenter gds = GDSKit.building_secondary_robcenter.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.city_pvp_load / 10000d, TROOP_LOAD, SIEGE);
    }
    /// <summary>
    /// Capacity and protection limits are flat amounts and are appended unscaled under the additive
    /// keys.
    /// </summary>
    void HDL_StoreRoom(proto_structs.Building b)
    {
        GDSKit.building_secondary_storeroom gds = GDSKit.building_secondary_storeroom.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.own_foodlimit, RESOURCE_CAPACITY_ADDITIVE, FOOD);
        AppendBuff(cityCluster, b.name, gds.own_woodlimit, RESOURCE_CAPACITY_ADDITIVE, WOOD);
        AppendBuff(cityCluster, b.name, gds.own_silverlimit, RESOURCE_CAPACITY_ADDITIVE, SILVER);
        AppendBuff(cityCluster, b.name, gds.protect_foodlimit, RESOURCE_PROTECT_ADDITIVE, FOOD);
        AppendBuff(cityCluster, b.name, gds.protect_woodlimit, RESOURCE_PROTECT_ADDITIVE, WOOD);
        AppendBuff(cityCluster, b.name, gds.protect_silverlimit, RESOURCE_PROTECT_ADDITIVE, SILVER);
    }
    /// <summary>
    /// Capacity is a flat unscaled count, while train speed is a ten-thousandths rate.
    /// </summary>
    void HDL_TrainingPitch(proto_structs.Building b)
    {
        GDSKit.building_secondary_trainingpitch gds = GDSKit.building_secondary_trainingpitch.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.troop_capacity, TROOP_CAPACITY_ADDITIVE);
        AppendBuff(cityCluster, b.name, gds.train_speed / 10000d, TRAINING_SPEED);
    }
    /// <summary>
    /// The same gather rate is added separately for each of the three resources.
    /// </summary>
    void HDL_TransportField(proto_structs.Building b)
    {
        GDSKit.building_secondary_transportfield gds = GDSKit.building_secondary_transportfield.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.gather_per_rate / 10000d, GATHER_SPEED, FOOD);
        AppendBuff(cityCluster, b.name, gds.gather_per_rate / 10000d, GATHER_SPEED, WOOD);
        AppendBuff(cityCluster, b.name, gds.gather_per_rate / 10000d, GATHER_SPEED, SILVER);
    }
    /// <summary>
    /// Wall health is appended as a flat unscaled value.
    /// </summary>
    void HDL_Turret(proto_structs.Building b)
    {
        GDSKit.building_secondary_turret gds = GDSKit.building_secondary_turret.GetInstance((int)b.level);
        AppendBuff(cityCluster, b.name, gds.wall_health, CITYWALL_HP_ADDITIVE);
    }

    #endregion

    /// <summary>
    /// Resource buff types map to fixed two-part paths, and for these the caller's parts are
    /// ignored. Any other buff_type becomes the first part, followed by parts.
    /// </summary>
    void AppendGDSBuffTable(BuffDataCluster cluster, string filter, GDSKit.buff_table gds, params string[] parts)
    {
        switch (gds.buff_type)
        {
            case "silver_produce":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PRODUCE, SILVER);
                break;
            case "food_produce":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PRODUCE, FOOD);
                break;
            case "wood_produce":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PRODUCE, WOOD);
                break;
            case "silver_collect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_COLLECT_CAPACITY, SILVER);
                break;
            case "food_collect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_COLLECT_CAPACITY, FOOD);
                break;
            case "wood_collect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_COLLECT_CAPACITY, WOOD);
                break;
            case "silver_limit":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_CAPACITY, SILVER);
                break;
            case "food_limit":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_CAPACITY, FOOD);
                break;
            case "wood_limit":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_CAPACITY, WOOD);
                break;
            case "silver_protect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PROTECT, SILVER);
                break;
            case "food_protect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PROTECT, FOOD);
                break;
            case "wood_protect":
                AppendBuff(cluster, filter, gds.buff_value, RESOURCE_PROTECT, WOOD);
                break;
            default:
                // Builds the path from the buff type plus the target and condition. Example: type
                // "attack" with parts [WILDCARD, SIEGE] stays as ["attack", WILDCARD, "siege"].
                List<string> tmpParts = new List<string>();
                tmpParts.Add(gds.buff_type);
                tmpParts.AddRange(parts);

                // Trailing WILDCARD entries are trimmed but the type always stays. Parts
                // [WILDCARD, WILDCARD] give ["attack"], and [SIEGE, WILDCARD] gives ["attack",
                // "siege"].
                while (tmpParts.Count > 1)
                {
                    if (tmpParts[tmpParts.Count - 1] == WILDCARD)
                    {
                        tmpParts.RemoveAt(tmpParts.Count - 1);
                        continue;
                    }
                    break;
                }

                // Calls DoAppendBuff directly with the new array, so a special handler's write to
                // parts[0] changes only this local copy.
                DoAppendBuff(cluster, filter, gds.buff_value, tmpParts.ToArray());
                break;
        }
    }

    #region Get Buff
    /// <summary>
    /// Sums each cluster's answer for the same path, in array order, with no cap. The path is
    /// passed unchanged, so each cluster matches it against its own data.
    /// </summary>
    public double GetBuff(params string[] parts)
    {
        double value = 0;
        for (int i = 0; i < dataClusters.Length; ++i)
        {
            BuffDataCluster cluster = dataClusters[i];
            value += cluster.GetBuff(parts);
        }
        return value;
    }

    /// <summary>
    /// An empty or null condition is read as NEITHER.
    /// </summary>
    public double GetMarchSpeedBuff(string condition = "")
    {
        if (string.IsNullOrEmpty(condition))
            return GetBuff(MARCH_SPEED, WILDCARD, NEITHER);
        return GetBuff(MARCH_SPEED, WILDCARD, condition);
    }

    /// <summary>
    /// Defaults ask for every troop type under no special condition. The remaining troop getters
    /// below fix the attribute and use the same defaults.
    /// </summary>
    public double GetTroopAttrBuff(string attr, string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(attr, troopName, condition);
    }

    public double GetTroopAttackBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_ATTACK, troopName, condition);
    }

    public double GetTroopDefenceBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_DEFENCE, troopName, condition);
    }

    public double GetTroopAttackSpeedBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_ATTACK_SPEED, troopName, condition);
    }

    public double GetTroopLifeBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_LIFE, troopName, condition);
    }

    public double GetTroopMoveSpeedBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_MOVE_SPEED, troopName, condition);
    }

    public double GetTroopRangeBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_RANGE, troopName, condition);
    }

    public double GetTroopHitBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_HIT, troopName, condition);
    }

    public double GetTroopDodgeBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_DODGE, troopName, condition);
    }

    public double GetTroopCritBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_CRIT, troopName, condition);
    }

    public double GetTroopImpaleBuff(string troopName = WILDCARD, string condition = NEITHER)
    {
        return GetBuff(TROOP_IMPALE, troopName, condition);
    }
    /// <summary>
    /// 总负载buff
    /// </summary>
    /// <param name="isSiege"></param>
    /// <returns></returns>
    public double GetTroopLoadBuff(bool isSiege)
    {
        // With isSiege false only TROOP_LOAD is passed, with no SIEGE part.
        if (isSiege)
            return GetBuff(TROOP_LOAD, SIEGE);
        return GetBuff(TROOP_LOAD);
    }

    /// <summary>
    /// Convert.ToInt32 rounds to the nearest integer, with halves going to the even number: a sum
    /// of 2.5 becomes 2 and 3.5 becomes 4. An empty troop name queries the attribute alone.
    /// </summary>
    public int GetLeadershipBuff(string troopName = "")
    {
        if (string.IsNullOrEmpty(troopName))
            return Convert.ToInt32(GetBuff(GENERAL_LEADERSHIP_ADDITIVE));
        return Convert.ToInt32(GetBuff(GENERAL_LEADERSHIP_ADDITIVE, troopName));
    }

    /// <summary>
    /// The resource name is looked up by the enum's integer value. A value with no entry throws
    /// KeyNotFoundException.
    /// </summary>
    public double GetResourceProduceBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return GetBuff(RESOURCE_PRODUCE, resourceName);
    }

    /// <summary>
    /// The sum is rounded to int with Convert.ToInt32, like the other Additive getters below.
    /// </summary>
    public int GetResourceCapacityAdditiveBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return Convert.ToInt32(GetBuff(RESOURCE_CAPACITY_ADDITIVE, resourceName));
    }

    public double GetResourceCapacityBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return GetBuff(RESOURCE_CAPACITY, resourceName);
    }

    public int GetResourceCollectCapAdditiveBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return Convert.ToInt32(GetBuff(RESOURCE_COLLECT_CAPACITY_ADDITIVE, resourceName));
    }

    public double GetResourceCollectCapBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return GetBuff(RESOURCE_COLLECT_CAPACITY, resourceName);
    }

    public int GetResourceProtectAdditiveBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return Convert.ToInt32(GetBuff(RESOURCE_PROTECT_ADDITIVE, resourceName));
    }

    public double GetResourceProtectBuff(CityProxy.ResType rt)
    {
        string resourceName = CityProxy.ResTypeNameDic[(int)rt];
        return GetBuff(RESOURCE_PROTECT, resourceName);
    }

    /// <summary>
    /// For each squad buff of this attribute, skips it unless it targets every troop or troopType.
    /// Otherwise it adds its value once per team general with units of the condition troop type.
    /// Example: value 0.02 and three generals with cavalry units and condition target 3 gives 0.06.
    /// </summary>
    public double GetSquadAttrInteractionBuff(string attr, string troopType, MarchTeam team)
    {
        double value = 0;
        List<GDSKit.march_team_buff> tmpBuffs = null;
        if (squadInteractionBuffs.TryGetValue(attr, out tmpBuffs))
        {
            foreach (var item in tmpBuffs)
            {
                if (item.march_team_buff_condition == "count" && item.march_team_buff_effect == "buff_foreach_count")
                {
                    if (interactionMap[item.march_team_buff_effect_target] != WILDCARD && troopType != interactionMap[item.march_team_buff_effect_target])
                        continue;
                    foreach (var g in team.generalList)
                    {
                        // Generals with zero units are not counted.
                        if (g.unitQty != 0 && g.unitType == interactionMap[item.march_team_buff_condition_target])
                            value += item.march_team_buff_value;
                    }
                }
                else
                {
                    // Any other condition and effect pair throws, which aborts the whole query.
                    throw new NotImplementedException();
                }
            }
            
        }
        return value;
    }

    /// <summary>
    /// Looks only at combos that include the general by name. Adds buff_value for every buff in
    /// their active effects whose buff_type equals attr. A buff id repeated across effects or
    /// combos is counted each time.
    /// </summary>
    public double GetGeneralComboBuff(List<GeneralProxy.GeneralCombInfo> comboInfoList, General general, string attr)
    {
        double value = 0;
        for (int i = 0; i < comboInfoList.Count; i++)
        {
            GeneralProxy.GeneralCombInfo combInfo = comboInfoList[i];
            if (!combInfo.had_generals.Contains(general.name))
                continue;
            for (int j = 0; j < combInfo.activeEffect.Count; j++)
            {
                GeneralProxy.GeneralComboEffect combEffect = combInfo.activeEffect[j];
                for (int k = 0; k < combEffect.buffIds.Count; k++)
                {
                    int buffId = combEffect.buffIds[k];
                    GDSKit.buff_table buff = GDSKit.buff_table.GetInstance(buffId);
                    if (buff.buff_type == attr)
                        value += buff.buff_value;
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Sums the base property and every random property of the requested type over all equipment
    /// the general wears. Returns 0 when nothing is worn. Each cache entry is dereferenced without
    /// a null check.
    /// </summary>
    public int GetGeneralEquipmentAdditive(General general, EquipmentPropertyType type)
    {
        int value = 0;
        EquipmentProxy equipProxy = App.ProxyMgr.EquipmentProxy;
        Dictionary<EquipmentPostion, Equipment> equips = equipProxy.GetEquipmentGeneralWear(general.id);
        if (equips != null)
        {
            foreach(var equip in equips.Values)
            {
                EquipmentCacheData cache = equipProxy.GetEquipmentCacheData(equip);
                if (type == cache.basePropertie.type)
                    value += cache.basePropertie.value;
                if (cache.randomProperties != null)
                {
                    for (int i = 0; i < cache.randomProperties.Count; i++)
                    {
                        var cache0 = cache.randomProperties[i];
                        if (type == cache0.type)
                            value += cache0.value;
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Sums special buffs on worn equipment. Type 1 counts only when the mapped attribute matches,
    /// the target is the general's unit type or WILDCARD, and the condition maps to WILDCARD (id
    /// 0). Type 2 counts when buff_type equals the attribute, and any other type is ignored.
    /// </summary>
    public double GetGeneralEquipmentBuff(General general, string attribute)
    {
        EquipmentProxy equipProxy = App.ProxyMgr.EquipmentProxy;
        var equipWearDict = equipProxy.GetEquipmentGeneralWear(general.id);
        if (equipWearDict == null)
        {
            return 0;
        }

        double value = 0;
        foreach (var kv in equipWearDict)
        {
            proto_structs.Equipment equip = kv.Value;
            if (equip.specialBuffs == null)
            {
                continue;
            }
            for (int i = 0; i < equip.specialBuffs.Count; i++)
            {
                var buff = equip.specialBuffs[i];
                if (buff.type == 1)
                {
                    var skillBuff = GDSKit.general_skill_effect.GetInstance(buff.id);
                    // All three mapping lookups throw on unknown ids, even for effects that would
                    // not match.
                    var buffAttr = buffAttributeMapping[skillBuff.basic_effect_id];
                    var buffTarget = buffTargetIdMapping[skillBuff.target_id];
                    var buffCondition = buffConditionMapping[skillBuff.triggercondition];
                    if (buffAttr == attribute && (general.unitType == buffTarget || buffTarget == WILDCARD) && buffCondition == WILDCARD) 
                    {
                        value += skillBuff.value;
                    }
                }
                else if (buff.type == 2)
                {
                    var equipBuff = GDSKit.buff_table.GetInstance(buff.id);
                    if (equipBuff.buff_type == attribute)
                    {
                        value += equipBuff.buff_value;
                    }
                }
            }
        }
        return value;
    }
    #endregion

    // Unit Test
    void UnitTest()
    {
        // Builds a separate four-level cluster that is not in dataClusters. It appends one buff
        // with the attribute alone and one with WILDCARD at the first level and "B" at the second.
        BuffDataCluster cluster = new BuffDataCluster(WILDCARD);
        cluster.RegisterDependency("test", new string[][]{
            new string[]{"a", "b", "c", "d"},
            new string[]{"A", "B", "C", "D"},
            new string[]{"aa", "bb", "cc", "dd"},
            new string[]{"AA", "BB", "CC", "DD"}
        });
        AppendBuff(cluster, string.Empty, 1, "test");
        AppendBuff(cluster, string.Empty, 1, "test", WILDCARD, "B");
    }
}
