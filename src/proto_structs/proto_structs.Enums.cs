/*
 * Defines the enumerations used in protobuf messages for alliances, battles, marches, bookmarks,
 * chat, city status and mail claims. Each type carries a ProtoContract name equal to its C# name,
 * and each member has a ProtoEnum attribute that repeats its own name and number. Protobuf encodes
 * an enum field as that number, so changing or reusing a Value changes how stored data and peers
 * read the field. The file holds only declarations, with no logic or shared state.
 */
using ProtoBuf;

namespace proto_structs
{
	/// <summary>
	/// Numbers run from 0 to 13 without a gap. DIARY_TYPE_NONE is 0, which is also
	/// default(AllianceDiaryType), so an entry whose type was never set reads as NONE rather than
	/// as a join.
	/// </summary>
	[ProtoContract(Name = "AllianceDiaryType")]
	public enum AllianceDiaryType
	{
		[ProtoEnum(Name = "DIARY_TYPE_NONE", Value = 0)]
		DIARY_TYPE_NONE = 0,
		[ProtoEnum(Name = "DIARY_TYPE_JOIN_ALLIANCE", Value = 1)]
		DIARY_TYPE_JOIN_ALLIANCE = 1,
		[ProtoEnum(Name = "DIARY_TYPE_LEAVE_ALLIANCE", Value = 2)]
		DIARY_TYPE_LEAVE_ALLIANCE = 2,
		[ProtoEnum(Name = "DIARY_TYPE_KICKED_OUT_ALLIANCE", Value = 3)]
		DIARY_TYPE_KICKED_OUT_ALLIANCE = 3,
		[ProtoEnum(Name = "DIARY_TYPE_TITLE_PROMOTED", Value = 4)]
		DIARY_TYPE_TITLE_PROMOTED = 4,
		[ProtoEnum(Name = "DIARY_TYPE_TITLE_DEGRADED", Value = 5)]
		DIARY_TYPE_TITLE_DEGRADED = 5,
		[ProtoEnum(Name = "DIARY_TYPE_DISMISS_ALLIANCE", Value = 6)]
		DIARY_TYPE_DISMISS_ALLIANCE = 6,
		[ProtoEnum(Name = "DIARY_TYPE_LEADER_TRANSFERRED", Value = 7)]
		DIARY_TYPE_LEADER_TRANSFERRED = 7,
		[ProtoEnum(Name = "DIARY_TYPE_PLAYER_DONATE", Value = 8)]
		DIARY_TYPE_PLAYER_DONATE = 8,
		[ProtoEnum(Name = "DIARY_TYPE_UPGRADE", Value = 9)]
		DIARY_TYPE_UPGRADE = 9,
		[ProtoEnum(Name = "DIARY_TYPE_CLAIM_REWARD", Value = 10)]
		DIARY_TYPE_CLAIM_REWARD = 10,
		[ProtoEnum(Name = "DIARY_TYPE_AUTO_LEADER_TRANSFERRED", Value = 11)]
		DIARY_TYPE_AUTO_LEADER_TRANSFERRED = 11,
		[ProtoEnum(Name = "DIARY_TYPE_ALLIANCE_GIFT", Value = 12)]
		DIARY_TYPE_ALLIANCE_GIFT = 12,
		[ProtoEnum(Name = "DIARY_TYPE_PVE_BOSS_KILLED", Value = 13)]
		DIARY_TYPE_PVE_BOSS_KILLED = 13
	}

	/// <summary>
	/// ALLIANCE_LIST_NONE takes 0, the default, which leaves 1 to 3 for the recommended, board and
	/// searched lists.
	/// </summary>
	[ProtoContract(Name = "AllianceListType")]
	public enum AllianceListType
	{
		[ProtoEnum(Name = "ALLIANCE_LIST_NONE", Value = 0)]
		ALLIANCE_LIST_NONE = 0,
		[ProtoEnum(Name = "ALLIANCE_LIST_RECOMMENDED", Value = 1)]
		ALLIANCE_LIST_RECOMMENDED = 1,
		[ProtoEnum(Name = "ALLIANCE_LIST_BOARD", Value = 2)]
		ALLIANCE_LIST_BOARD = 2,
		[ProtoEnum(Name = "ALLIANCE_LIST_SEARCHED", Value = 3)]
		ALLIANCE_LIST_SEARCHED = 3
	}

