
/*
 * Protobuf-net enum of six realm states, numbered 0 to 5. LOW, MEDIUM, HIGH and FULL sit at 2 to 5
 * here, one above their values in RealmPopulation, so the two enums cannot be cast into each other
 * by integer.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RealmStatus")]
    public enum RealmStatus
    {

        /// <summary>
        /// As the 0 member, REALM_STATUS_NONE is the C# default of this type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_NONE", Value = 0)]
        REALM_STATUS_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_SHUTDOWN", Value = 1)]
        REALM_STATUS_SHUTDOWN = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_LOW", Value = 2)]
        REALM_STATUS_LOW = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_MEDIUM", Value = 3)]
        REALM_STATUS_MEDIUM = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_HIGH", Value = 4)]
        REALM_STATUS_HIGH = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_STATUS_FULL", Value = 5)]
        REALM_STATUS_FULL = 5
    }
}
