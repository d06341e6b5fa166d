/*
 * Declares protobuf-net enum contracts for item types, rank activity types and skill-effect
 * trigger conditions. Each member's ProtoEnum attribute repeats its C# identifier as Name and its
 * numeric value as Value, so the contract name and number stay aligned with the enum itself.
 * Protobuf encodes enums as their integer numbers, so changing a number breaks compatibility with
 * data already written, while the names matter only for schema text.
 */
namespace proto_structs
{
	/// <summary>
	/// Members run contiguously from 1 to 23 with no zero member, so default(PlayerItemType), or a
	/// field never set, holds 0, which matches none of the names below.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PlayerItemType")]
	public enum PlayerItemType
	{
			
		/// <summary>
		/// Keep Value equal to the assigned C# number; for example, ITEM_TYPE_SPEEDUP is 2 in both
		/// places and travels as 2.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_RESOURCE_BUNDLE", Value=1)]
		ITEM_TYPE_RESOURCE_BUNDLE = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_SPEEDUP", Value=2)]
		ITEM_TYPE_SPEEDUP = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_RANDOM_RELOCATE", Value=3)]
		ITEM_TYPE_RANDOM_RELOCATE = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_FIXED_RELOCATE", Value=4)]
		ITEM_TYPE_FIXED_RELOCATE = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_DEFENSE", Value=5)]
		ITEM_TYPE_DEFENSE = 5,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_MARCH_SPEEDUP", Value=6)]
		ITEM_TYPE_MARCH_SPEEDUP = 6,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_GENERAL_EXP", Value=7)]
		ITEM_TYPE_GENERAL_EXP = 7,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_GENERAL_GROWTH_POINT", Value=8)]
		ITEM_TYPE_GENERAL_GROWTH_POINT = 8,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_EXTRA", Value=9)]
		ITEM_TYPE_EXTRA = 9,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_ALLIANCE_MOVECITY", Value=10)]
		ITEM_TYPE_ALLIANCE_MOVECITY = 10,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_MARCH_RECALL", Value=11)]
		ITEM_TYPE_MARCH_RECALL = 11,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_REBUILD_SATELLITE_CITY", Value=12)]
		ITEM_TYPE_REBUILD_SATELLITE_CITY = 12,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_DRAW_CHEST", Value=13)]
		ITEM_TYPE_DRAW_CHEST = 13,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_GIFT_ITEM", Value=14)]
		ITEM_TYPE_GIFT_ITEM = 14,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_TREASURE", Value=15)]
		ITEM_TYPE_TREASURE = 15,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_MASS_MARCH_SPEEDUP", Value=16)]
		ITEM_TYPE_MASS_MARCH_SPEEDUP = 16,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_MASS_MARCH_RECALL", Value=17)]
		ITEM_TYPE_MASS_MARCH_RECALL = 17,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_GLORY", Value=18)]
		ITEM_TYPE_GLORY = 18,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_CITY_ENDURANCE", Value=19)]
		ITEM_TYPE_CITY_ENDURANCE = 19,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_SKILL_BOOOK", Value=20)]
		ITEM_TYPE_SKILL_BOOOK = 20,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_LUCKY_STONE", Value=21)]
		ITEM_TYPE_LUCKY_STONE = 21,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_ENERGY_ITEM", Value=22)]
		ITEM_TYPE_ENERGY_ITEM = 22,
			
		/// <summary>
		/// A new item type would take the next unused number, 24, with its ProtoEnum Value set to
		/// match.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_TYPE_BUFF", Value=23)]
		ITEM_TYPE_BUFF = 23
	}
	
	/// <summary>
	/// Also numbered from 1 without a zero member, so an unset value reads as 0 rather than as
	/// PlayerLevel.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RankActivityType")]
	public enum RankActivityType
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PlayerLevel", Value=1)]
		PlayerLevel = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"PlayerPower", Value=2)]
		PlayerPower = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"AlliancePower", Value=3)]
		AlliancePower = 3
	}
	
	/// <summary>
	/// Unlike the other two enums, this one defines 0 as ALL, so a default or unset value is the
	/// named member ALL.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SkillEffectTriggerCondition")]
	public enum SkillEffectTriggerCondition
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"ALL", Value=0)]
		ALL = 0,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ATTACK_CITY", Value=1)]
		ATTACK_CITY = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"DEFEND_CITY", Value=2)]
		DEFEND_CITY = 2,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ATTACK_PVE", Value=3)]
		ATTACK_PVE = 3,
			
		[global::ProtoBuf.ProtoEnum(Name=@"BATTLE_IN_RES", Value=4)]
		BATTLE_IN_RES = 4,
			
		[global::ProtoBuf.ProtoEnum(Name=@"ATTACK_CITYWAR_TILE", Value=5)]
		ATTACK_CITYWAR_TILE = 5,
			
		[global::ProtoBuf.ProtoEnum(Name=@"DEFENSE_CITYWAR_TILE", Value=6)]
		DEFENSE_CITYWAR_TILE = 6,
			
		[global::ProtoBuf.ProtoEnum(Name=@"CITYWAR_PVE", Value=7)]
		CITYWAR_PVE = 7,
			
		/// <summary>
		/// Numbers 0 through 8 are contiguous here; appending a condition takes 9.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"BATTLE_IN_FFORTRESS", Value=8)]
		BATTLE_IN_FFORTRESS = 8
	}
	

}
