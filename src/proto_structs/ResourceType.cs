
/*
 * Protobuf-net enum of four resource kinds, numbered 1 to 4 and serialized by those integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ResourceType")]
    public enum ResourceType
    {

        /// <summary>
        /// No member is 0, so the C# default of this type matches no resource.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RES_FOOD", Value = 1)]
        RES_FOOD = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RES_WOOD", Value = 2)]
        RES_WOOD = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RES_SILVER", Value = 3)]
        RES_SILVER = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"RES_GOLD", Value = 4)]
        RES_GOLD = 4
    }
}
