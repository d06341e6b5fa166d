
/*
 * Protobuf-net enum of raid states, nine members numbered 0 to 8. Serialization writes the
 * integers, not the names, so changing a Value alters the wire format, while the Name strings only
 * label the schema.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RaidType")]
    public enum RaidType
    {

        /// <summary>
        /// 0 is the C# default, so a new field of this type starts as RAID_TYPE_NONE.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_NONE", Value = 0)]
        RAID_TYPE_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_SPY", Value = 1)]
        RAID_TYPE_SPY = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_ATTACK", Value = 2)]
        RAID_TYPE_ATTACK = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_WAITING", Value = 3)]
        RAID_TYPE_WAITING = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_BATTLE", Value = 4)]
        RAID_TYPE_BATTLE = 4,
            
        /// <summary>
        /// Values 5 to 8 carry the MASS prefix and sit after the single-raid states 1 to 4.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_WAIT_MASS", Value = 5)]
        RAID_TYPE_WAIT_MASS = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_MASS_MARCHING", Value = 6)]
        RAID_TYPE_MASS_MARCHING = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_MASS_BATTLE", Value = 7)]
        RAID_TYPE_MASS_BATTLE = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_TYPE_MASS_WAITING", Value = 8)]
        RAID_TYPE_MASS_WAITING = 8
    }
}
