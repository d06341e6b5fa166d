/*
 * Lists guide trigger kinds as an enum whose members carry explicit integer values, grouped by a
 * name prefix.
 */
using UnityEngine;

/// <summary>
/// 引导类型
/// </summary>
public enum TriggerFTE
{
    /// <summary>
    /// As value 0, NONE is what an unassigned TriggerFTE field or default(TriggerFTE) holds.
    /// </summary>
    NONE = 0,
    GeneralManagement = 1,
    GeneralEnhancement = 2,
    GeneralSkill = 3,
    MiddleArea = 4,
    KingdomQuest = 5,
    Inventory = 6,
    OuterCityCreate = 7,
    Nobility = 8,
    TradeStation = 9,
    Arena = 10,
    Equipment = 11,
    SuperPve = 12,
    Luckydraw = 13,
    /// <summary>
    /// Members 14 through 63 use lowercase prefixes that group them: strengthen, develop, special,
    /// fighting, boring and desire.
    /// </summary>
    strengthenGeneral = 14,
    strengthenEquipment = 15,
    strengthenResearchTechnology = 16,
    strengthenTroopTranning = 17,
    strengthenGlory = 18,
    developBuilding = 19,
    developSecondary = 20,
    developTechnologyResource = 21,
    developAlliance = 22,
    developGameLevel = 23,
    specialVip = 24,
    specialGrowthFund = 25,
    specialMonthCard = 26,
    specialPayment = 27,
    fightingAttackPlayer = 28,
    fightingBorderFortress = 29,
    fightingAttackPve = 30,
    fightingArena = 31,
    boringChat = 32,
    boringTreasure = 33,
    boringTurntable = 34,
    boringEventHall = 35,
    boringOnlineGift = 36,
    boringRankList = 37,
    /// <summary>
    /// The desire group is the largest, running from 38 to 63.
    /// </summary>
    desireGeneralGacha = 38,
    desireSuperPve = 39,
    desireMistoryShop = 40,
    desireEquipmentGacha = 41,
    desireEquipmentPve = 42,
    desirePlayerExp = 43,
    desireGeneralExpPve = 44,
    desireExpDailyQuest = 45,
    desireEvolveruneGacha = 46,
    desireEvolveruneDecompose = 47,
    desireEvolveruneArenaReward = 48,
    desireEvolveruneDailyQuest = 49,
    desireEvolverunePve = 50,
    desireGloryPvp = 51,
    desireBorderFortress = 52,
    desireGloryExchange = 53,
    desireGloryTreasure = 54,
    desireGloryDailyQuest = 55,
    desireResourceTap = 56,
    desireResourceGather = 57,
    desireResourceRob = 58,
    desireResourceCollection = 59,
    desireEquipmentGameLevel = 60,
    desireGeneralExpGameLevel = 61,
    desireResourceGameLevel = 62,
    desirePlayerExpDailyActivity = 63,

    /// <summary>
    /// Values run contiguously from 0 to 65, so a member appended at 66 leaves existing numbers
    /// unchanged; casting an int outside that range gives a value with no name.
    /// </summary>
    GameLevelConversation = 64, //游戏关卡引导对话
    MapSceneUnlock = 65, //区域地图解锁

}
