/*
 * Gives every request kind a fixed integer for protobuf messages, using protobuf-net attributes on
 * a single enum. Each member's ProtoEnum attribute repeats its identifier as the schema name and
 * its number as the wire value. A message field of this type is written as the member's integer in
 * protobuf varint form, and a reader maps that integer back to the member with the same Value. The
 * numbers are assigned explicitly and fall into blocks: 1–2, 104–106, 1002–1004, 1050–1052, a long
 * 3000–3636 run, plus 2405 and 4001. Declaration order does not follow numeric order, so lookups
 * and switches must go by value, never by position.
 */
using ProtoBuf;

namespace common
{
	/// <summary>
	/// The contract Name is the type name protobuf-net uses when describing this enum in a schema.
	/// It is kept apart from the C# identifier, so renaming the enum in code leaves the schema name
	/// unchanged unless this string is edited too.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestId")]
	public enum RequestId
	{
			
		/// <summary>
		/// The lowest number is 1, and no member is numbered 0. By C# rules, default(RequestId) and
		/// an unassigned RequestId field are 0, which has no name here. Enum.IsDefined returns
		/// false for it, and ToString gives "0", so code that reads this enum has to treat 0 as "no
		/// request kind" itself.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SERVICE_MESSAGE", Value=1)]
		SERVICE_MESSAGE = 1,
			
		/// <summary>
		/// 1 and 2 are both below 128, so in protobuf varint form each takes a single byte: 1 is
		/// 0x01 and 2 is 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"HEART_BEAT", Value=2)]
		HEART_BEAT = 2,
			
		/// <summary>
		/// Numbers 104 to 106 still fit in one varint byte because they are below 128; 104 is
		/// written as 0x68. Renaming one of these C# members keeps the wire value, but the Name
		/// string in its attribute then no longer matches unless it is changed to agree.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_SPEEDUP_JOB", Value=104)]
		H_PUT_SPEEDUP_JOB = 104,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_INSTNANT_JOB", Value=105)]
		H_PUT_INSTNANT_JOB = 105,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CHAT_MSG", Value=106)]
		H_PUT_CHAT_MSG = 106,
			
		/// <summary>
		/// From 128 up to 16383 a varint needs two bytes, and every number from here on falls in
		/// that range. Worked example: 1002 is 7 × 128 + 106; the low seven bits (106 = 0x6A) are
		/// written first with the continuation bit set (0xEA), then 7 (0x07), giving EA 07.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ATTACK_MARCH", Value=1002)]
		H_POST_ATTACK_MARCH = 1002,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_MINING_MARCH", Value=1003)]
		H_POST_MINING_MARCH = 1003,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_RECALL_MARCH_TEAM", Value=1004)]
		H_RECALL_MARCH_TEAM = 1004,
			
		/// <summary>
		/// Three consecutive numbers, 1050 through 1052, form their own block between the 100x
		/// group and the 3000 run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_DEVICE_REG", Value=1050)]
		H_DEVICE_REG = 1050,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_USER_LOGIN", Value=1051)]
		H_USER_LOGIN = 1051,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_USER", Value=1052)]
		H_CREATE_USER = 1052,
			
		/// <summary>
		/// 4001 is declared ahead of 3000 but is the largest number in the enum. Because each
		/// member carries an explicit value, its position changes nothing on the wire. Its varint
		/// is 31 × 128 + 33, written A1 1F.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_UPGRADE_BUILDING", Value=4001)]
		H_PUT_UPGRADE_BUILDING = 4001,
			
		/// <summary>
		/// The 3000 block starts here and holds most of the members. Worked example: 3000 is 23 ×
		/// 128 + 56, so the varint is 0xB8 (56 with the continuation bit) followed by 0x17 (23).
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MAP", Value=3000)]
		H_GET_MAP = 3000,
			
		/// <summary>
		/// Casting any integer to RequestId succeeds in C#, even one with no member, such as
		/// (RequestId)9999. The result's ToString is "9999", and Enum.IsDefined reports false. Code
		/// that turns a raw number into a RequestId has to check membership itself to tell known
		/// kinds from unknown ones.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_RES_LIST", Value=3001)]
		H_GET_RES_LIST = 3001,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GATHER_RES", Value=3002)]
		H_GATHER_RES = 3002,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GATHER_RES_ALL", Value=3003)]
		H_GATHER_RES_ALL = 3003,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOOKMARK_LIST", Value=3004)]
		H_GET_BOOKMARK_LIST = 3004,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_BOOKMARK", Value=3005)]
		H_CREATE_BOOKMARK = 3005,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_UPDATE_BOOKMARK", Value=3006)]
		H_UPDATE_BOOKMARK = 3006,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DELETE_BOOKMARK", Value=3007)]
		H_DELETE_BOOKMARK = 3007,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_REALM_LIST", Value=3008)]
		H_GET_REALM_LIST = 3008,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_TRAIN_UNIT", Value=3009)]
		H_TRAIN_UNIT = 3009,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_UNIT_LIST", Value=3010)]
		H_UNIT_LIST = 3010,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CHANGE_REALM", Value=3011)]
		H_CHANGE_REALM = 3011,
			
