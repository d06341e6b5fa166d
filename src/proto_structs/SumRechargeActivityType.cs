
/*
 * Two-member protobuf-net enum; Sum, at 0, is also the C# default of this type.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SumRechargeActivityType")]
    public enum SumRechargeActivityType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"Sum", Value = 0)]
        Sum = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"Recycle", Value = 1)]
        Recycle = 1
    }
}