	/// <summary>
	/// NONE is the 0 default, ALL is 1 and SOMEONE is 2.
	/// </summary>
	[ProtoContract(Name = "AllianceMessageRecipientType")]
	public enum AllianceMessageRecipientType
	{
		[ProtoEnum(Name = "ALLIANCE_MESSAGE_RECIPIENT_TYPE_NONE", Value = 0)]
		ALLIANCE_MESSAGE_RECIPIENT_TYPE_NONE = 0,
		[ProtoEnum(Name = "ALLIANCE_MESSAGE_RECIPIENT_TYPE_ALL", Value = 1)]
		ALLIANCE_MESSAGE_RECIPIENT_TYPE_ALL = 1,
		[ProtoEnum(Name = "ALLIANCE_MESSAGE_RECIPIENT_TYPE_SOMEONE", Value = 2)]
		ALLIANCE_MESSAGE_RECIPIENT_TYPE_SOMEONE = 2
	}

	/// <summary>
	/// Numbering starts at 1 and there is no zero member.
	/// default(AllianceStrongHoldTroopTransitionType) is therefore 0, which matches none of ADD,
	/// REDUCE or DISMISS, and a switch over the named members does not cover it.
	/// </summary>
	[ProtoContract(Name = "AllianceStrongHoldTroopTransitionType")]
	public enum AllianceStrongHoldTroopTransitionType
	{
		[ProtoEnum(Name = "TRANSITION_ADD", Value = 1)]
		TRANSITION_ADD = 1,
		[ProtoEnum(Name = "TRANSITION_REDUCE", Value = 2)]
		TRANSITION_REDUCE = 2,
		[ProtoEnum(Name = "TRANSITION_DISMISS", Value = 3)]
		TRANSITION_DISMISS = 3
	}

	/// <summary>
	/// NONE (0) is the default status, ENCAMP is 1 and OUTGOING is 2.
	/// </summary>
	[ProtoContract(Name = "AllianceTerritoryMarchStatus")]
	public enum AllianceTerritoryMarchStatus
	{
		[ProtoEnum(Name = "TERRITORY_MARCH_NONE", Value = 0)]
		TERRITORY_MARCH_NONE = 0,
		[ProtoEnum(Name = "TERRITORY_MARCH_ENCAMP", Value = 1)]
		TERRITORY_MARCH_ENCAMP = 1,
		[ProtoEnum(Name = "TERRITORY_MARCH_OUTGOING", Value = 2)]
		TERRITORY_MARCH_OUTGOING = 2
	}

	/// <summary>
	/// NONE (0) is the default. The named titles take 1 to 5, from LEADER at 1 down to MEMBER at 5.
	/// </summary>
	[ProtoContract(Name = "AllianceTitle")]
	public enum AllianceTitle
	{
		[ProtoEnum(Name = "ALLIANCE_TITLE_NONE", Value = 0)]
		ALLIANCE_TITLE_NONE = 0,
		[ProtoEnum(Name = "ALLIANCE_TITLE_LEADER", Value = 1)]
		ALLIANCE_TITLE_LEADER = 1,
		[ProtoEnum(Name = "ALLIANCE_TITLE_VICE_LEADER", Value = 2)]
		ALLIANCE_TITLE_VICE_LEADER = 2,
		[ProtoEnum(Name = "ALLIANCE_TITLE_OFFICER", Value = 3)]
		ALLIANCE_TITLE_OFFICER = 3,
		[ProtoEnum(Name = "ALLIANCE_TITLE_ELITE", Value = 4)]
		ALLIANCE_TITLE_ELITE = 4,
		[ProtoEnum(Name = "ALLIANCE_TITLE_MEMBER", Value = 5)]
		ALLIANCE_TITLE_MEMBER = 5
	}

	/// <summary>
	/// VALIDATE_ALLIANCE_NONE is 0. Each of the other three names one field, flag, name or tag,
	/// through its DUPLICATED member.
	/// </summary>
	[ProtoContract(Name = "AllianceValidateType")]
	public enum AllianceValidateType
	{
		[ProtoEnum(Name = "VALIDATE_ALLIANCE_NONE", Value = 0)]
		VALIDATE_ALLIANCE_NONE = 0,
		[ProtoEnum(Name = "VALIDATE_ALLIANCE_FLAG_DUPLICATED", Value = 1)]
		VALIDATE_ALLIANCE_FLAG_DUPLICATED = 1,
		[ProtoEnum(Name = "VALIDATE_ALLIANCE_NAME_DUPLICATED", Value = 2)]
		VALIDATE_ALLIANCE_NAME_DUPLICATED = 2,
		[ProtoEnum(Name = "VALIDATE_ALLIANCE_TAG_DUPLICATED", Value = 3)]
		VALIDATE_ALLIANCE_TAG_DUPLICATED = 3
	}