		/// <summary>
		/// Numbers 3012 and 3013 are consecutive. The next assigned number, 3014, follows with no
		/// gap.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_DISSMISS_UNIT", Value=3012)]
		H_DISSMISS_UNIT = 3012,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GENERAL_LIST", Value=3013)]
		H_GENERAL_LIST = 3013,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ENGAGE_GENERAL", Value=3014)]
		H_ENGAGE_GENERAL = 3014,
			
		/// <summary>
		/// No member is numbered 3015; this one jumps from 3014 to 3016. A 3015 cast to RequestId
		/// would be an unnamed value, as described for 3000 above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_UPGRADE_GENERAL", Value=3016)]
		H_UPGRADE_GENERAL = 3016,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_UPGRADE_RESEARCH", Value=3017)]
		H_UPGRADE_RESEARCH = 3017,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_RESEARCH_LIST", Value=3018)]
		H_RESEARCH_LIST = 3018,
			
		/// <summary>
		/// No member uses 3019 through 3022, so the block resumes at 3023 after 3018.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_PLAYER_ITEM_LIST", Value=3023)]
		H_GET_PLAYER_ITEM_LIST = 3023,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_USE_ITEM", Value=3024)]
		H_USE_ITEM = 3024,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_ITEM", Value=3025)]
		H_BUY_ITEM = 3025,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SHOP_ITEM_LIST", Value=3026)]
		H_GET_SHOP_ITEM_LIST = 3026,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_INSTANCE_TRAIN_UNIT", Value=3027)]
		H_INSTANCE_TRAIN_UNIT = 3027,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_INSTANCE_UPGRADE_BUILDING", Value=3028)]
		H_INSTANCE_UPGRADE_BUILDING = 3028,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_QUESTS", Value=3029)]
		H_GET_QUESTS = 3029,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIM_QUEST", Value=3030)]
		H_PUT_CLAIM_QUEST = 3030,
			
		/// <summary>
		/// Numbers 3031 to 3034 are consecutive. 3037 and 3038 also belong numerically to this 303x
		/// range, but they are declared at the end of the enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_MARCH_TEAM", Value=3031)]
		H_CREATE_MARCH_TEAM = 3031,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_UPDATE_MARCH_TEAM", Value=3032)]
		H_UPDATE_MARCH_TEAM = 3032,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DISMISS_GENERAL_IN_MARCH_TEAM", Value=3033)]
		H_DISMISS_GENERAL_IN_MARCH_TEAM = 3033,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_UPDATE_MARCH_TEAM_OPERATION", Value=3034)]
		H_UPDATE_MARCH_TEAM_OPERATION = 3034,
			
		/// <summary>
		/// Numbers 3040 and 3041 form a pair. No member uses 3035, 3036 or 3039.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEND_PLAYER_MESSAGE", Value=3040)]
		H_SEND_PLAYER_MESSAGE = 3040,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEND_ALLIANCE_MESSAGE", Value=3041)]
		H_SEND_ALLIANCE_MESSAGE = 3041,
			
		/// <summary>
		/// 3050 and 3051 are consecutive, then the list skips to 3053; 3052 is not assigned to any
		/// member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MAIL_LIST", Value=3050)]
		H_GET_MAIL_LIST = 3050,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MAIL_CONTENT", Value=3051)]
		H_GET_MAIL_CONTENT = 3051,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BULK_UPDATE_MAILS", Value=3053)]
		H_BULK_UPDATE_MAILS = 3053,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BATTLE_INFO", Value=3054)]
		H_GET_BATTLE_INFO = 3054,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_LOADING_LOG", Value=3055)]
		H_CREATE_LOADING_LOG = 3055,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_REPORT_CONTENT", Value=3056)]
		H_GET_REPORT_CONTENT = 3056,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_RANK_LIST", Value=3057)]
		H_GET_RANK_LIST = 3057,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_UPGRADE_GENERAL_SKILL", Value=3058)]
		H_PUT_UPGRADE_GENERAL_SKILL = 3058,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BUY_GENERAL_SKILL_POINT", Value=3059)]
		H_PUT_BUY_GENERAL_SKILL_POINT = 3059,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_FTE_LOG", Value=3060)]
		H_CREATE_FTE_LOG = 3060,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SET_TRIGGER_FTE", Value=3061)]
		H_SET_TRIGGER_FTE = 3061,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TRIGGER_FTE", Value=3062)]
		H_GET_TRIGGER_FTE = 3062,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_GENERAL_SKILL_POINT_BUYTIMES", Value=3063)]
		H_GET_GENERAL_SKILL_POINT_BUYTIMES = 3063,
			
