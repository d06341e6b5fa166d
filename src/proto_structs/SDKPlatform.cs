
/*
 * Protobuf-net enum of two platforms at 1 and 2; the default 0 matches neither.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SDKPlatform")]
    public enum SDKPlatform
    {

        [global::ProtoBuf.ProtoEnum(Name = @"Android", Value = 1)]
        Android = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"Ios", Value = 2)]
        Ios = 2
    }
}