	/// <summary>
	/// ANNOUNCEMENT_TYPE_COMMON is 0, so the default value of this type reads as COMMON rather than
	/// as a missing type.
	/// </summary>
	[ProtoContract(Name = "AnnouncementType")]
	public enum AnnouncementType
	{
		[ProtoEnum(Name = "ANNOUNCEMENT_TYPE_COMMON", Value = 0)]
		ANNOUNCEMENT_TYPE_COMMON = 0,
		[ProtoEnum(Name = "ANNOUNCEMENT_TYPE_IMPORTANT", Value = 1)]
		ANNOUNCEMENT_TYPE_IMPORTANT = 1,
		[ProtoEnum(Name = "ANNOUNCEMENT_TYPE_EMERGENCY", Value = 2)]
		ANNOUNCEMENT_TYPE_EMERGENCY = 2
	}

	/// <summary>
	/// NONE is 0, DISMISS is 1 and ACCEPETED is 2.
	/// </summary>
	[ProtoContract(Name = "ApplicationManagementType")]
	public enum ApplicationManagementType
	{
		[ProtoEnum(Name = "APPLICATION_MANAGEMENT_TYPE_NONE", Value = 0)]
		APPLICATION_MANAGEMENT_TYPE_NONE = 0,
		[ProtoEnum(Name = "APPLICATION_MANAGEMENT_TYPE_DISMISS", Value = 1)]
		APPLICATION_MANAGEMENT_TYPE_DISMISS = 1,
		[ProtoEnum(Name = "APPLICATION_MANAGEMENT_TYPE_ACCEPETED", Value = 2)]
		APPLICATION_MANAGEMENT_TYPE_ACCEPETED = 2
	}

	/// <summary>
	/// There are only two members, 0 and 1. Because the attacker-win result is 0,
	/// default(BattleResult) reads as BATTLE_RESULT_ATTACKER_WIN.
	/// </summary>
	[ProtoContract(Name = "BattleResult")]
	public enum BattleResult
	{
		[ProtoEnum(Name = "BATTLE_RESULT_ATTACKER_WIN", Value = 0)]
		BATTLE_RESULT_ATTACKER_WIN = 0,
		[ProtoEnum(Name = "BATTLE_RESULT_ATTACKER_LOSE", Value = 1)]
		BATTLE_RESULT_ATTACKER_LOSE = 1
	}

	/// <summary>
	/// Numbering starts at 1 with no zero member, so default(BattleStatus) is 0 and names no
	/// status.
	/// </summary>
	[ProtoContract(Name = "BattleStatus")]
	public enum BattleStatus
	{
		[ProtoEnum(Name = "BATTLE_STATUS_NOT_STARTED", Value = 1)]
		BATTLE_STATUS_NOT_STARTED = 1,
		[ProtoEnum(Name = "BATTLE_STATUS_FIGHTING", Value = 2)]
		BATTLE_STATUS_FIGHTING = 2,
		[ProtoEnum(Name = "BATTLE_STATUS_CLOSED", Value = 3)]
		BATTLE_STATUS_CLOSED = 3
	}

