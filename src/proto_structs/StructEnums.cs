/*
 * Defines four enumerations whose members carry protobuf-net contract names and explicit numeric
 * values, so they can appear as fields in protocol buffer messages. On the wire each member is
 * written as an integer, not as its name, so the numbers are what both ends of a message must
 * agree on. The Name strings repeat the member identifiers and give the names protobuf-net uses
 * for each type and member in its contract.
 */
using ProtoBuf;

namespace proto_structs
{
    /// <summary>
    /// Zero is MANAGEMENT_NONE, so a field of this type that is never assigned holds a named
    /// member. Renumbering a member changes how already-encoded messages decode, so a new action
    /// should take the next unused number, here 10.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"AllianceManagementType")]
    public enum AllianceManagementType
    {
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_NONE", Value=0)]
        MANAGEMENT_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_DISMISS", Value=1)]
        MANAGEMENT_DISMISS = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CANCEL_DISMISS", Value=2)]
        MANAGEMENT_CANCEL_DISMISS = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_REQUIRED_LEVEL", Value=3)]
        MANAGEMENT_CHANGE_REQUIRED_LEVEL = 3,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_DESC", Value=4)]
        MANAGEMENT_CHANGE_DESC = 4,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_FLAG", Value=5)]
        MANAGEMENT_CHANGE_FLAG = 5,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_ANNOUNCEMENT", Value=6)]
        MANAGEMENT_CHANGE_ANNOUNCEMENT = 6,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_OPEN_APPLICATION", Value=7)]
        MANAGEMENT_CHANGE_OPEN_APPLICATION = 7,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_CHANGE_OPEN_ENROLLMENT", Value=8)]
        MANAGEMENT_CHANGE_OPEN_ENROLLMENT = 8,
        [global::ProtoBuf.ProtoEnum(Name=@"MANAGEMENT_UPGRADE", Value=9)]
        MANAGEMENT_UPGRADE = 9
    }
	
    /// <summary>
    /// Numbering starts at 1 and no member is 0, so default(BattleLocationType), the value an
    /// unassigned field holds in C#, matches none of these names; reading code should not assume
    /// such a value is one of the listed locations.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"BattleLocationType")]
    public enum BattleLocationType
    {
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_CITY", Value=1)]
        LOCATION_CITY = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_PVE", Value=2)]
        LOCATION_PVE = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_RESOURCE", Value=3)]
        LOCATION_RESOURCE = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"LOCATION_CITYWALL_TILE", Value=4)]
        LOCATION_CITYWALL_TILE = 4,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_SUPERRESOURCE", Value=5)]
		LOCATION_SUPERRESOURCE = 5,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ALLIANCE_TERRITORY_FORTRESS", Value=6)]
		LOCATION_ALLIANCE_TERRITORY_FORTRESS = 6,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ALLIANCE_TERRITORY_FLAG", Value=7)]
		LOCATION_ALLIANCE_TERRITORY_FLAG = 7,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ALLIANCE_TREASURE", Value=8)]
		LOCATION_ALLIANCE_TREASURE = 8,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ARENA", Value=9)]
		LOCATION_ARENA = 9,
        [global::ProtoBuf.ProtoEnum(Name=@"LOCATION_ALLIANCE_TERRITORY_STRONGHOLD", Value=10)]
		LOCATION_ALLIANCE_TERRITORY_STRONGHOLD = 10
    }
	
    /// <summary>
    /// BATTLE_TYPE_NONE at 0 is the value an unassigned field holds. Each member's initializer and
    /// its ProtoEnum Value are currently equal, so a change to one should be made to the other as
    /// well.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"BattleType")]
    public enum BattleType
    {
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_NONE", Value=0)]
        BATTLE_TYPE_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_CITY", Value=1)]
        BATTLE_TYPE_CITY = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_WILD", Value=2)]
        BATTLE_TYPE_WILD = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_PRIVATE_RAID", Value=3)]
        BATTLE_TYPE_PRIVATE_RAID = 3,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_FRONTIER_FORTRESS", Value=4)]
        BATTLE_TYPE_FRONTIER_FORTRESS = 4,
		[global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_BOSS_SUMMON", Value=5)]
        BATTLE_TYPE_BOSS_SUMMON = 5,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_TREASURE", Value=6)]
        BATTLE_TYPE_TREASURE = 6,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_CITY_MASS", Value=7)]
        BATTLE_TYPE_CITY_MASS = 7,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_ALLIANCE_TERRITORY", Value=8)]
        BATTLE_TYPE_ALLIANCE_TERRITORY = 8,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_ARENA", Value=9)]
        BATTLE_TYPE_ARENA = 9,
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE_TYPE_PVE_BOSS", Value=10)]		
		BATTLE_TYPE_PVE_BOSS = 10,
        /// <summary>
        /// The last member; adding another after it needs a comma here and a new number of 12 or
        /// above, leaving 1 through 11 unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"BATTLE_TYPE_CHALLENGE_MISSION", Value = 11)]
		BATTLE_TYPE_CHALLENGE_MISSION = 11
    }

    /// <summary>
    /// Numbered from 1 like BattleLocationType, so 0 again names no member; the defined values run
    /// without gaps from 1 to 8, so a range check of 1 through 8 accepts exactly the listed kinds.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ChatMsgType")]
    public enum ChatMsgType
    {
		[global::ProtoBuf.ProtoEnum(Name=@"TEXT", Value=1)]
        TEXT = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"VOICE", Value=2)]
        VOICE = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_COORD", Value=3)]
        SHARE_COORD = 3,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_GENERAL", Value=4)]
        SHARE_GENERAL = 4,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_BATTLEREPORT", Value=5)]
        SHARE_BATTLEREPORT = 5,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_ARENAREPORT", Value=6)]
        SHARE_ARENAREPORT = 6,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_EQUIPMENT", Value=7)]
        SHARE_EQUIPMENT = 7,
        [global::ProtoBuf.ProtoEnum(Name=@"SHARE_WHEEL_BIG_REWARD", Value=8)]
        SHARE_WHEEL_BIG_REWARD = 8
    }
}