		/// <summary>
		/// Numbers 3064 through 3080 have no member, so 3081 resumes the sequence. Any new value
		/// placed in a gap must first be checked against every member, because C# lets two enum
		/// members share a number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_DAILY_QUEST", Value=3081)]
		H_CLAIM_DAILY_QUEST = 3081,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MAP_TILE", Value=3082)]
		H_GET_MAP_TILE = 3082,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_AND_USE_ITEM", Value=3083)]
		H_BUY_AND_USE_ITEM = 3083,
			
		/// <summary>
		/// Numbers 3090 through 3117 are consecutive with no gaps; 3118 and 3119 are then
		/// unassigned before 3120.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_ALLIANCE", Value=3090)]
		H_CREATE_ALLIANCE = 3090,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_LIST", Value=3091)]
		H_ALLIANCE_LIST = 3091,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_APPLY_ALLIANCE", Value=3092)]
		H_APPLY_ALLIANCE = 3092,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_DIARY_LIST", Value=3093)]
		H_ALLIANCE_DIARY_LIST = 3093,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_MEMBER_LIST", Value=3094)]
		H_ALLIANCE_MEMBER_LIST = 3094,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_APPLICATION_LIST", Value=3095)]
		H_ALLIANCE_APPLICATION_LIST = 3095,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_APPLICATION_MANAGEMENT", Value=3096)]
		H_ALLIANCE_APPLICATION_MANAGEMENT = 3096,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_MEMBER_MANAGEMENT", Value=3097)]
		H_ALLIANCE_MEMBER_MANAGEMENT = 3097,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_MANAGEMENT", Value=3098)]
		H_ALLIANCE_MANAGEMENT = 3098,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ALLIANCE_INFO", Value=3099)]
		H_ALLIANCE_INFO = 3099,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DRAW_LUCKY", Value=3100)]
		H_DRAW_LUCKY = 3100,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_COMPOSITE_GENERAL", Value=3101)]
		H_PUT_COMPOSITE_GENERAL = 3101,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_DECOMPOSITE_GENERAL", Value=3102)]
		H_PUT_DECOMPOSITE_GENERAL = 3102,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_ENHANCE_GENERAL", Value=3103)]
		H_PUT_ENHANCE_GENERAL = 3103,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_ENVOLE_GENERAL", Value=3104)]
		H_PUT_ENVOLE_GENERAL = 3104,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_REBORN_GENERAL", Value=3105)]
		H_PUT_REBORN_GENERAL = 3105,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CHECK_ALLIANCE_FLAG", Value=3106)]
		H_CHECK_ALLIANCE_FLAG = 3106,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_TRANSPORT_MARCH", Value=3107)]
		H_PUT_TRANSPORT_MARCH = 3107,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_RAID_LIST", Value=3108)]
		H_GET_ALLIANCE_RAID_LIST = 3108,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_RAID_HISTORY_LIST", Value=3109)]
		H_GET_ALLIANCE_RAID_HISTORY_LIST = 3109,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_REINFORCE_MARCH", Value=3110)]
		H_PUT_REINFORCE_MARCH = 3110,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_DO_ALLIANCE_HELP", Value=3111)]
		H_PUT_DO_ALLIANCE_HELP = 3111,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_HELP", Value=3112)]
		H_GET_ALLIANCE_HELP = 3112,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_LEAVE_ALLIANCE", Value=3113)]
		H_LEAVE_ALLIANCE = 3113,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SPY_INFO", Value=3114)]
		H_GET_SPY_INFO = 3114,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIM_ACTIVITY_QUEST", Value=3115)]
		H_PUT_CLAIM_ACTIVITY_QUEST = 3115,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ACTIVITY_QUEST_LIST", Value=3116)]
		H_GET_ACTIVITY_QUEST_LIST = 3116,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_EACH_ACTIVITY_QUEST", Value=3117)]
		H_CLAIM_EACH_ACTIVITY_QUEST = 3117,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PLAYER_INFO_OPERATION", Value=3120)]
		H_PLAYER_INFO_OPERATION = 3120,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_PLAYER_DETAIL_INFO", Value=3121)]
		H_GET_PLAYER_DETAIL_INFO = 3121,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_PLAYER_SIMPLE_INFO", Value=3122)]
		H_GET_PLAYER_SIMPLE_INFO = 3122,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CAMP_STATUS_LIST", Value=3123)]
		H_CAMP_STATUS_LIST = 3123,
			
