#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace common
{

    /// <summary>
    /// Registers the enum with protobuf-net under the schema name ErrorId. The name is given as a
    /// literal string, so renaming the C# type does not change the name protobuf-net uses, and the
    /// member numbers are unaffected either way.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ErrorId")]
    public enum ErrorId
    {

        /// <summary>
        /// Numbering starts at 1 and no member has the value 0. So default(ErrorId), and any
        /// unassigned field of this type, holds a value with no name:
        /// Enum.IsDefined(typeof(ErrorId), 0) is false and ToString returns "0".
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_MOBILEID_EXIST", Value = 1)]
        E_MOBILEID_EXIST = 1,

        /// <summary>
        /// In every member the Name string equals the identifier and the Value equals the assigned
        /// constant, so (ErrorId)2 and the number 2 in a message mean the same code. A new member
        /// follows this pattern only if both attribute arguments are written to match its
        /// declaration.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_USER_NOT_EXIST_FOR_ID", Value = 2)]
        E_USER_NOT_EXIST_FOR_ID = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CITY_NOT_EXIST_FOR_PLAYER_ID", Value = 3)]
        E_CITY_NOT_EXIST_FOR_PLAYER_ID = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ATTACK_MARCH_FAILED_TO_CREATE", Value = 4)]
        E_ATTACK_MARCH_FAILED_TO_CREATE = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PLAYER_NOT_EXIST", Value = 5)]
        E_PLAYER_NOT_EXIST = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUILDING_LIST_ERROR", Value = 6)]
        E_BUILDING_LIST_ERROR = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUILDING_UPGRADE_ERROR", Value = 7)]
        E_BUILDING_UPGRADE_ERROR = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"E_RES_BUILDING_LIST_ERROR", Value = 8)]
        E_RES_BUILDING_LIST_ERROR = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CREATE_BOOKMARK_ERROR", Value = 9)]
        E_CREATE_BOOKMARK_ERROR = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"E_UNIT_LIST_ERROR", Value = 10)]
        E_UNIT_LIST_ERROR = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"E_TRAIN_UNIT_ERROR", Value = 11)]
        E_TRAIN_UNIT_ERROR = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CHANGE_REALM", Value = 12)]
        E_CHANGE_REALM = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"E_DISSMISS_UNIT_ERROR", Value = 13)]
        E_DISSMISS_UNIT_ERROR = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GENERAL_LIST_ERROR", Value = 14)]
        E_GENERAL_LIST_ERROR = 14,

        [global::ProtoBuf.ProtoEnum(Name = @"E_SEND_PLAYER_MAIL_ERROR", Value = 15)]
        E_SEND_PLAYER_MAIL_ERROR = 15,

        [global::ProtoBuf.ProtoEnum(Name = @"E_UPGRADE_RESEARCH_ERROR", Value = 16)]
        E_UPGRADE_RESEARCH_ERROR = 16,

        [global::ProtoBuf.ProtoEnum(Name = @"E_USE_ITEM_ERROR", Value = 17)]
        E_USE_ITEM_ERROR = 17,

        /// <summary>
        /// Value 33 is declared here, out of numeric order, between 17 and 18. Enum members are
        /// matched by number, so where this line sits in the list changes nothing for casts or
        /// serialization.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_INSTANT_JOB_ERROR", Value = 33)]
        E_INSTANT_JOB_ERROR = 33,

        /// <summary>
        /// Numbering resumes at 18 and climbs by one without gaps to 32.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_JOB_NOT_FOUND_ERROR", Value = 18)]
        E_JOB_NOT_FOUND_ERROR = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"E_INSTANCE_TRAIN_UNIT_ERROR", Value = 19)]
        E_INSTANCE_TRAIN_UNIT_ERROR = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUILDING_INSTANCE_UPGRADE_ERROR", Value = 20)]
        E_BUILDING_INSTANCE_UPGRADE_ERROR = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CREATE_MARCH_TEAM_ERROR", Value = 21)]
        E_CREATE_MARCH_TEAM_ERROR = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"E_EXCEED_MAX_VALUE", Value = 22)]
        E_EXCEED_MAX_VALUE = 22,

        [global::ProtoBuf.ProtoEnum(Name = @"E_FAILED_TO_CLAIM_QUEST", Value = 23)]
        E_FAILED_TO_CLAIM_QUEST = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"E_KICK_OFF_BY_ANOTHER_DEV", Value = 24)]
        E_KICK_OFF_BY_ANOTHER_DEV = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"E_NOT_FOUND_MAIL", Value = 25)]
        E_NOT_FOUND_MAIL = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BATTLE_INFO_ERROR", Value = 26)]
        E_BATTLE_INFO_ERROR = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"E_UPDATE_MARCH_TEAM_ERROR", Value = 27)]
        E_UPDATE_MARCH_TEAM_ERROR = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"E_DISMISS_MARCH_TEAM_ERROR", Value = 28)]
        E_DISMISS_MARCH_TEAM_ERROR = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"E_SET_DEFENCE_MARCH_TEAM_ERROR", Value = 29)]
        E_SET_DEFENCE_MARCH_TEAM_ERROR = 29,

        [global::ProtoBuf.ProtoEnum(Name = @"E_FAILED_TO_CREATE_USER", Value = 30)]
        E_FAILED_TO_CREATE_USER = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"E_UPGRADE_GENERAL_SKILL_ERROR", Value = 31)]
        E_UPGRADE_GENERAL_SKILL_ERROR = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_GENERAL_SKILL_POINT_ERROR", Value = 32)]
        E_BUY_GENERAL_SKILL_POINT_ERROR = 32,

        /// <summary>
        /// This member is 34, not 33, because 33 is already taken by E_INSTANT_JOB_ERROR earlier in
        /// the list. Every number from 1 to 56 is now in use.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_CLAIM_DAILY_QUEST_ERROR", Value = 34)]
        E_CLAIM_DAILY_QUEST_ERROR = 34,

        [global::ProtoBuf.ProtoEnum(Name = @"E_DRAW_LUCKY_ERROR", Value = 35)]
        E_DRAW_LUCKY_ERROR = 35,

        [global::ProtoBuf.ProtoEnum(Name = @"E_COMPOSITE_GENERAL_ERROR", Value = 36)]
        E_COMPOSITE_GENERAL_ERROR = 36,

        [global::ProtoBuf.ProtoEnum(Name = @"E_DECOMPOSITE_GENERAL_ERROR", Value = 37)]
        E_DECOMPOSITE_GENERAL_ERROR = 37,

        [global::ProtoBuf.ProtoEnum(Name = @"E_EVOLVE_GENERAL_ERROR", Value = 38)]
        E_EVOLVE_GENERAL_ERROR = 38,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ENHANSE_GENERAL_ERROR", Value = 39)]
        E_ENHANSE_GENERAL_ERROR = 39,

        [global::ProtoBuf.ProtoEnum(Name = @"E_REBORN_GENERAL_ERROR", Value = 40)]
        E_REBORN_GENERAL_ERROR = 40,

        /// <summary>
        /// Worked example: an incoming integer 41 decodes to this member, and casting (ErrorId)41
        /// yields it too. ToString on it gives "E_RES_NOT_ENOUGH", because enum names come from the
        /// identifiers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_RES_NOT_ENOUGH", Value = 41)]
        E_RES_NOT_ENOUGH = 41,

        [global::ProtoBuf.ProtoEnum(Name = @"E_REINFORCE_MARCH_FAILED", Value = 42)]
        E_REINFORCE_MARCH_FAILED = 42,

        [global::ProtoBuf.ProtoEnum(Name = @"E_SPY_ERROR", Value = 43)]
        E_SPY_ERROR = 43,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ACTIVITY_QUEST_ERROR", Value = 44)]
        E_ACTIVITY_QUEST_ERROR = 44,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_PLAYER_SIMPLE_INFO", Value = 45)]
        E_GET_PLAYER_SIMPLE_INFO = 45,

        [global::ProtoBuf.ProtoEnum(Name = @"E_NON_ACC_CONF", Value = 46)]
        E_NON_ACC_CONF = 46,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CLAIM_ACC_TWICE", Value = 47)]
        E_CLAIM_ACC_TWICE = 47,

        /// <summary>
        /// Values 48 to 51 are a consecutive run of TOURNAMENT-named codes. Since every number up
        /// to 56 is used, a new code placed among them in the source still needs a number outside 1
        /// to 56.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TOURNAMENT_SUMMARY_ERROR", Value = 48)]
        E_GET_TOURNAMENT_SUMMARY_ERROR = 48,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TOURNAMENT_PLAYER_RANK_LIST_ERROR", Value = 49)]
        E_GET_TOURNAMENT_PLAYER_RANK_LIST_ERROR = 49,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TOURNAMENT_ALLIANCE_RANK_LIST_ERROR", Value = 50)]
        E_GET_TOURNAMENT_ALLIANCE_RANK_LIST_ERROR = 50,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TOURNAMENT_RANK_ALLIANCE_MEMBER_ERROR", Value = 51)]
        E_GET_TOURNAMENT_RANK_ALLIANCE_MEMBER_ERROR = 51,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_ENERGY_TIMES_ERROR", Value = 52)]
        E_BUY_ENERGY_TIMES_ERROR = 52,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GOLD_NOT_SATISFIED", Value = 53)]
        E_GOLD_NOT_SATISFIED = 53,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_BUY_ALLIANCE_WARE", Value = 54)]
        E_PUT_BUY_ALLIANCE_WARE = 54,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BLACKMARKET_ITEMS_ERROR", Value = 55)]
        E_GET_BLACKMARKET_ITEMS_ERROR = 55,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_BLACKMARKET_ITEMS_ERROR", Value = 56)]
        E_BUY_BLACKMARKET_ITEMS_ERROR = 56,

        /// <summary>
        /// 61 is declared before 57 to 60. A free number must therefore be found by checking the
        /// whole list, not just the neighbouring lines.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_REFRESH_BLACKMARKET_ITEMS_ERROR", Value = 61)]
        E_REFRESH_BLACKMARKET_ITEMS_ERROR = 61,

        /// <summary>
        /// 63 is placed here, and no member uses 62. Up to 124, the only unassigned numbers are 62
        /// and 85, plus 0 as noted at the first member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_SWEEP_MONSTER", Value = 63)]
        E_PUT_SWEEP_MONSTER = 63,

        /// <summary>
        /// Numbering returns to 57 and runs to 60, filling the gap left before 61 above.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_GENERAL_SKILL_POINT_BUYTIMES", Value = 57)]
        E_GENERAL_SKILL_POINT_BUYTIMES = 57,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_CREATE_CITYWAR_TILE_MARCH", Value = 58)]
        E_PUT_CREATE_CITYWAR_TILE_MARCH = 58,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_CREATE_CITYWAR_BUFF_MARCH", Value = 59)]
        E_PUT_CREATE_CITYWAR_BUFF_MARCH = 59,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BAN_TO_POST", Value = 60)]
        E_BAN_TO_POST = 60,

        /// <summary>
        /// 64 follows 60 because 61 and 63 were declared earlier. From here values rise by one up
        /// to 78.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_USE_CDKEY_ERROR", Value = 64)]
        E_USE_CDKEY_ERROR = 64,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_CLAIME_FIRST_RECHARGE_GIFT", Value = 65)]
        E_PUT_CLAIME_FIRST_RECHARGE_GIFT = 65,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_CLAIME_GOLDMINE", Value = 66)]
        E_PUT_CLAIME_GOLDMINE = 66,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CONTRIBUTE_RES_NOT_SATISFIED", Value = 67)]
        E_CONTRIBUTE_RES_NOT_SATISFIED = 67,

        [global::ProtoBuf.ProtoEnum(Name = @"E_UPGRADE_FEATS_LEVEL", Value = 68)]
        E_UPGRADE_FEATS_LEVEL = 68,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_FEATS_AWARD", Value = 69)]
        E_GET_FEATS_AWARD = 69,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_FAKE_PAYMENT", Value = 70)]
        E_PUT_FAKE_PAYMENT = 70,

        /// <summary>
        /// Values 71 to 76 cover the FFORTRESS and FRONTIER_FORTRESS names. Like every member, each
        /// is identified only by its number, not by its position in this group.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_FFORTRESS_DETAILS", Value = 71)]
        E_GET_FFORTRESS_DETAILS = 71,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_FFORTRESS_LOG_LIST", Value = 72)]
        E_GET_FFORTRESS_LOG_LIST = 72,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CREATE_FRONTIER_FORTRESS_MARCH", Value = 73)]
        E_CREATE_FRONTIER_FORTRESS_MARCH = 73,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_FFORTRESS_INFORMATION", Value = 74)]
        E_GET_FFORTRESS_INFORMATION = 74,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CLAIM_FFORTRESS_REWARD", Value = 75)]
        E_CLAIM_FFORTRESS_REWARD = 75,

        [global::ProtoBuf.ProtoEnum(Name = @"E_FETCH_FFORTRESS_LOGS", Value = 76)]
        E_FETCH_FFORTRESS_LOGS = 76,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_SUMRECHARGE", Value = 77)]
        E_GET_SUMRECHARGE = 77,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ACCOUNT_BANNED", Value = 78)]
        E_ACCOUNT_BANNED = 78,

        /// <summary>
        /// 88 appears out of order right after 78. The list then drops back to 79 for the
        /// BOSS_SUMMON run below, and the next number after that run, 89, continues from this one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_SET_SYSTEMCONF", Value = 88)]
        E_SET_SYSTEMCONF = 88,

        /// <summary>
        /// Values 79 to 87, apart from 85, share the BOSS_SUMMON prefix and are numbered in
        /// declaration order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BOSS_SUMMON_INDEX_PAGE", Value = 79)]
        E_GET_BOSS_SUMMON_INDEX_PAGE = 79,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BOSS_SUMMON_HISTORY", Value = 80)]
        E_GET_BOSS_SUMMON_HISTORY = 80,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_BOSS_SUMMON_OPEN", Value = 81)]
        E_POST_BOSS_SUMMON_OPEN = 81,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BOSS_SUMMON_RANK", Value = 82)]
        E_GET_BOSS_SUMMON_RANK = 82,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_BOSS_SUMMON_DISTRIBUTE_ITEMS", Value = 83)]
        E_POST_BOSS_SUMMON_DISTRIBUTE_ITEMS = 83,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BOSS_SUMMON_STRONGHOLD_LIST", Value = 84)]
        E_GET_BOSS_SUMMON_STRONGHOLD_LIST = 84,

        /// <summary>
        /// 85 is skipped, so the run goes 84, 86, 87. A cast such as (ErrorId)85 still succeeds,
        /// because C# enums can hold any value of their underlying type, but it has no name and
        /// ToString shows "85".
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_BOSS_SUMMON_ATTACK_MARCH", Value = 86)]
        E_POST_BOSS_SUMMON_ATTACK_MARCH = 86,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_BOSS_SUMMON_DROP_ITEMS", Value = 87)]
        E_GET_BOSS_SUMMON_DROP_ITEMS = 87,

        /// <summary>
        /// 89 continues from 88 above. From here values rise by one with no gaps to the last
        /// member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_TRANSLATE", Value = 89)]
        E_POST_TRANSLATE = 89,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TRADE_PORT_INDEX", Value = 90)]
        E_GET_TRADE_PORT_INDEX = 90,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_TRADE_PORT_DRAW", Value = 91)]
        E_POST_TRADE_PORT_DRAW = 91,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_TREASURE_INFO", Value = 92)]
        E_GET_TREASURE_INFO = 92,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_ALLIANCE_SET_LANGUAGE", Value = 93)]
        E_POST_ALLIANCE_SET_LANGUAGE = 93,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_CREATE_ALLIANCE_TERRITORY", Value = 94)]
        E_POST_CREATE_ALLIANCE_TERRITORY = 94,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_CREATE_ALLIANCE_TERRITORY_MARCH", Value = 95)]
        E_POST_CREATE_ALLIANCE_TERRITORY_MARCH = 95,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_DELETE_ALLIANCE_TERRITORY", Value = 96)]
        E_POST_DELETE_ALLIANCE_TERRITORY = 96,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_ALLIANCE_TERRITORY_REINFORECE_TEAMS", Value = 97)]
        E_GET_ALLIANCE_TERRITORY_REINFORECE_TEAMS = 97,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_CLAIME_ALLIANCE_TERRITORY_RANK_REWARDS", Value = 98)]
        E_POST_CLAIME_ALLIANCE_TERRITORY_RANK_REWARDS = 98,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_SUMCONSUME", Value = 99)]
        E_GET_SUMCONSUME = 99,

        [global::ProtoBuf.ProtoEnum(Name = @"E_FALIED_AUTH_MIDDLEWARE", Value = 100)]
        E_FALIED_AUTH_MIDDLEWARE = 100,

        /// <summary>
        /// Values 101 to 104 carry ARENA names. The identifiers are spelled as declared, and the
        /// Name strings repeat that spelling exactly, so the schema names match them character for
        /// character.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_SAVE_ARENA_SUQAD", Value = 101)]
        E_SAVE_ARENA_SUQAD = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ARENA_FIGHT_INFO_CHANGED", Value = 102)]
        E_ARENA_FIGHT_INFO_CHANGED = 102,

        [global::ProtoBuf.ProtoEnum(Name = @"E_ARENA", Value = 103)]
        E_ARENA = 103,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_ARENA_WARE", Value = 104)]
        E_BUY_ARENA_WARE = 104,

        [global::ProtoBuf.ProtoEnum(Name = @"E_OVER_BOOKMARK_LIMIT_ERROR", Value = 105)]
        E_OVER_BOOKMARK_LIMIT_ERROR = 105,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_BUILDING_LOCK", Value = 106)]
        E_PUT_BUILDING_LOCK = 106,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_SUPERPVE_ATTACK_TIMES", Value = 107)]
        E_BUY_SUPERPVE_ATTACK_TIMES = 107,

        [global::ProtoBuf.ProtoEnum(Name = @"E_BUY_FEATS", Value = 108)]
        E_BUY_FEATS = 108,

        /// <summary>
        /// The equipment-related codes sit at 109 to 111 and again at 114 to 115, with the two SMS
        /// and mobile codes at 112 and 113 between them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_SWITCH_EQUIPMENT_STATE", Value = 109)]
        E_POST_SWITCH_EQUIPMENT_STATE = 109,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_SMELT_EQUIPMENT", Value = 110)]
        E_POST_SMELT_EQUIPMENT = 110,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_COMPOSITE_EQUIPMENT_FRAGMENT", Value = 111)]
        E_POST_COMPOSITE_EQUIPMENT_FRAGMENT = 111,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_SEND_VALIDATION_SMS", Value = 112)]
        E_POST_SEND_VALIDATION_SMS = 112,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_BIND_MOBILE", Value = 113)]
        E_POST_BIND_MOBILE = 113,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_BATCH_WEAR_EQUIPMENTS", Value = 114)]
        E_PUT_BATCH_WEAR_EQUIPMENTS = 114,

        [global::ProtoBuf.ProtoEnum(Name = @"E_PUT_CHANGE_EQUIPMENT_LOCK_STATE", Value = 115)]
        E_PUT_CHANGE_EQUIPMENT_LOCK_STATE = 115,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_FORTUNE_WHEEL_FREE_TIMES", Value = 116)]
        E_GET_FORTUNE_WHEEL_FREE_TIMES = 116,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_DRAW_FORTUNE_WHEEL", Value = 117)]
        E_POST_DRAW_FORTUNE_WHEEL = 117,

        [global::ProtoBuf.ProtoEnum(Name = @"E_CLAIM_ALLIANCE_GIFT", Value = 118)]
        E_CLAIM_ALLIANCE_GIFT = 118,

        [global::ProtoBuf.ProtoEnum(Name = @"E_DELETE_ALLIANCE_GIFT", Value = 119)]
        E_DELETE_ALLIANCE_GIFT = 119,

        [global::ProtoBuf.ProtoEnum(Name = @"E_GET_PVE_BOSS_LIST", Value = 120)]
        E_GET_PVE_BOSS_LIST = 120,

        [global::ProtoBuf.ProtoEnum(Name = @"E_LOGIN_SDK_ERROR", Value = 121)]
        E_LOGIN_SDK_ERROR = 121,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD", Value = 122)]
        E_POST_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD = 122,

        [global::ProtoBuf.ProtoEnum(Name = @"E_POST_CHALLENGE_NEXT_MISSION", Value = 123)]
        E_POST_CHALLENGE_NEXT_MISSION = 123,

        /// <summary>
        /// 124 is the highest number in use, so 125 is the first value above all existing members.
        /// This member has no trailing comma, so a comma must be added here before any member is
        /// appended after it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_CLAIM_STAGE_REWARD", Value = 124)]
        E_CLAIM_STAGE_REWARD = 124

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
