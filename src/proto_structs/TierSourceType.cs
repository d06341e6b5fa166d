
/*
 * Protobuf-net enum of two tier sources at 1 and 2; the C# default 0 matches neither.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"TierSourceType")]
    public enum TierSourceType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"TIER_POWER_RANK", Value = 1)]
        TIER_POWER_RANK = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TIER_LEVEL_RANK", Value = 2)]
        TIER_LEVEL_RANK = 2
    }
}