		/// <summary>
		/// Numbers 3200 through 3216 are consecutive, starting a new hundred as the 3300, 3400 and
		/// 3500 blocks do.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TOURNAMENT_SUMMARY", Value=3200)]
		H_GET_TOURNAMENT_SUMMARY = 3200,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TOURNAMENT_PLAYER_RANK_LIST", Value=3201)]
		H_GET_TOURNAMENT_PLAYER_RANK_LIST = 3201,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TOURNAMENT_ALLIANCE_RANK_LIST", Value=3202)]
		H_GET_TOURNAMENT_ALLIANCE_RANK_LIST = 3202,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TOURNAMENT_RANK_ALLIANCE_MEMBER", Value=3203)]
		H_GET_TOURNAMENT_RANK_ALLIANCE_MEMBER = 3203,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ACC_REWARDS", Value=3204)]
		H_GET_ACC_REWARDS = 3204,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_ACC_REWARD", Value=3205)]
		H_CLAIM_ACC_REWARD = 3205,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ANNOUNCEMENT_LIST", Value=3206)]
		H_GET_ANNOUNCEMENT_LIST = 3206,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_PLAYER_FORTRESS_LEVEL", Value=3207)]
		H_GET_PLAYER_FORTRESS_LEVEL = 3207,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_REINFORCE_TEAMS", Value=3208)]
		H_GET_REINFORCE_TEAMS = 3208,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_REGISTER_SDK", Value=3209)]
		H_PUT_REGISTER_SDK = 3209,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_INSTANCE_UPGRADE_RESEARCH", Value=3210)]
		H_INSTANCE_UPGRADE_RESEARCH = 3210,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BUY_ENERGY_TIMES", Value=3211)]
		H_PUT_BUY_ENERGY_TIMES = 3211,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ENERGY_BUY_TIMES", Value=3212)]
		H_GET_ENERGY_BUY_TIMES = 3212,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_CLIENT_RANDOM_KEY", Value=3213)]
		H_GET_CLIENT_RANDOM_KEY = 3213,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BLACKMARKET_ITEMS", Value=3214)]
		H_GET_BLACKMARKET_ITEMS = 3214,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BLACKMARKET_BUY_ITEMS", Value=3215)]
		H_PUT_BLACKMARKET_BUY_ITEMS = 3215,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BLACKMARKET_REFRESH_ITEMS", Value=3216)]
		H_PUT_BLACKMARKET_REFRESH_ITEMS = 3216,
			
		/// <summary>
		/// Numbers 3300 through 3309 are consecutive, ending with the daily kingdom quest group.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_DONATE_LIST", Value=3300)]
		H_GET_ALLIANCE_DONATE_LIST = 3300,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_PLAYER_DONATE_POINTS", Value=3301)]
		H_GET_ALLIANCE_PLAYER_DONATE_POINTS = 3301,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ALLIANCE_DONATE", Value=3302)]
		H_POST_ALLIANCE_DONATE = 3302,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BUY_ALLIANCE_WARE", Value=3303)]
		H_PUT_BUY_ALLIANCE_WARE = 3303,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_WARE_BUY_TIMES", Value=3304)]
		H_GET_ALLIANCE_WARE_BUY_TIMES = 3304,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_SWEEP_MONSTER", Value=3305)]
		H_PUT_SWEEP_MONSTER = 3305,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_REFRESH_DAILY_KINGDOM_QUEST", Value=3306)]
		H_REFRESH_DAILY_KINGDOM_QUEST = 3306,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_TAKE_DAILY_KINGDOM_QUEST", Value=3307)]
		H_TAKE_DAILY_KINGDOM_QUEST = 3307,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_DAILY_KINGDOM_QUEST", Value=3308)]
		H_CLAIM_DAILY_KINGDOM_QUEST = 3308,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_DAILY_KINGDOM_QUEST_REWARD", Value=3309)]
		H_CLAIM_DAILY_KINGDOM_QUEST_REWARD = 3309,
			