	[ProtoContract(Name = "BiBattleType")]
	public enum BiBattleType
	{
		[ProtoEnum(Name = "B_NONE", Value = 0)]
		B_NONE = 0,
		[ProtoEnum(Name = "B_CITY", Value = 1)]
		B_CITY = 1,
		[ProtoEnum(Name = "B_PVE_COMMON", Value = 2)]
		B_PVE_COMMON = 2,
		[ProtoEnum(Name = "B_PVE_SUPER", Value = 3)]
		B_PVE_SUPER = 3,
		[ProtoEnum(Name = "B_PVE_WORLD_BOSS", Value = 4)]
		B_PVE_WORLD_BOSS = 4,
		[ProtoEnum(Name = "B_ALLIANCE_BOSS", Value = 5)]
		B_ALLIANCE_BOSS = 5,
		/// <summary>
		/// B_CHALLENGE_MISSION is declared between 5 and 6 but is numbered 14, so declaration order
		/// is not numeric order. The values still run from 0 to 14 with none skipped, and
		/// Enum.GetValues returns them sorted by value, which puts B_CHALLENGE_MISSION last.
		/// </summary>
		[ProtoEnum(Name = "B_CHALLENGE_MISSION", Value = 14)]
		B_CHALLENGE_MISSION = 14,
		[ProtoEnum(Name = "B_TREASURE_ATK", Value = 6)]
		B_TREASURE_ATK = 6,
		[ProtoEnum(Name = "B_ALLIANCE_TERR_STRONGHOLD", Value = 7)]
		B_ALLIANCE_TERR_STRONGHOLD = 7,
		[ProtoEnum(Name = "B_ALLIANCE_TERR_MAIN", Value = 8)]
		B_ALLIANCE_TERR_MAIN = 8,
		[ProtoEnum(Name = "B_ALLIANCE_TERR_FLAG", Value = 9)]
		B_ALLIANCE_TERR_FLAG = 9,
		[ProtoEnum(Name = "B_ARENA", Value = 10)]
		B_ARENA = 10,
		[ProtoEnum(Name = "B_FRONTIER_FORTRESS", Value = 11)]
		B_FRONTIER_FORTRESS = 11,
		[ProtoEnum(Name = "B_RES_COMMON", Value = 12)]
		B_RES_COMMON = 12,
		[ProtoEnum(Name = "B_RES_SUPER", Value = 13)]
		B_RES_SUPER = 13
	}

	/// <summary>
	/// L_NONE is 0, and the locations follow from 1 to 8 without a gap.
	/// </summary>
	[ProtoContract(Name = "BiLocation")]
	public enum BiLocation
	{
		[ProtoEnum(Name = "L_NONE", Value = 0)]
		L_NONE = 0,
		[ProtoEnum(Name = "L_CITY", Value = 1)]
		L_CITY = 1,
		[ProtoEnum(Name = "L_PVE", Value = 2)]
		L_PVE = 2,
		[ProtoEnum(Name = "L_TREASURE", Value = 3)]
		L_TREASURE = 3,
		[ProtoEnum(Name = "L_ALLIANCE_TERR", Value = 4)]
		L_ALLIANCE_TERR = 4,
		[ProtoEnum(Name = "L_ARENA", Value = 5)]
		L_ARENA = 5,
		[ProtoEnum(Name = "L_FRONTIER_FORTRESS", Value = 6)]
		L_FRONTIER_FORTRESS = 6,
		[ProtoEnum(Name = "L_RESOURCE", Value = 7)]
		L_RESOURCE = 7,
		[ProtoEnum(Name = "L_MISSION", Value = 8)]
		L_MISSION = 8
	}

	/// <summary>
	/// M_NONE is 0, and the eight march kinds take 1 to 8.
	/// </summary>
	[ProtoContract(Name = "BiMarchType")]
	public enum BiMarchType
	{
		[ProtoEnum(Name = "M_NONE", Value = 0)]
		M_NONE = 0,
		[ProtoEnum(Name = "M_ATK", Value = 1)]
		M_ATK = 1,
		[ProtoEnum(Name = "M_JOIN_MASS", Value = 2)]
		M_JOIN_MASS = 2,
		[ProtoEnum(Name = "M_LAUNCH_MASS", Value = 3)]
		M_LAUNCH_MASS = 3,
		[ProtoEnum(Name = "M_REINFORCE", Value = 4)]
		M_REINFORCE = 4,
		[ProtoEnum(Name = "M_CITY_TRANS_RES", Value = 5)]
		M_CITY_TRANS_RES = 5,
		[ProtoEnum(Name = "M_TREASURE_SEARCH", Value = 6)]
		M_TREASURE_SEARCH = 6,
		[ProtoEnum(Name = "M_TRANS_TROOPS", Value = 7)]
		M_TRANS_TROOPS = 7,
		[ProtoEnum(Name = "M_RES_MINING", Value = 8)]
		M_RES_MINING = 8
	}

