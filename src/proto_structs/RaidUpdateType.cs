
/*
 * Protobuf-net enum of four raid update kinds, numbered 0 to 3 and sent as those integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RaidUpdateType")]
    public enum RaidUpdateType
    {

        /// <summary>
        /// At 0, RAID_UPDATE_TYPE_NONE is what a default-initialized field of this type holds.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_UPDATE_TYPE_NONE", Value = 0)]
        RAID_UPDATE_TYPE_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_UPDATE_TYPE_ADD", Value = 1)]
        RAID_UPDATE_TYPE_ADD = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_UPDATE_TYPE_UPDATE", Value = 2)]
        RAID_UPDATE_TYPE_UPDATE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RAID_UPDATE_TYPE_DELETE", Value = 3)]
        RAID_UPDATE_TYPE_DELETE = 3
    }
}
