/*
 * Declares protobuf-net enum contracts that give fixed integer codes to game and account states
 * and actions. Each member has a ProtoEnumAttribute whose Value equals its C# value, so the
 * integer serialized for a member is its declared number. Both ends must agree on that numbering.
 * The types share no state and need no call order. Some enums name a member at 0 and others start
 * at 1, which decides what a default or unset value reads as.
 */
namespace proto_structs {
	/// <summary>
	/// Locale numbers run from 1 to 15 with no member at 0. So default(Locale), or a
	/// zero-initialised field, holds 0, which matches no name, and Enum.IsDefined(typeof(Locale),
	/// 0) returns false.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"Locale")]
	public enum Locale {
			
		/// <summary>
		/// The attribute Name is the identifier written into the contract, and Value is the wire
		/// number. Keep Value equal to the C# value when adding members, as every member below
		/// does.
		/// </summary>
		[ProtoBuf.ProtoEnumAttribute(Name=@"EN", Value=1)]
		EN = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"FR", Value=2)]
		FR = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"IT", Value=3)]
		IT = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"DE", Value=4)]
		DE = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"ES", Value=5)]
		ES = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"JA", Value=6)]
		JA = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TR", Value=7)]
		TR = 7,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"SV", Value=8)]
		SV = 8,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"RU", Value=9)]
		RU = 9,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PT", Value=10)]
		PT = 10,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"ZS", Value=11)]
		ZS = 11,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"ZT", Value=12)]
		ZT = 12,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"KO", Value=13)]
		KO = 13,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"VI", Value=14)]
		VI = 14,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PL", Value=15)]
		PL = 15,
			
		/// <summary>
		/// ALL_LANG sits at 999, apart from the 1–15 run, so a locale appended as 16 does not
		/// collide with it. Any number from 16 to 998 cast to Locale has no name, and ToString()
		/// prints the bare number.
		/// </summary>
		[ProtoBuf.ProtoEnumAttribute(Name=@"ALL_LANG", Value=999)]
		ALL_LANG = 999

	}
	
	/// <summary>
	/// PRICE_NONE is 0, so a zero-initialised LuckDrawPrice reads as PRICE_NONE rather than as an
	/// unnamed value.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"LuckDrawPrice")]
	public enum LuckDrawPrice {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PRICE_NONE", Value=0)]
		PRICE_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PRICE_FREE", Value=1)]
		PRICE_FREE = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PRICE_HALF", Value=2)]
		PRICE_HALF = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PRICE_FULL", Value=3)]
		PRICE_FULL = 3

	}
	
	/// <summary>
	/// Only 1 and 2 are named. A switch over this type needs a default branch for 0 or for any
	/// other number that arrives.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"LuckyDrawPondInfoType")]
	public enum LuckyDrawPondInfoType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TYPE_ITEM", Value=1)]
		TYPE_ITEM = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TYPE_GENERAL", Value=2)]
		TYPE_GENERAL = 2

	}
	
	/// <summary>
	/// MAIL_CATEGORY_NONE at 0 is what a zero-initialised MailCategory reads as; the real
	/// categories take 1 to 3.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MailCategory")]
	public enum MailCategory {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAIL_CATEGORY_NONE", Value=0)]
		MAIL_CATEGORY_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAIL_CATEGORY_MAILS", Value=1)]
		MAIL_CATEGORY_MAILS = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAIL_CATEGORY_REPORTS", Value=2)]
		MAIL_CATEGORY_REPORTS = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAIL_CATEGORY_FAVOR", Value=3)]
		MAIL_CATEGORY_FAVOR = 3

	}
	
	/// <summary>
	/// Values are sequential, not bit flags, so OR-ing operations does not combine them:
	/// DELETE_MAILS | READ_MAILS is 1 | 2 = 3, which is MARK_AS_FAVOR. The bulk forms have their
	/// own codes, 6 and 7, and are not built from 1 and 5.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MailOperation")]
	public enum MailOperation {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"DELETE_MAILS", Value=1)]
		DELETE_MAILS = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"READ_MAILS", Value=2)]
		READ_MAILS = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARK_AS_FAVOR", Value=3)]
		MARK_AS_FAVOR = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CANCEL_FAVOR", Value=4)]
		CANCEL_FAVOR = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CLAIM_ATTACHMENT", Value=5)]
		CLAIM_ATTACHMENT = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"DELETE_ALL_MAILS", Value=6)]
		DELETE_ALL_MAILS = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CLAIM_ALL_ATTACHMENT", Value=7)]
		CLAIM_ALL_ATTACHMENT = 7

	}
	
	/// <summary>
	/// The only named states are 0 and 1, so any other number cast to MapCityStatus has no name.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MapCityStatus")]
	public enum MapCityStatus {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAPCITY_NONE", Value=0)]
		MAPCITY_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MAPCITY_DESTROYED", Value=1)]
		MAPCITY_DESTROYED = 1

	}
	
	/// <summary>
	/// Codes run from 1 to 13 with no member at 0, so a zero value matches no MarchLineModel name.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchLineModel")]
	public enum MarchLineModel {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_ATTACK_MARCHING", Value=1)]
		MARCH_LINE_ATTACK_MARCHING = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_ATTACK_LOSS", Value=2)]
		MARCH_LINE_ATTACK_LOSS = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_ATTACK_WIN", Value=3)]
		MARCH_LINE_ATTACK_WIN = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_GATHER_MARCHING", Value=4)]
		MARCH_LINE_GATHER_MARCHING = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_GATHER_ATTACK_MARCHING", Value=5)]
		MARCH_LINE_GATHER_ATTACK_MARCHING = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_GATHER_EMPTY", Value=6)]
		MARCH_LINE_GATHER_EMPTY = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_GATHER_FULL", Value=7)]
		MARCH_LINE_GATHER_FULL = 7,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_TRANSPORT", Value=8)]
		MARCH_LINE_TRANSPORT = 8,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_REINFORCE", Value=9)]
		MARCH_LINE_REINFORCE = 9,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_REINFORCE_RETREAT", Value=10)]
		MARCH_LINE_REINFORCE_RETREAT = 10,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_MASS_MARCHING", Value=11)]
		MARCH_LINE_MASS_MARCHING = 11,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_MASS_RETREAT", Value=12)]
		MARCH_LINE_MASS_RETREAT = 12,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_LINE_TRANS_TROOP", Value=13)]
		MARCH_LINE_TRANS_TROOP = 13

	}
	
	/// <summary>
	/// POSITION_NONE is 0, so an unset start position reads as POSITION_NONE; the two named
	/// positions are 1 and 2.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchStartPositionType")]
	public enum MarchStartPositionType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"POSITION_NONE", Value=0)]
		POSITION_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"POSITION_CITY", Value=1)]
		POSITION_CITY = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"POSITION_ALLIANCE_STRONGHOLD", Value=2)]
		POSITION_ALLIANCE_STRONGHOLD = 2

	}
	
	/// <summary>
	/// These codes do not line up with MarchTeamStatus for like-named states. MARCH_STATUS_MARCHING
	/// is 2 while TEAM_MARCHING is 3, so an integer cast from one enum to the other yields a
	/// different state, and converting needs an explicit mapping.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchStatus")]
	public enum MarchStatus {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_NOT_RUN", Value=1)]
		MARCH_STATUS_NOT_RUN = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_MARCHING", Value=2)]
		MARCH_STATUS_MARCHING = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_ENCAMP", Value=3)]
		MARCH_STATUS_ENCAMP = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_RETREAT", Value=4)]
		MARCH_STATUS_RETREAT = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_DONE", Value=5)]
		MARCH_STATUS_DONE = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_WAITING", Value=6)]
		MARCH_STATUS_WAITING = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_BATTLE", Value=7)]
		MARCH_STATUS_BATTLE = 7,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_MINING", Value=8)]
		MARCH_STATUS_MINING = 8,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_WAIT_MASS", Value=9)]
		MARCH_STATUS_WAIT_MASS = 9,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_JOIN_MASS", Value=10)]
		MARCH_STATUS_JOIN_MASS = 10,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MARCH_STATUS_RECALL_MASS", Value=11)]
		MARCH_STATUS_RECALL_MASS = 11

	}
	
	/// <summary>
	/// Codes run from 1 to 9 with no member at 0. MASTER_MASS_MARCH and SLAVE_MASS_MARCH are
	/// separate codes, 7 and 8.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchSubType")]
	public enum MarchSubType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PVE_MARCH", Value=1)]
		PVE_MARCH = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PVP_MARCH", Value=2)]
		PVP_MARCH = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"RES_GATHER_MARCH", Value=3)]
		RES_GATHER_MARCH = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"RES_ATTACK_MARCH", Value=4)]
		RES_ATTACK_MARCH = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CITYWALL_TILE_ATTACK", Value=5)]
		CITYWALL_TILE_ATTACK = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CITYWALL_TILE_REINFORECE", Value=6)]
		CITYWALL_TILE_REINFORECE = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MASTER_MASS_MARCH", Value=7)]
		MASTER_MASS_MARCH = 7,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"SLAVE_MASS_MARCH", Value=8)]
		SLAVE_MASS_MARCH = 8,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"SUPER_PVE_MARCH", Value=9)]
		SUPER_PVE_MARCH = 9

	}
	
	/// <summary>
	/// Each odd value sets an option and the next even value cancels the same option: 1 and 2 cover
	/// defence, 3 and 4 cover auto refill.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchTeamOperation")]
	public enum MarchTeamOperation {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"SET_DEFENCE", Value=1)]
		SET_DEFENCE = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CANCLE_DEFENCE", Value=2)]
		CANCLE_DEFENCE = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"SET_AUTO_REFILL", Value=3)]
		SET_AUTO_REFILL = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"CANCLE_AUTO_REFILL", Value=4)]
		CANCLE_AUTO_REFILL = 4

	}
	
	/// <summary>
	/// TEAM_LOCKED takes 1, which shifts the like-named states one place past their MarchStatus
	/// numbers. TEAM_DEFENDER_BATTLE (9) and TEAM_STRONGHOLD_IDLE (13) have no MarchStatus
	/// counterpart.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MarchTeamStatus")]
	public enum MarchTeamStatus {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_LOCKED", Value=1)]
		TEAM_LOCKED = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_IDLE", Value=2)]
		TEAM_IDLE = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_MARCHING", Value=3)]
		TEAM_MARCHING = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_MINING", Value=4)]
		TEAM_MINING = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_REINFORCE", Value=5)]
		TEAM_REINFORCE = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_RETREAT", Value=6)]
		TEAM_RETREAT = 6,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_BATTLE", Value=7)]
		TEAM_BATTLE = 7,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_WAITING", Value=8)]
		TEAM_WAITING = 8,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_DEFENDER_BATTLE", Value=9)]
		TEAM_DEFENDER_BATTLE = 9,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_WAIT_MASS", Value=10)]
		TEAM_WAIT_MASS = 10,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_JOIN_MASS", Value=11)]
		TEAM_JOIN_MASS = 11,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_RECALL_MASS", Value=12)]
		TEAM_RECALL_MASS = 12,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"TEAM_STRONGHOLD_IDLE", Value=13)]
		TEAM_STRONGHOLD_IDLE = 13

	}
	
	/// <summary>
	/// MASS_MARCH_TYPE_NONE is 0, so a zero-initialised MassMarchType reads as NONE; attack and
	/// defense are 1 and 2.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MassMarchType")]
	public enum MassMarchType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MASS_MARCH_TYPE_NONE", Value=0)]
		MASS_MARCH_TYPE_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MASS_MARCH_TYPE_ATTACK", Value=1)]
		MASS_MARCH_TYPE_ATTACK = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MASS_MARCH_TYPE_DEFENSE", Value=2)]
		MASS_MARCH_TYPE_DEFENSE = 2

	}
	
	/// <summary>
	/// MEMBER_MANAGEMENT_NONE at 0 is the default, and the actions take 1 to 6. The numbers only
	/// identify each action; they carry no order of importance or any flag meaning.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MemberManagementType")]
	public enum MemberManagementType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_NONE", Value=0)]
		MEMBER_MANAGEMENT_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_PLAYER_INFO", Value=1)]
		MEMBER_MANAGEMENT_PLAYER_INFO = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_REINFORCE", Value=2)]
		MEMBER_MANAGEMENT_REINFORCE = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_TRANSPORT", Value=3)]
		MEMBER_MANAGEMENT_TRANSPORT = 3,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_MAIL", Value=4)]
		MEMBER_MANAGEMENT_MAIL = 4,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_CHANGE_TITLE", Value=5)]
		MEMBER_MANAGEMENT_CHANGE_TITLE = 5,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"MEMBER_MANAGEMENT_KICK_OUT", Value=6)]
		MEMBER_MANAGEMENT_KICK_OUT = 6

	}
	
	/// <summary>
	/// The three states are numbered in sequence: 0 NONE, 1 VALIDATING, 2 BINDED. Comparing with
	/// less-than or greater-than therefore follows that order, but only while the numbers stay as
	/// declared.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"MobileBindingStatus")]
	public enum MobileBindingStatus {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"BINDING_STATUS_NONE", Value=0)]
		BINDING_STATUS_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"BINDING_STATUS_VALIDATING", Value=1)]
		BINDING_STATUS_VALIDATING = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"BINDING_STATUS_BINDED", Value=2)]
		BINDING_STATUS_BINDED = 2

	}
	
	/// <summary>
	/// The zero member is named plainly NONE, so code refers to it as PaymentItemType.NONE; a
	/// zero-initialised value reads as that member.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"PaymentItemType")]
	public enum PaymentItemType {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"NONE", Value=0)]
		NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"RECHARGE", Value=1)]
		RECHARGE = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"GOLDMINE", Value=2)]
		GOLDMINE = 2,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"OFFER", Value=3)]
		OFFER = 3

	}
	
	/// <summary>
	/// Zero means no result, 1 means success and 2 is the only named failure. Any other number that
	/// arrives casts to an unnamed PlacedFlagStatus, so code should not treat everything other than
	/// 1 as PLACED_FLAG_DELTA_LEVEL_FAILED without checking.
	/// </summary>
	[ProtoBuf.ProtoContractAttribute(Name=@"PlacedFlagStatus")]
	public enum PlacedFlagStatus {
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PLACED_FLAG_NONE", Value=0)]
		PLACED_FLAG_NONE = 0,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PLACED_FLAG_SUCCESS", Value=1)]
		PLACED_FLAG_SUCCESS = 1,
			
		[ProtoBuf.ProtoEnumAttribute(Name=@"PLACED_FLAG_DELTA_LEVEL_FAILED", Value=2)]
		PLACED_FLAG_DELTA_LEVEL_FAILED = 2
	}
	
}