		/// <summary>
		/// The 3400 block runs 3400–3404 and then 3406–3410. The member declared between them is
		/// numbered 2405, not 3405, and no member is numbered 3405.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_MEMBERS_SHORTCUT", Value=3400)]
		H_GET_ALLIANCE_MEMBERS_SHORTCUT = 3400,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CREATE_CITYWAR_TILE_MARCH", Value=3401)]
		H_PUT_CREATE_CITYWAR_TILE_MARCH = 3401,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CREATE_CITYWAR_BUFF_MARCH", Value=3402)]
		H_PUT_CREATE_CITYWAR_BUFF_MARCH = 3402,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TILE_DETAILS_INFO", Value=3403)]
		H_GET_TILE_DETAILS_INFO = 3403,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_CITYWAR_RANK_LIST", Value=3404)]
		H_GET_CITYWAR_RANK_LIST = 3404,
			
		/// <summary>
		/// Declared among the 34xx members but numbered 2405, the only number in the 2000s. A
		/// reader matches it by this value, and 3405 cast to RequestId is unnamed.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_USE_CDKEY", Value=2405)]
		H_GET_USE_CDKEY = 2405,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIME_FIRST_RECHARGE_GIFT", Value=3406)]
		H_PUT_CLAIME_FIRST_RECHARGE_GIFT = 3406,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIME_GOLDMINE", Value=3407)]
		H_PUT_CLAIME_GOLDMINE = 3407,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_UPGRADE_FEATS_LEVEL", Value=3408)]
		H_PUT_UPGRADE_FEATS_LEVEL = 3408,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FEATS_AWARD", Value=3409)]
		H_GET_FEATS_AWARD = 3409,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_FAKE_PAYMENT", Value=3410)]
		H_PUT_FAKE_PAYMENT = 3410,
			
		/// <summary>
		/// Numbers 3500 to 3504 are consecutive, 3505–3509 are unassigned, and 3510 resumes the
		/// sequence.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BUILD_SATELLITE_CITY", Value=3500)]
		H_POST_BUILD_SATELLITE_CITY = 3500,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SATELLITE_CITY_BUILDING_LIST", Value=3501)]
		H_GET_SATELLITE_CITY_BUILDING_LIST = 3501,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_REBUILD_SATELLITE_CITY", Value=3502)]
		H_POST_REBUILD_SATELLITE_CITY = 3502,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FFORTRESS_DETAILS", Value=3503)]
		H_GET_FFORTRESS_DETAILS = 3503,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FFORTRESS_LOG_LIST", Value=3504)]
		H_GET_FFORTRESS_LOG_LIST = 3504,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FRONTIER_FORTRESS_WARFARE_INFO", Value=3510)]
		H_GET_FRONTIER_FORTRESS_WARFARE_INFO = 3510,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FRONTIER_FORTRESS_SCORE_INFO", Value=3511)]
		H_GET_FRONTIER_FORTRESS_SCORE_INFO = 3511,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_FRONTIER_FORTRESS_MARCH", Value=3512)]
		H_CREATE_FRONTIER_FORTRESS_MARCH = 3512,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CLAIM_FRONTIER_FORTRESS_SCORE_REWARD", Value=3513)]
		H_POST_CLAIM_FRONTIER_FORTRESS_SCORE_REWARD = 3513,
			
		/// <summary>
		/// Numbers 3520 to 3524 are consecutive, then 3530 and 3531 follow after a gap.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_UPGRADE_LEVEL_QUEST", Value=3520)]
		H_CLAIM_UPGRADE_LEVEL_QUEST = 3520,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ACTIVATE_GROWTH_FUND", Value=3521)]
		H_POST_ACTIVATE_GROWTH_FUND = 3521,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CLAIM_GROWTH_FUND_QUEST", Value=3522)]
		H_POST_CLAIM_GROWTH_FUND_QUEST = 3522,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIM_SUMRECHARGE", Value=3523)]
		H_PUT_CLAIM_SUMRECHARGE = 3523,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SUM_RECHARGE_ACTIVITY_LIST", Value=3524)]
		H_GET_SUM_RECHARGE_ACTIVITY_LIST = 3524,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CLAIM_CONTINUOUS_RECHARGE_QUEST", Value=3530)]
		H_POST_CLAIM_CONTINUOUS_RECHARGE_QUEST = 3530,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_CONTINUOUS_RECHARGE_INFO", Value=3531)]
		H_GET_CONTINUOUS_RECHARGE_INFO = 3531,
			
