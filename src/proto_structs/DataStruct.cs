#pragma warning disable CS1591, CS0612, CS0618, CS3021, IDE1006

namespace proto_structs
{

    /// <summary>
    /// The contract Name matches the C# type name, so the type appears under that name in a
    /// protobuf schema. The seven values run 1 through 7 with no gaps. A field of this type left at
    /// default(EquipmentPropertyType) holds 0, which matches no member, so Enum.IsDefined returns
    /// false and ToString yields "0".
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EquipmentPropertyType")]
    public enum EquipmentPropertyType
    {

        /// <summary>
        /// Numbering starts at 1, not 0, so code cannot treat ATTACK as the default or fallback
        /// property.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ATTACK", Value = 1)]
        ATTACK = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"DEFENSE", Value = 2)]
        DEFENSE = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"LIFE", Value = 3)]
        LIFE = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"HIT", Value = 4)]
        HIT = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"DODGE", Value = 5)]
        DODGE = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"CRIT", Value = 6)]
        CRIT = 6,

        /// <summary>
        /// IMPALE holds the highest number. A new property should take an unused number such as 8,
        /// because changing an existing Value changes the bytes for data already stored or sent.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"IMPALE", Value = 7)]
        IMPALE = 7,
    }

    /// <summary>
    /// Declaration order here does not follow numeric order, so any code that depends on a member's
    /// value must use the value, not its position. The numbers in use are 1 to 49, 98, 99 and 100
    /// to 143, which leaves 50 to 97 free. Enum.GetValues sorts by numeric value, so it returns
    /// GENERAL_LEVEL_UP (49) after SUMCONSUME_ACTIVITY (48), not after GENERAL_EVOLVE (31) where it
    /// is declared.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"IncidentPointType")]
    public enum IncidentPointType
    {

        /// <summary>
        /// The set starts at 1. As with the other enum, a default-initialized IncidentPointType
        /// field is 0 and names no incident.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_FIRST_LOGIN", Value = 1)]
        INCIDENTPOINTTYPE_FIRST_LOGIN = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ITEMS_USE", Value = 2)]
        INCIDENTPOINTTYPE_ITEMS_USE = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ITEM_BUY", Value = 3)]
        INCIDENTPOINTTYPE_ITEM_BUY = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ITEM_BUYANDUSE", Value = 4)]
        INCIDENTPOINTTYPE_ITEM_BUYANDUSE = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_RECHARGE", Value = 5)]
        INCIDENTPOINTTYPE_RECHARGE = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GOLDMINE", Value = 6)]
        INCIDENTPOINTTYPE_GOLDMINE = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ACTIVITYQUEST", Value = 7)]
        INCIDENTPOINTTYPE_ACTIVITYQUEST = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_QUEST", Value = 8)]
        INCIDENTPOINTTYPE_QUEST = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_MAIL_ATTACHMENT", Value = 9)]
        INCIDENTPOINTTYPE_MAIL_ATTACHMENT = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_DAILYQUEST", Value = 10)]
        INCIDENTPOINTTYPE_DAILYQUEST = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_MARCH", Value = 11)]
        INCIDENTPOINTTYPE_MARCH = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_SWEEPBATTLE", Value = 12)]
        INCIDENTPOINTTYPE_SWEEPBATTLE = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_PVE", Value = 13)]
        INCIDENTPOINTTYPE_PVE = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ACTIVENESS", Value = 14)]
        INCIDENTPOINTTYPE_ACTIVENESS = 14,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_SIGN_MONTH", Value = 15)]
        INCIDENTPOINTTYPE_SIGN_MONTH = 15,

        /// <summary>
        /// GROWTH_FUND (16), ACTIVATE_GROWTH_FUND (34) and GROWTHFUND (39) are three separate
        /// numbers. A check for one of them never matches the others, and their encodings differ.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GROWTH_FUND", Value = 16)]
        INCIDENTPOINTTYPE_GROWTH_FUND = 16,

        /// <summary>
        /// UPGRADE_LEVEL is 17 and UPGRADELEVEL is 38. They are not aliases, so converting between
        /// the name and the number keeps them apart.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_UPGRADE_LEVEL", Value = 17)]
        INCIDENTPOINTTYPE_UPGRADE_LEVEL = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_CONTINUOUS_RECHARGE", Value = 18)]
        INCIDENTPOINTTYPE_CONTINUOUS_RECHARGE = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_BUILDING", Value = 19)]
        INCIDENTPOINTTYPE_BUILDING = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_RESEARCH", Value = 20)]
        INCIDENTPOINTTYPE_RESEARCH = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_TRAIN", Value = 21)]
        INCIDENTPOINTTYPE_TRAIN = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ACC", Value = 22)]
        INCIDENTPOINTTYPE_ACC = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_NEWSATELLITECITY", Value = 23)]
        INCIDENTPOINTTYPE_NEWSATELLITECITY = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_LUCK_DRAW", Value = 24)]
        INCIDENTPOINTTYPE_LUCK_DRAW = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_BLACKMARKET_BUY", Value = 25)]
        INCIDENTPOINTTYPE_BLACKMARKET_BUY = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_BLACKMARKET_REFRESH", Value = 26)]
        INCIDENTPOINTTYPE_BLACKMARKET_REFRESH = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_DAILY_KINGDOM_QUESTS", Value = 27)]
        INCIDENTPOINTTYPE_DAILY_KINGDOM_QUESTS = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ENERGY_BUYTIMES", Value = 28)]
        INCIDENTPOINTTYPE_ENERGY_BUYTIMES = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GENERAL_REBIRTH", Value = 29)]
        INCIDENTPOINTTYPE_GENERAL_REBIRTH = 29,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GENERAL_SKILL_POINT", Value = 30)]
        INCIDENTPOINTTYPE_GENERAL_SKILL_POINT = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GENERAL_EVOLVE", Value = 31)]
        INCIDENTPOINTTYPE_GENERAL_EVOLVE = 31,

        /// <summary>
        /// Value 49 sits between 31 and 32 in the source. C# accepts two members with the same
        /// number and silently makes them aliases. A new member must be checked against every
        /// value, including the ones placed out of order like this one and 113, 117 and 123 below.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GENERAL_LEVEL_UP", Value = 49)]
        INCIDENTPOINTTYPE_GENERAL_LEVEL_UP = 49,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ALLIANCEWARE", Value = 32)]
        INCIDENTPOINTTYPE_ALLIANCEWARE = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_CREATE_ALLIANCE", Value = 33)]
        INCIDENTPOINTTYPE_CREATE_ALLIANCE = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ACTIVATE_GROWTH_FUND", Value = 34)]
        INCIDENTPOINTTYPE_ACTIVATE_GROWTH_FUND = 34,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_FIRST_RECHARGE", Value = 35)]
        INCIDENTPOINTTYPE_FIRST_RECHARGE = 35,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_FFORTRESSSCORE", Value = 36)]
        INCIDENTPOINTTYPE_FFORTRESSSCORE = 36,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_SUMRECHARGE_ACTIVITY", Value = 37)]
        INCIDENTPOINTTYPE_SUMRECHARGE_ACTIVITY = 37,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_UPGRADELEVEL", Value = 38)]
        INCIDENTPOINTTYPE_UPGRADELEVEL = 38,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_GROWTHFUND", Value = 39)]
        INCIDENTPOINTTYPE_GROWTHFUND = 39,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_PLAYER_DONATE", Value = 40)]
        INCIDENTPOINTTYPE_PLAYER_DONATE = 40,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_PLAYER_RENAME", Value = 41)]
        INCIDENTPOINTTYPE_PLAYER_RENAME = 41,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ALLIANCE_BOSS_SUMMON", Value = 42)]
        INCIDENTPOINTTYPE_ALLIANCE_BOSS_SUMMON = 42,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_TRADE_PORT", Value = 43)]
        INCIDENTPOINTTYPE_TRADE_PORT = 43,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ITEM_ONLINEGIFT", Value = 44)]
        INCIDENTPOINTTYPE_ITEM_ONLINEGIFT = 44,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_CREATE_ALLIANCE_TERRITOERY_FLAG", Value = 45)]
        INCIDENTPOINTTYPE_CREATE_ALLIANCE_TERRITOERY_FLAG = 45,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ITEM_SEVENGOAL", Value = 46)]
        INCIDENTPOINTTYPE_ITEM_SEVENGOAL = 46,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ALLIANCE_TERRITORY_SCORE_REWARD", Value = 47)]
        INCIDENTPOINTTYPE_ALLIANCE_TERRITORY_SCORE_REWARD = 47,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_SUMCONSUME_ACTIVITY", Value = 48)]
        INCIDENTPOINTTYPE_SUMCONSUME_ACTIVITY = 48,

        /// <summary>
        /// This member and several later ones have no INCIDENTPOINTTYPE_ prefix. The attribute Name
        /// still equals the C# identifier exactly, so a lookup by schema name must use the name as
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"MIGRATION_COMPENSATE", Value = 98)]
        MIGRATION_COMPENSATE = 98,

        /// <summary>
        /// Values 98 and 99 come right after the gap from 50 to 97. Numbers from 100 onward run
        /// with no holes through 143.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_ERROR_BACKTOPLAYER", Value = 99)]
        INCIDENTPOINTTYPE_ERROR_BACKTOPLAYER = 99,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_RATE_REWARD", Value = 100)]
        INCIDENTPOINTTYPE_RATE_REWARD = 100,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_INSTANT_FINISH_BUILDING_JOB", Value = 101)]
        INCIDENTPOINTTYPE_INSTANT_FINISH_BUILDING_JOB = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_INSTANT_FINISH_TRAINING_JOB", Value = 102)]
        INCIDENTPOINTTYPE_INSTANT_FINISH_TRAINING_JOB = 102,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_INSTANT_FINISH_RESEARCH_JOB", Value = 103)]
        INCIDENTPOINTTYPE_INSTANT_FINISH_RESEARCH_JOB = 103,

        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_INSTANT_FINISH_SATELLITE_BUILDING_JOB", Value = 104)]
        INCIDENTPOINTTYPE_INSTANT_FINISH_SATELLITE_BUILDING_JOB = 104,

        /// <summary>
        /// The LUCKYDRAW members use 105 to 112, with LUCKYDRAW_GOLD_ONE_HALF placed apart at 117.
        /// Code that assumes the draw codes form one contiguous block would miss 117.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_COMMON_FREE", Value = 105)]
        LUCKYDRAW_COMMON_FREE = 105,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_COMMON_ONE", Value = 106)]
        LUCKYDRAW_COMMON_ONE = 106,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_COMMON_TEN", Value = 107)]
        LUCKYDRAW_COMMON_TEN = 107,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_GOLD_FREE", Value = 108)]
        LUCKYDRAW_GOLD_FREE = 108,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_GOLD_ONE", Value = 109)]
        LUCKYDRAW_GOLD_ONE = 109,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_GOLD_TEN", Value = 110)]
        LUCKYDRAW_GOLD_TEN = 110,

        /// <summary>
        /// 117 is declared after 110, but numerically it falls between
        /// ALLIANCE_TERRITORY_TITLE_REWARD_OFFICER (116) and ARENA_SCORE (118).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_GOLD_ONE_HALF", Value = 117)]
        LUCKYDRAW_GOLD_ONE_HALF = 117,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_VIP_ONE", Value = 111)]
        LUCKYDRAW_VIP_ONE = 111,

        [global::ProtoBuf.ProtoEnum(Name = @"LUCKYDRAW_VIP_TEN", Value = 112)]
        LUCKYDRAW_VIP_TEN = 112,

        [global::ProtoBuf.ProtoEnum(Name = @"ALLIANCE_TERRITORY_TITLE_REWARD_LEADER", Value = 114)]
        ALLIANCE_TERRITORY_TITLE_REWARD_LEADER = 114,

        [global::ProtoBuf.ProtoEnum(Name = @"ALLIANCE_TERRITORY_TITLE_REWARD_VICE_LEADER", Value = 115)]
        ALLIANCE_TERRITORY_TITLE_REWARD_VICE_LEADER = 115,

        [global::ProtoBuf.ProtoEnum(Name = @"ALLIANCE_TERRITORY_TITLE_REWARD_OFFICER", Value = 116)]
        ALLIANCE_TERRITORY_TITLE_REWARD_OFFICER = 116,

        /// <summary>
        /// The ARENA codes are 118, 119, 120 and 123. The two alliance donation codes, 121 and 122,
        /// sit between them, so a range test over 118 to 123 would also catch those donation codes.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ARENA_SCORE", Value = 118)]
        ARENA_SCORE = 118,

        [global::ProtoBuf.ProtoEnum(Name = @"ARENA_BUY_TIMES", Value = 119)]
        ARENA_BUY_TIMES = 119,

        [global::ProtoBuf.ProtoEnum(Name = @"ARENA_INSTANT_FIGHT", Value = 120)]
        ARENA_INSTANT_FIGHT = 120,

        [global::ProtoBuf.ProtoEnum(Name = @"ARENA_TOP_RANK_REWARD", Value = 123)]
        ARENA_TOP_RANK_REWARD = 123,

        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_ALLIANCE_DONATE_ITEM", Value = 121)]
        PLAYER_ALLIANCE_DONATE_ITEM = 121,

        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_ALLIANCE_DONATE_RES", Value = 122)]
        PLAYER_ALLIANCE_DONATE_RES = 122,

        /// <summary>
        /// GENERAL_COMPOSITE is 113, the number between LUCKYDRAW_VIP_TEN (112) and the territory
        /// title rewards (114). GENERAL_DECOMPOSITE and GENERAL_ENHANCE continue at 124 and 125.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GENERAL_COMPOSITE", Value = 113)]
        GENERAL_COMPOSITE = 113,

        [global::ProtoBuf.ProtoEnum(Name = @"GENERAL_DECOMPOSITE", Value = 124)]
        GENERAL_DECOMPOSITE = 124,

        [global::ProtoBuf.ProtoEnum(Name = @"GENERAL_ENHANCE", Value = 125)]
        GENERAL_ENHANCE = 125,

        /// <summary>
        /// ADMIN_OPERATION is its own number, 126. It lets a record made by an administrative
        /// action be told apart from the gameplay codes around it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ADMIN_OPERATION", Value = 126)]
        ADMIN_OPERATION = 126,

        [global::ProtoBuf.ProtoEnum(Name = @"SUPER_PVE_ATTACK_TIME", Value = 127)]
        SUPER_PVE_ATTACK_TIME = 127,

        [global::ProtoBuf.ProtoEnum(Name = @"BUY_FEATS", Value = 128)]
        BUY_FEATS = 128,

        [global::ProtoBuf.ProtoEnum(Name = @"MOBILE_BINDING", Value = 129)]
        MOBILE_BINDING = 129,

        [global::ProtoBuf.ProtoEnum(Name = @"SMELT_EQUIPMENTS", Value = 130)]
        SMELT_EQUIPMENTS = 130,

        [global::ProtoBuf.ProtoEnum(Name = @"REBUILD_SATELLITECITY", Value = 131)]
        REBUILD_SATELLITECITY = 131,

        [global::ProtoBuf.ProtoEnum(Name = @"RECHARGE_EXTRA", Value = 132)]
        RECHARGE_EXTRA = 132,

        [global::ProtoBuf.ProtoEnum(Name = @"RECHARGE_FIRST_EXTRA", Value = 133)]
        RECHARGE_FIRST_EXTRA = 133,

        [global::ProtoBuf.ProtoEnum(Name = @"FORTUNE_WHEEL", Value = 134)]
        FORTUNE_WHEEL = 134,

        [global::ProtoBuf.ProtoEnum(Name = @"TIME_LIMIT_PURCHASE_ACTIVITY", Value = 135)]
        TIME_LIMIT_PURCHASE_ACTIVITY = 135,

        [global::ProtoBuf.ProtoEnum(Name = @"ALLIANCE_GIFT_REWARD", Value = 136)]
        ALLIANCE_GIFT_REWARD = 136,

        /// <summary>
        /// This member is a separate number (137) from SUMRECHARGE_ACTIVITY (37). The two differ by
        /// the RECYCLE suffix and are not related in value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_SUMRECHARGE_ACTIVITY_RECYCLE", Value = 137)]
        INCIDENTPOINTTYPE_SUMRECHARGE_ACTIVITY_RECYCLE = 137,

        [global::ProtoBuf.ProtoEnum(Name = @"COLLECT_PLAYER_IDLE_REWARD", Value = 138)]
        COLLECT_PLAYER_IDLE_REWARD = 138,

        [global::ProtoBuf.ProtoEnum(Name = @"BUY_PLAYER_IDLE_REWARD", Value = 139)]
        BUY_PLAYER_IDLE_REWARD = 139,

        [global::ProtoBuf.ProtoEnum(Name = @"CLAIM_STAGE_REWARD", Value = 140)]
        CLAIM_STAGE_REWARD = 140,

        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_SHORTERM_ACTIVITY", Value = 141)]
        PLAYER_SHORTERM_ACTIVITY = 141,

        [global::ProtoBuf.ProtoEnum(Name = @"CHALLANGE_MISSION_SUCCESS_REWARD", Value = 142)]
        CHALLANGE_MISSION_SUCCESS_REWARD = 142,

        /// <summary>
        /// 143 is the highest number in use. The next free values are 144 and up, or anything from
        /// 50 to 97. Whichever is picked, the C# number and the ProtoEnum Value should stay equal,
        /// as they do on every member here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"INCIDENTPOINTTYPE_EACHACTIVITYQUEST", Value = 143)]
        INCIDENTPOINTTYPE_EACHACTIVITYQUEST = 143,
    }

}

#pragma warning restore CS1591, CS0612, CS0618, CS3021, IDE1006