	/// <summary>
	/// S_NONE is 0, S_PERSONAL is 1 and S_MASS is 2.
	/// </summary>
	[ProtoContract(Name = "BiScope")]
	public enum BiScope
	{
		[ProtoEnum(Name = "S_NONE", Value = 0)]
		S_NONE = 0,
		[ProtoEnum(Name = "S_PERSONAL", Value = 1)]
		S_PERSONAL = 1,
		[ProtoEnum(Name = "S_MASS", Value = 2)]
		S_MASS = 2
	}

	/// <summary>
	/// There is no zero member, and numbering starts at FAVOR = 1. default(BookmarkCategory) is
	/// therefore 0, which has no name.
	/// </summary>
	[ProtoContract(Name = "BookmarkCategory")]
	public enum BookmarkCategory
	{
		[ProtoEnum(Name = "FAVOR", Value = 1)]
		FAVOR = 1,
		[ProtoEnum(Name = "FRIEND", Value = 2)]
		FRIEND = 2,
		[ProtoEnum(Name = "ENEMY", Value = 3)]
		ENEMY = 3
	}

	/// <summary>
	/// EMPTY is 2, not 0. The 0 default of this type is none of CITY, EMPTY, WOOD, FOOD or SILVER.
	/// </summary>
	[ProtoContract(Name = "BookmarkType")]
	public enum BookmarkType
	{
		[ProtoEnum(Name = "CITY", Value = 1)]
		CITY = 1,
		[ProtoEnum(Name = "EMPTY", Value = 2)]
		EMPTY = 2,
		[ProtoEnum(Name = "WOOD", Value = 3)]
		WOOD = 3,
		[ProtoEnum(Name = "FOOD", Value = 4)]
		FOOD = 4,
		[ProtoEnum(Name = "SILVER", Value = 5)]
		SILVER = 5
	}

	/// <summary>
	/// Channels take 1 to 6. ToString() on 0, the default, returns "0" because no member has that
	/// value.
	/// </summary>
	[ProtoContract(Name = "ChatChannelType")]
	public enum ChatChannelType
	{
		[ProtoEnum(Name = "CH_PLAYER", Value = 1)]
		CH_PLAYER = 1,
		[ProtoEnum(Name = "CH_REALM", Value = 2)]
		CH_REALM = 2,
		[ProtoEnum(Name = "CH_GROUP", Value = 3)]
		CH_GROUP = 3,
		[ProtoEnum(Name = "CH_ALLIANCE", Value = 4)]
		CH_ALLIANCE = 4,
		[ProtoEnum(Name = "CH_CAMP", Value = 5)]
		CH_CAMP = 5,
		[ProtoEnum(Name = "CH_SYSTEM", Value = 6)]
		CH_SYSTEM = 6
	}

	/// <summary>
	/// CITYSTATUS_NONE is 0 and is the default, BROKEN is 1 and RECOVERING is 2.
	/// </summary>
	[ProtoContract(Name = "CityStatusType")]
	public enum CityStatusType
	{
		[ProtoEnum(Name = "CITYSTATUS_NONE", Value = 0)]
		CITYSTATUS_NONE = 0,
		[ProtoEnum(Name = "CITYSTATUS_BROKEN", Value = 1)]
		CITYSTATUS_BROKEN = 1,
		[ProtoEnum(Name = "CITYSTATUS_RECOVERING", Value = 2)]
		CITYSTATUS_RECOVERING = 2
	}

	/// <summary>
	/// CantClaim is 1 rather than 0, so a zero value is none of the three button states.
	/// </summary>
	[ProtoContract(Name = "ClaimButtonStatus")]
	public enum ClaimButtonStatus
	{
		[ProtoEnum(Name = "CantClaim", Value = 1)]
		CantClaim = 1,
		[ProtoEnum(Name = "CanClaim", Value = 2)]
		CanClaim = 2,
		[ProtoEnum(Name = "HasClaim", Value = 3)]
		HasClaim = 3
	}

	/// <summary>
	/// There are two results, 1 and 2, and no zero member. default(ClaimMailAttachmentsResult) is
	/// 0, which is neither ClaimOk nor ClaimError.
	/// </summary>
	[ProtoContract(Name = "ClaimMailAttachmentsResult")]
	public enum ClaimMailAttachmentsResult
	{
		[ProtoEnum(Name = "ClaimOk", Value = 1)]
		ClaimOk = 1,
		[ProtoEnum(Name = "ClaimError", Value = 2)]
		ClaimError = 2
	}
}