		/// <summary>
		/// 3540 is declared before 3532–3539, and 3541 comes right after that run. Numbers 3530
		/// through 3547 are all assigned in the end, but not in declaration order.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_SET_SYSTEMCONF", Value=3540)]
		H_POST_SET_SYSTEMCONF = 3540,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOSS_SUMMON_INDEX_PAGE", Value=3532)]
		H_GET_BOSS_SUMMON_INDEX_PAGE = 3532,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOSS_SUMMON_HISTORY", Value=3533)]
		H_GET_BOSS_SUMMON_HISTORY = 3533,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BOSS_SUMMON_OPEN", Value=3534)]
		H_POST_BOSS_SUMMON_OPEN = 3534,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOSS_SUMMON_RANK", Value=3535)]
		H_GET_BOSS_SUMMON_RANK = 3535,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BOSS_SUMMON_DISTRIBUTE_ITEMS", Value=3536)]
		H_POST_BOSS_SUMMON_DISTRIBUTE_ITEMS = 3536,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOSS_SUMMON_STRONGHOLD_LIST", Value=3537)]
		H_GET_BOSS_SUMMON_STRONGHOLD_LIST = 3537,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BOSS_SUMMON_ATTACK_MARCH", Value=3538)]
		H_POST_BOSS_SUMMON_ATTACK_MARCH = 3538,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BOSS_SUMMON_DROP_ITEMS", Value=3539)]
		H_GET_BOSS_SUMMON_DROP_ITEMS = 3539,
			
		/// <summary>
		/// 3541 fills the slot after 3540, though the two are declared apart with 3532–3539 between
		/// them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_TRANSLATE", Value=3541)]
		H_POST_TRANSLATE = 3541,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TRADE_PORT_INDEX", Value=3542)]
		H_GET_TRADE_PORT_INDEX = 3542,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_TRADE_PORT_DRAW", Value=3543)]
		H_POST_TRADE_PORT_DRAW = 3543,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_TREASURE_INFO", Value=3544)]
		H_GET_TREASURE_INFO = 3544,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_TREASURE_MARCH", Value=3545)]
		H_POST_TREASURE_MARCH = 3545,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ALLIANCE_SET_LANGUAGE", Value=3546)]
		H_POST_ALLIANCE_SET_LANGUAGE = 3546,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_ONLINE_GIFT", Value=3547)]
		H_ONLINE_GIFT = 3547,
			
		/// <summary>
		/// Numbers 3550 through 3558 are consecutive; 3559 is unassigned, and 3560–3562 follow.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MASS_MARCH_LIST", Value=3550)]
		H_GET_MASS_MARCH_LIST = 3550,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_MASS_MARCH_INFO", Value=3551)]
		H_GET_MASS_MARCH_INFO = 3551,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CREATE_MASS_MARCH", Value=3552)]
		H_CREATE_MASS_MARCH = 3552,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_JOIN_MASS_MARCH", Value=3553)]
		H_JOIN_MASS_MARCH = 3553,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEND_BACK_MASS_MARCH", Value=3554)]
		H_SEND_BACK_MASS_MARCH = 3554,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DISMISS_MASS_MARCH", Value=3555)]
		H_DISMISS_MASS_MARCH = 3555,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CREATE_ALLIANCE_TERRITORY_MARCH", Value=3556)]
		H_POST_CREATE_ALLIANCE_TERRITORY_MARCH = 3556,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CREATE_ALLIANCE_TERRITORY", Value=3557)]
		H_POST_CREATE_ALLIANCE_TERRITORY = 3557,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_DELETE_ALLIANCE_TERRITORY", Value=3558)]
		H_POST_DELETE_ALLIANCE_TERRITORY = 3558,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEVEN_GOAL_LIST", Value=3560)]
		H_SEVEN_GOAL_LIST = 3560,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEVEN_GOAL_GET_LITTLE", Value=3561)]
		H_SEVEN_GOAL_GET_LITTLE = 3561,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_SEVEN_GOAL_GET_BIG", Value=3562)]
		H_SEVEN_GOAL_GET_BIG = 3562,
			
