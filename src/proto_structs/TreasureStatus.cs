
/*
 * Protobuf-net enum of four treasure states, numbered 0 to 3 and written to the wire as those
 * integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"TreasureStatus")]
    public enum TreasureStatus
    {

        [global::ProtoBuf.ProtoEnum(Name = @"TREASURE_OPENING", Value = 0)]
        TREASURE_OPENING = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TREASURE_MINING", Value = 1)]
        TREASURE_MINING = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TREASURE_CLOSED", Value = 2)]
        TREASURE_CLOSED = 2,
        /// <summary>
        /// TREASURE_TAKEN is the highest value, 3, and TREASURE_OPENING at 0 is the C# default.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TREASURE_TAKEN", Value = 3)]
        TREASURE_TAKEN = 3
    }
}
