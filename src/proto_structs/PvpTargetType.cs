
/*
 * Protobuf-net enum of four PVP target kinds, serialized by their integer values 0 to 3.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PvpTargetType")]
    public enum PvpTargetType
    {

        /// <summary>
        /// Because 0 is the C# default, a field never assigned reads as PVP_TARGET_TYPE_NONE rather
        /// than a real target.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PVP_TARGET_TYPE_NONE", Value = 0)]
        PVP_TARGET_TYPE_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"PVP_TARGET_TYPE_CITY", Value = 1)]
        PVP_TARGET_TYPE_CITY = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"PVP_TARGET_TYPE_RESOURCE", Value = 2)]
        PVP_TARGET_TYPE_RESOURCE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"PVP_TARGET_TYPE_REINFORCE", Value = 3)]
        PVP_TARGET_TYPE_REINFORCE = 3
    }
}