		/// <summary>
		/// 3570 to 3573 are consecutive; the next member jumps to 3580.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_OFFER_LIST", Value=3570)]
		H_GET_OFFER_LIST = 3570,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_TERRITORY_REINFORECE_TEAMS", Value=3571)]
		H_GET_ALLIANCE_TERRITORY_REINFORECE_TEAMS = 3571,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIME_ALLIANCE_TERRITORY_RANK_REWARDS", Value=3572)]
		H_CLAIME_ALLIANCE_TERRITORY_RANK_REWARDS = 3572,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_TERRITORY_RANK_INFO", Value=3573)]
		H_GET_ALLIANCE_TERRITORY_RANK_INFO = 3573,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SUPER_RESOURCE_LIST", Value=3580)]
		H_GET_SUPER_RESOURCE_LIST = 3580,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SUPER_RESOURCE_DETAIL", Value=3581)]
		H_GET_SUPER_RESOURCE_DETAIL = 3581,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CLAIM_SUMCONSUME", Value=3582)]
		H_PUT_CLAIM_SUMCONSUME = 3582,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SUM_CONSUME_ACTIVITY_LIST", Value=3583)]
		H_GET_SUM_CONSUME_ACTIVITY_LIST = 3583,
			
		/// <summary>
		/// After 3583 the list skips 3584 and 3585; 3586 starts a run that continues unbroken
		/// through 3608.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_RATE_REWARD", Value=3586)]
		H_CLAIM_RATE_REWARD = 3586,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_REBUILD_CITY", Value=3587)]
		H_REBUILD_CITY = 3587,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_REPAIRE_CITY", Value=3588)]
		H_REPAIRE_CITY = 3588,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_SAVE_ARENA_SQUAD", Value=3589)]
		H_PUT_SAVE_ARENA_SQUAD = 3589,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ARENA_RANK_LIST", Value=3590)]
		H_GET_ARENA_RANK_LIST = 3590,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ARENA_FIGHT", Value=3591)]
		H_POST_ARENA_FIGHT = 3591,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_ARENA_STORE_PURCHASE", Value=3592)]
		H_POST_ARENA_STORE_PURCHASE = 3592,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ARENA_BATTLE_INFO", Value=3593)]
		H_GET_ARENA_BATTLE_INFO = 3593,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ARENA_HISTORY_LIST", Value=3594)]
		H_GET_ARENA_HISTORY_LIST = 3594,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CHANGE_ARENA_OPPONENTS", Value=3595)]
		H_PUT_CHANGE_ARENA_OPPONENTS = 3595,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ARENA_INFO", Value=3596)]
		H_GET_ARENA_INFO = 3596,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_RESET_ARENA_FIGHT_TIME", Value=3597)]
		H_RESET_ARENA_FIGHT_TIME = 3597,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_ARENA_TIMES", Value=3598)]
		H_BUY_ARENA_TIMES = 3598,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ARENA_SQUAD_INFO", Value=3599)]
		H_GET_ARENA_SQUAD_INFO = 3599,
			
		/// <summary>
		/// 3600 is still a two-byte varint: 28 × 128 + 16 gives 0x90 0x1C. Every number in this
		/// enum needs at most two bytes, since none reaches 16384.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BUY_ARENA_WARE", Value=3600)]
		H_PUT_BUY_ARENA_WARE = 3600,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_ARENA_WARE_TIMES", Value=3601)]
		H_BUY_ARENA_WARE_TIMES = 3601,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_BULIDING_UNLOCK", Value=3602)]
		H_PUT_BULIDING_UNLOCK = 3602,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_SUPER_PVE_LEFT_ATK_TIMES", Value=3603)]
		H_GET_SUPER_PVE_LEFT_ATK_TIMES = 3603,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_SUPER_PVE_TIMES", Value=3604)]
		H_BUY_SUPER_PVE_TIMES = 3604,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_FEATS", Value=3605)]
		H_BUY_FEATS = 3605,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BUY_FEATS_TIMES", Value=3606)]
		H_GET_BUY_FEATS_TIMES = 3606,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_SEND_VALIDATION_SMS", Value=3607)]
		H_POST_SEND_VALIDATION_SMS = 3607,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BIND_MOBILE", Value=3608)]
		H_POST_BIND_MOBILE = 3608,
			
