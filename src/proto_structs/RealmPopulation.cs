
/*
 * Protobuf-net enum of four population levels, numbered 1 to 4 from LOW to FULL, so their integers
 * compare in that order.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RealmPopulation")]
    public enum RealmPopulation
    {

        /// <summary>
        /// No member is 0, so the C# default matches none of them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOW", Value = 1)]
        LOW = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"MEDIUM", Value = 2)]
        MEDIUM = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"HIGH", Value = 3)]
        HIGH = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"FULL", Value = 4)]
        FULL = 4
    }
}
