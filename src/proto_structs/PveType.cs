
/*
 * Two-member protobuf-net enum; COMMON_PVE, at 0, is also the C# default of this type.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PveType")]
    public enum PveType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"COMMON_PVE", Value = 0)]
        COMMON_PVE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUPER_PVE", Value = 1)]
        SUPER_PVE = 1
    }
}