		/// <summary>
		/// 3609 is unassigned; numbering resumes at 3610 and runs through 3620. The Name string
		/// repeats the identifier in full, so long identifiers appear as long names wherever the
		/// schema is exported.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CREATE_ALLIANCE_TERRITORY_TRANSPORT_TROOP_MARCH", Value=3610)]
		H_POST_CREATE_ALLIANCE_TERRITORY_TRANSPORT_TROOP_MARCH = 3610,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_STRONGHOLD_TROOP_TRANSITION_LOG", Value=3611)]
		H_GET_ALLIANCE_STRONGHOLD_TROOP_TRANSITION_LOG = 3611,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_DISMISS_ALLIANCE_STRONGHOLD_UNIT", Value=3612)]
		H_POST_DISMISS_ALLIANCE_STRONGHOLD_UNIT = 3612,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_SWITCH_EQUIPMENT_STATE", Value=3613)]
		H_POST_SWITCH_EQUIPMENT_STATE = 3613,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_SMELT_EQUIPMENT", Value=3614)]
		H_POST_SMELT_EQUIPMENT = 3614,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_COMPOSITE_EQUIPMENT_FRAGMENT", Value=3615)]
		H_POST_COMPOSITE_EQUIPMENT_FRAGMENT = 3615,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BATCH_WEAR_EQUIPMENTS", Value=3616)]
		H_POST_BATCH_WEAR_EQUIPMENTS = 3616,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_PUT_CHANGE_EQUIPMENT_LOCK_STATE", Value=3617)]
		H_PUT_CHANGE_EQUIPMENT_LOCK_STATE = 3617,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_RANK_ACTIVITY_INFO", Value=3618)]
		H_GET_RANK_ACTIVITY_INFO = 3618,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_FORTUNE_WHEEL_FREE_TIMES", Value=3619)]
		H_GET_FORTUNE_WHEEL_FREE_TIMES = 3619,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_DRAW_FORTUNE_WHEEL", Value=3620)]
		H_POST_DRAW_FORTUNE_WHEEL = 3620,
			
		/// <summary>
		/// 3621 has no member; this one is numbered 3622 and the next 3623.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_DRAW_FORTUNE_WHEEL_BIG_REWARDS", Value=3622)]
		H_GET_DRAW_FORTUNE_WHEEL_BIG_REWARDS = 3622,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_BUY_TIME_LIMIT_PURCHASE_GIFT", Value=3623)]
		H_BUY_TIME_LIMIT_PURCHASE_GIFT = 3623,
			
		/// <summary>
		/// 3624 is unassigned; 3625 begins a run that continues to 3636.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_ALLIANCE_GIFT_LIST", Value=3625)]
		H_GET_ALLIANCE_GIFT_LIST = 3625,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_ALLIANCE_GIFT", Value=3626)]
		H_CLAIM_ALLIANCE_GIFT = 3626,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DELETE_ALLIANCE_GIFT", Value=3627)]
		H_DELETE_ALLIANCE_GIFT = 3627,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_DELETE_ALL_ALLIANCE_GIFT", Value=3628)]
		H_DELETE_ALL_ALLIANCE_GIFT = 3628,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_PVE_BOSS_ATTACK_MARCH", Value=3629)]
		H_POST_PVE_BOSS_ATTACK_MARCH = 3629,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_PVE_BOSS_TEAM_LIST", Value=3630)]
		H_GET_PVE_BOSS_TEAM_LIST = 3630,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD", Value=3631)]
		H_CLAIM_PLAYER_SHORTERM_ACTIVITY_REWARD = 3631,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_GATHER_PLAYER_IDLE_REWARD", Value=3632)]
		H_POST_GATHER_PLAYER_IDLE_REWARD = 3632,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_BUY_PLAYER_IDLE_REWARD", Value=3633)]
		H_POST_BUY_PLAYER_IDLE_REWARD = 3633,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_GET_BUY_PLAYER_IDLE_TIMES", Value=3634)]
		H_GET_BUY_PLAYER_IDLE_TIMES = 3634,
			
		/// <summary>
		/// The Name string and identifier spell H_GEI_ here. A lookup by name, such as Enum.Parse,
		/// needs that exact text, while the wire carries only 3635.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_GEI_PLAYER_MISSION_INFO", Value=3635)]
		H_GEI_PLAYER_MISSION_INFO = 3635,
			
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CLAIM_MISSION_REWARD", Value=3636)]
		H_POST_CLAIM_MISSION_REWARD = 3636,
			
		/// <summary>
		/// Declared after 3636 but numbered 3037. By value it belongs between 3034 and 3040, and a
		/// reader matches it by number, whatever its position.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_CHALLENGE_NEXT_MISSION", Value=3037)]
		H_POST_CHALLENGE_NEXT_MISSION = 3037,
			
		/// <summary>
		/// The final member, numbered 3038, has no trailing comma, so a member added after it needs
		/// a comma on this line first. Any new number must be checked against all existing values:
		/// C# accepts duplicates, and ToString or Enum.GetName would then return only one of the
		/// names for that shared value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"H_POST_SWEEP_SUPER_PVE", Value=3038)]
		H_POST_SWEEP_SUPER_PVE = 3038
	}
	
}
