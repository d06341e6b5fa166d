/*
 * Turns a server ReportContent into per-round view data seen from the local player, whose id is
 * App.ProxyMgr.PlayerProxy.playerId. The BattleReport constructor walks the battles in battleList
 * and builds one BattleReportRoundInfo per battle, each holding a BattleReportSideInfo for the
 * attacker and the defender. Each round gets extra data by battle type: raid PvE point, summoned
 * alliance boss, world boss, challenge mission, wild resource, alliance territory or city siege.
 * Alongside this it works out whether the local player was hit, how many feats they earned, which
 * resources were taken, and whether each round counts as a win for them. Each side's unit groups
 * are paired with their remains and per-position statistics, then sorted by damage dealt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;
using GDSKit;
using BattleV3;

/// <summary>
/// One side of one round: identity, power and position, plus each unit group's starting troops,
/// losses and statistics keyed by group position.
/// </summary>
public class BattleReportSideInfo
{
    public BattleType type;
    public string playerId;
    public string playerName;
    public uint playerCamp;
    public string playerIcon;
    public int teamPower;
    public uint playerLvl;
    public string allianceId;
    public string allianceFlag;
    public string allianceTag;
    public Coord coord;
    public string allianceBossId = string.Empty;

    //PVE数据
    public bool pvePoint = false;
    public string pveName;
    public uint pveLeve;

    //资源点数据
    public ResourceType resourceType;
    public uint resourceLevel;
    public bool isResource = false;

    /// <summary>
    /// Holds the same list object as troopInfo.groups, so the constructor's sort also reorders the
    /// Battle's own group list.
    /// </summary>
    public List<UnitGroupInfo> orgInfos;
    /// <summary>
    /// Per-group losses: the starting unit_qty minus the quantity left at the same pos.
    /// </summary>
    public List<UnitGroupInfo> hurtInfos;
    /// <summary>
    /// Keyed by group pos; a value is null when no statistics entry matched that position.
    /// </summary>
    public Dictionary<int, UnitStatics> detailInfoDic;

    public bool isAllianceBuilding = false;
    public string buildingType;

    public bool isAllianceBoss = false;
    public float pveBossAttackPowerPer = 0;

    /// <summary>
    /// Copies the identity fields, then builds one loss entry and one statistics entry per troop
    /// group. For example, a group at pos 2 with unit_qty 500 and a remains entry of 320 records
    /// 180 lost. A group with no remains entry records all 500 as lost.
    /// </summary>
    public BattleReportSideInfo(BattleType type, string id, string name, uint camp, string playerIco, uint level, int power, Coord cityCoord, string plAllianceId, string plAllianceFlag, string plAllianceTag, bool isPvePoint, string peName, uint peLevel, proto_structs.TroopInfo troopInfo, List<SimpleUnit> remains, List<UnitStatics> staticInfo)
    {
        this.type = type;
        playerId = id;
        playerName = name;
        playerCamp = camp;
        allianceId = plAllianceId;
        allianceFlag = plAllianceFlag;
        allianceTag = plAllianceTag;
        pvePoint = isPvePoint;
        pveName = peName;
        pveLeve = peLevel;
        playerIcon = playerIco;
        playerLvl = level;
        teamPower = power;
        coord = cityCoord;

        orgInfos = troopInfo.groups;
        hurtInfos = new List<UnitGroupInfo>();
        detailInfoDic = new Dictionary<int, UnitStatics>();
        foreach (var item in troopInfo.groups)
        {
            UnitGroupInfo orgInfo = item;
            UnitGroupInfo stateGroup = new UnitGroupInfo();
            stateGroup.pos = orgInfo.pos;
            stateGroup.unit_level = orgInfo.unit_level;
            stateGroup.unit_name = orgInfo.unit_name;
            stateGroup.unit_qty = orgInfo.unit_qty;

            // Remains are matched by pos only; a missing entry means nothing at that position
            // survived.
            var remainItem = remains.Find((SimpleUnit su) => { return su.pos == orgInfo.pos; });
            if (remainItem != null)
            {
                stateGroup.unit_qty = stateGroup.unit_qty - remainItem.quantity;
            }
            // Find yields null when no statistics share this pos. Dictionary.Add throws if two
            // groups in the troop have the same pos.
            UnitStatics statisInfo = staticInfo.Find((UnitStatics s) => { return s.pos == orgInfo.pos; });
            detailInfoDic.Add(orgInfo.pos, statisInfo);
            hurtInfos.Add(stateGroup);
        }
        // Sorts by damage, highest first; groups without statistics count as 0 damage. List.Sort
        // is not stable, so groups with equal damage have no fixed order.
        orgInfos.Sort(delegate(UnitGroupInfo x, UnitGroupInfo y)
        {
            UnitStatics xStatics = detailInfoDic[x.pos];
            UnitStatics yStatics = detailInfoDic[y.pos];
            long xDamage = xStatics != null ? xStatics.damage : 0;
            long yDamage = yStatics != null ? yStatics.damage : 0;
            if (xDamage > yDamage) { return -1; }
            if (xDamage < yDamage) { return 1; }
            return 0;
        });

        // Uses the same key as orgInfos, so when all damages differ both lists end up in the same
        // position order.
        hurtInfos.Sort(delegate(UnitGroupInfo x, UnitGroupInfo y)
        {
            UnitStatics xStatics = detailInfoDic[x.pos];
            UnitStatics yStatics = detailInfoDic[y.pos];
            long xDamage = xStatics != null ? xStatics.damage : 0;
            long yDamage = yStatics != null ? yStatics.damage : 0;
            if (xDamage > yDamage) { return -1; }
            if (xDamage < yDamage) { return 1; }
            return 0;
        });
    }

    /// <summary>
    /// Marks the side as a resource point; the report constructor calls it only for wild battles.
    /// </summary>
    public void SetResource(ResourceType _resourceType, uint _resourceLevel)
    {
        isResource = true;
        resourceType = _resourceType;
        resourceLevel = _resourceLevel;
    }
}

/// <summary>
/// One battle of the report. isWin is from the local player's view, and the defense fields hold -1
/// unless this is the last round of a city battle.
/// </summary>
public class BattleReportRoundInfo
{
    public BattleReportSideInfo attacker;
    public BattleReportSideInfo defender;
    public bool isWin;
    public BattleType battleType;

    //城防数据
    public int maxDefense;
    public int curDefense;
    public int cutDefense;
}

public class BattleReport
{
    public List<BattleReportRoundInfo> roundList;
    public HijackInfo hijackInfo;
    public uint myFeats;
    public ulong battleTime;
    public bool isHijacked;
    public bool isPlaceFlagFailed;
    public PlacedFlagStatus placedFlagStatus;
    public List<MassMarchMember> massMemberList;
    /// <summary>
    /// Order matters: hijack info, feats and time all read the last battle, so they are guarded by
    /// battleCount. The absentee check and the round loop then both set isHijacked.
    /// </summary>
    public BattleReport(ReportContent content)
    {
        //是否被揍
        isHijacked = false;

        // battleCount is 0 when battleList is null, which keeps GetHijackInfo and the battle time
        // from indexing an empty list.
        int battleCount = content.battleReportContent.battleList != null ? content.battleReportContent.battleList.Count : 0;
        //掠夺资源
        hijackInfo = battleCount > 0 ? GetHijackInfo(content) : null;

        //计算军功
        CalcFeats(content);

        //战报时间
        battleTime = battleCount > 0 ? content.battleReportContent.battleList[content.battleReportContent.battleList.Count - 1].startedAt : 0;
        isPlaceFlagFailed = content.battleReportContent.isPlacedFlagFailed;

        placedFlagStatus = content.battleReportContent.placedFlagStatus;

        //被揍者是否是自己
        List<string> absentees = content.battleReportContent.absenteeList;
        // isHijacked turns true when the local player's id appears among the absentees; further
        // matches change nothing.
        for (int i = 0; i < absentees.Count; i++)
        {
            if (absentees[i] == App.ProxyMgr.PlayerProxy.playerId)
            {
                isHijacked = true;
            }
        }

        //解析战斗轮次
        roundList = new List<BattleReportRoundInfo>();
        // Each battle becomes one BattleReportRoundInfo, added in the same order as battleList.
        for (int i = 0; i < content.battleReportContent.battleList.Count; i++)
        {
            Battle battle = content.battleReportContent.battleList[i];
            //防守方是否是自己
            if (battle.defender.player_id == App.ProxyMgr.PlayerProxy.playerId)
            {
                // Defending in a challenge mission does not count as being hit.
                if (battle.type != BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
                {
                    isHijacked = true;
                }
            }
            // Faction id 0 is the attacker, so true means the attacker won this battle.
            bool isAttackerWinner = battle.result.winner_faction_id == 0;
            int defenderPower = 0;
            uint defenderX = 0;
            uint defenderY = 0;
            string massPveName = string.Empty;
            uint massPveLv = 0;
            bool isMonsterOrBoss = false;
            string allianceBossIconName = string.Empty;
            string allianceBossId = string.Empty;
            float percentageWorldBossAttack = 0f;
            // For private raids the defender's power is not taken from battle.defender.power. It
            // is recomputed by rebuilding a MarchTeam from the defender's groups, and name and
            // level come from the map's PvE point at the battle coordinates.
            if (battle.type == BattleType.BATTLE_TYPE_PRIVATE_RAID)
            {
                Coord moveTarget = new Coord((int)battle.x, (int)battle.y);
                massPveName = App.ProxyMgr.MapProxy.GetPVEPointName(moveTarget);
                massPveLv = App.ProxyMgr.MapProxy.GetPVEPointLevel(moveTarget);
                MarchTeam massPveBattleTeam = new MarchTeam();
                for (int j = 0; j < battle.defender.groups.Count; j++)
                {
                    UnitGroupInfo group = battle.defender.groups[j];
                    General general = new General();
                    general.name = group.hero_name;
                    general.level = group.hero_level;
                    general.unitType = group.unit_name;
                    general.unitLevel = group.unit_level;
                    general.unitQty = (ulong)group.unit_qty;
                    general.teamPosition = group.pos;
                    massPveBattleTeam.generalList.Add(general);
                }
                // The power is truncated to int.
                defenderPower = (int)App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(massPveBattleTeam);
                isMonsterOrBoss = true;
            }
            else if (battle.type == BattleType.BATTLE_TYPE_BOSS_SUMMON)
            {
                // defender_name carries a numeric alliance boss configuration id; Convert.ToInt32
                // throws if it is not a number.
                defenderPower = (int)battle.defender.power;
                isMonsterOrBoss = true;
                var bossId = battle.defender_name;
                var bId = Convert.ToInt32(bossId);
                // If no configuration exists, the icon name, boss id, name and level stay empty or
                // zero.
                if (alliance_boss_configuration.HasInstance(bId))
                {
                    alliance_boss_configuration configuration = alliance_boss_configuration.GetInstance(bId);
                    AllianceBossProxy.GetMonsterIconAndName(configuration, out allianceBossIconName, out massPveName);
                    allianceBossId = battle.defender.player_id;
                    massPveLv = (uint)App.ProxyMgr.AllianceBossProxy.GetMonsterLevel(configuration);
                }
            }
            else if (battle.type == BattleType.BATTLE_TYPE_PVE_BOSS)
            {
                defenderPower = (int)battle.defender.power;
                isMonsterOrBoss = true;
                // World boss name, level and icon come from world_boss_configuration looked up by
                // the id in defender_name.
                var bossId = Convert.ToInt32(battle.defender_name);
                world_boss_configuration configuration = world_boss_configuration.GetInstance(bossId);
                massPveName = DI18n.T("pvetile." + configuration.world_boss_name + ".name");
                massPveLv = (uint)configuration.world_boss_level;
                allianceBossIconName = App.ProxyMgr.PveBossProxy.GetBossIcon(configuration.model_name);

                // 创建BOSS战斗MarchTeam
                MarchTeam startTeam = new MarchTeam();
                // restTeam mirrors startTeam but holds the surviving quantities, so the difference
                // in power is the damage done.
                MarchTeam restTeam = new MarchTeam();
                for (int k = 0; k < battle.defender.groups.Count; k++)
                {
                    UnitGroupInfo group = battle.defender.groups[k];
                    General general = new General();
                    general.name = group.hero_name;
                    general.level = group.hero_level;
                    general.unitType = group.unit_name;
                    general.unitLevel = group.unit_level;
                    general.unitQty = (ulong)group.unit_qty;
                    general.teamPosition = group.pos;
                    startTeam.generalList.Add(general);

                    // Each world boss group is copied twice, once at its starting quantity and
                    // once at what remained, so the two powers can be compared. A group with no
                    // remains entry has none left.
                    SimpleUnit soldier = battle.result.defender_remains.Find((SimpleUnit obj) => { return obj.pos == group.pos; });
                    General general2 = new General();
                    general2.name = group.hero_name;
                    general2.level = group.hero_level;
                    general2.unitType = group.unit_name;
                    general2.unitLevel = group.unit_level;
                    general2.unitQty = soldier != null ? (ulong)soldier.quantity : 0;
                    general2.teamPosition = group.pos;
                    restTeam.generalList.Add(general2);
                }
                defenderPower = (int)App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(startTeam);
                int restPower = (int)App.ProxyMgr.MarchTeamProxy.GetPowerByMarchTeam(restTeam);
                MarchTeam battleTeam = App.ProxyMgr.MarchTeamProxy.GetBossPVETeam(bossId);
                // Fraction of the boss's full team power taken off in this fight. For example,
                // start power 10000 and rest power 7500 against a battleTeam.power of 50000 give
                // 2500 / 50000 = 0.05. The subtraction is integer and the division is float.
                percentageWorldBossAttack = (defenderPower - restPower) / (float)battleTeam.power;
            }
            else if (battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
            {
                defenderPower = (int)battle.defender.power;
                isMonsterOrBoss = true;

                // Rewrites battle.attacker_name in place with a localized zombie name, passing the
                // original name as game_level.
                if (BattleUtil.IsChallengeZombie(battle.attacker_name))
                {
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("game_level", battle.attacker_name);
                    battle.attacker_name = DI18n.T("game_level.battle_zombie.name", dic);
                }

                // An NPC reinforcement defender is renamed from the "reinforcements_name"
                // parameter's localization key.
                if (BattleUtil.IsNPCTeam(battle.defender_name))
                {
                    battle.defender_name = DI18n.T("report." + parameter.GetInstance("reinforcements_name").parameter_value);
                }
            }
            else
            {
                // Every other battle type uses the server's defender power as is.
                defenderPower = (int)battle.defender.power;
            }

            // With several battles, or for a raid, each round uses its own battle x/y. A single
            // non-raid battle uses the report-level defender coordinates.
            if (content.battleReportContent.battleList.Count > 1 || battle.type == BattleType.BATTLE_TYPE_PRIVATE_RAID)
            {
                defenderX = battle.x;
                defenderY = battle.y;
            }
            else
            {
                defenderX = content.battleReportContent.defender_x;
                defenderY = content.battleReportContent.defender_y;
            }
            // The attacker is flagged as a PvE point only in challenge missions. The defender is
            // flagged for raids, summoned bosses and world bosses.
            bool pvePoint = isMonsterOrBoss && battle.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
            bool zomiePoint = isMonsterOrBoss && battle.type != BattleType.BATTLE_TYPE_CHALLENGE_MISSION;
            // The attacker always takes the report-level attacker coordinates, an empty PvE name
            // and level 0; the defender gets the values worked out above.
            BattleReportRoundInfo info = new BattleReportRoundInfo
            {
                battleType = battle.type,
                attacker = new BattleReportSideInfo(battle.type, battle.attacker.player_id, battle.attacker_name, battle.attacker_camp, battle.attacker_icon, battle.attacker_level, (int)battle.attacker.power, new Coord((int)content.battleReportContent.attacker_x, (int)content.battleReportContent.attacker_y), battle.attackerAllianceId, battle.attackerAllianceFlag, battle.attackerAllianceTag, pvePoint, string.Empty, 0, battle.attacker, battle.result.attacker_remains, battle.result.battleStatics.attacker),
                defender = new BattleReportSideInfo(battle.type, battle.defender.player_id, battle.defender_name, battle.defender_camp, battle.defender_icon, battle.defender_level, defenderPower, new Coord((int)defenderX, (int)defenderY), battle.defenderAllianceId, battle.defenderAllianceFlag, battle.defenderAllianceTag, zomiePoint, massPveName, massPveLv, battle.defender, battle.result.defender_remains, battle.result.battleStatics.defender),
            };
            //如果该支部队是打野战的，将资源类型和等级赋值
            if (battle.type == BattleType.BATTLE_TYPE_WILD)
            {
                info.defender.SetResource(battle.location.resourceType, battle.location.resourceLevel);
            }
            // The boss icon replaces the defender icon passed to the constructor.
            if (battle.type == BattleType.BATTLE_TYPE_BOSS_SUMMON)
            {
                info.defender.isAllianceBoss = true;
                info.defender.playerIcon = allianceBossIconName;
                info.defender.allianceBossId = allianceBossId;
            }
            if (battle.type == BattleType.BATTLE_TYPE_PVE_BOSS)
            {
                info.defender.playerIcon = allianceBossIconName;
                info.defender.pveBossAttackPowerPer = percentageWorldBossAttack;
            }

            // A territory battle with no defender name is shown as an alliance building of the
            // report's territoryType.
            if (battle.type == BattleType.BATTLE_TYPE_ALLIANCE_TERRITORY &&
                string.IsNullOrEmpty(battle.defender_name))
            {
                info.defender.isAllianceBuilding = true;
                info.defender.buildingType = content.battleReportContent.territoryType;
            }

            // The win is judged after the sides are built, because IsWin reads the attacker's
            // playerId.
            info.isWin = IsWin(isAttackerWinner, info, content.battleReportContent.massMemberList);
            // Endurance belongs only to the final round of a city or city mass battle; every other
            // round is marked -1.
            if ((battle.type == BattleType.BATTLE_TYPE_CITY || battle.type == BattleType.BATTLE_TYPE_CITY_MASS) &&
                i == content.battleReportContent.battleList.Count - 1)
            {
              info.maxDefense = content.battleReportContent.maxEndurance;
              info.curDefense = content.battleReportContent.currEndurance;
              info.cutDefense = content.battleReportContent.attackEndurance;
            }
            else
            {
              //  设置无效值
              info.maxDefense = -1;
              info.curDefense = -1;
              info.cutDefense = -1;
            }
            roundList.Add(info);
        }

        // The mass member list is kept for display; IsWin and CalcFeats read it from content
        // directly.
        massMemberList = content.battleReportContent.massMemberList;
    }
    /// <summary>
    /// Feats go to the local player by these rules. A city mass with members pays a mass member the
    /// last battle's attacker feats, or sums defender feats for a non-member who defended.
    /// Otherwise the first battle the player attacked sets the total and stops the loop. If the
    /// player took part in no battle and is in a different camp from the first battle's attacker,
    /// the "glory_battle_victory_multipler" parameter is used.
    /// </summary>
    private void CalcFeats(ReportContent content)
    {
        myFeats = 0;
        bool value = false;
        if (content.battleReportContent.battleList == null || content.battleReportContent.battleList.Count <= 0)
        {
            return;
        }
        bool isMass = false;
        var lastBattle = content.battleReportContent.battleList[content.battleReportContent.battleList.Count - 1];
        var battleType = lastBattle.type;
        // Only the last battle's type decides whether this is a mass report.
        isMass = battleType == BattleType.BATTLE_TYPE_CITY_MASS && content.battleReportContent.massMemberList.Count > 0;
        if (isMass)
        {
            bool isMassMember = false;
            var member = content.battleReportContent.massMemberList.Find((MassMarchMember m) =>
            {
                if (m.playerInfo.rpPlayerInfo.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
                    return true;
                return false;
            });
            isMassMember = member != null;
            // A mass member gets the last battle's attackerGetFeats, whichever battles they were
            // in.
            if (isMassMember)
            {
                myFeats = lastBattle.attackerGetFeats;
                value = true;
            }
            else
            {
                for (int i = 0; i < content.battleReportContent.battleList.Count; i++)
                {
                    Battle battle = content.battleReportContent.battleList[i];

                    if (battle.defender.player_id.Equals(App.ProxyMgr.PlayerProxy.playerId))
                    {
                        myFeats += battle.defenderGetFeats;
                        value = true;
                    }
                }
            }
        }
        else
        {
            // Defender feats add up until the player is found as an attacker, and that battle's
            // attackerGetFeats replaces the sum. For example, defender feats of 30 and 20 followed
            // by an attack worth 50 give 50, not 100.
            for (int i = 0; i < content.battleReportContent.battleList.Count; i++)
            {
                Battle battle = content.battleReportContent.battleList[i];
                if (battle.attacker.player_id == App.ProxyMgr.PlayerProxy.playerId)
                {
                    myFeats = battle.attackerGetFeats;
                    value = true;
                    break;
                }
                else if (battle.defender.player_id == App.ProxyMgr.PlayerProxy.playerId)
                {
                    myFeats += battle.defenderGetFeats;
                    value = true;
                }
            }
        }
        // value is true when the player was found in any battle; the computed feats then stand,
        // even if they are 0.
        if (value)
        {
            return;
        }

        // A non-participant in the same camp as the first battle's attacker gets no feats.
        if (content.battleReportContent.battleList[0].attacker_camp == (uint)App.ProxyMgr.PlayerProxy.player.campType)
        {
            return;
        }
        // uint.Parse throws if the parameter value is not an unsigned integer.
        myFeats = uint.Parse(parameter.GetInstance("glory_battle_victory_multipler").parameter_value);
    }

    /// <summary>
    /// Without a mass, the round is a win when the local player is its attacker and the attacker
    /// won, or is not its attacker and the attacker lost. With a mass, membership replaces "is the
    /// attacker": members win with the attacker and everyone else wins when the attacker loses.
    /// </summary>
    private bool IsWin(bool isAttackerWinner, BattleReportRoundInfo roundInfo, List<MassMarchMember> massMemberList)
    {
        if (massMemberList == null || massMemberList.Count == 0)
        {
            //是否是攻击者主场
            bool ismymessage = roundInfo.attacker.playerId == App.ProxyMgr.PlayerProxy.playerId;
            return isAttackerWinner == ismymessage ? true : false;
        }
        //是否是集结成员
        bool isMassMember = false;
        foreach (var item in massMemberList)
        {

            if (item.playerInfo.rpPlayerInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
            {
                isMassMember = true;
            }
        }
        return isAttackerWinner == isMassMember ? true : false;
    }

    /// <summary>
    /// Starts from the last battle's hijack info. If the local player has an entry in
    /// massHijackInfos, it returns a new HijackInfo with that player's wood, food and silver, plus
    /// the last battle's exp and items. Otherwise the last battle's info is returned unchanged.
    /// </summary>
    private HijackInfo GetHijackInfo(ReportContent content)
    {
        BattleReportContent reportContent = content.battleReportContent;
        HijackInfo info = reportContent.battleList[reportContent.battleList.Count - 1].hijackInfo;
        //集结掠夺资源
        for (int i = 0; i < reportContent.massHijackInfos.Count; i++)
        {
            MassHijackInfo hijackInfo = reportContent.massHijackInfos[i];
            //先找到自己的，然后把经验带上
            if (hijackInfo.playerId == App.ProxyMgr.PlayerProxy.playerId)
            {
                HijackInfo massInfo = new HijackInfo();
                massInfo.wood = hijackInfo.wood;
                massInfo.food = hijackInfo.food;
                massInfo.silver = hijackInfo.silver;
                massInfo.exp = info.exp;
                massInfo.itemList.AddRange(info.itemList);
                return massInfo;
            }
        }
        return info;
    }
}
