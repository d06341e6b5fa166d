
/*
 * Protobuf-net enum of five realm running states, numbered 0 to 4 and written to the wire as those
 * integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RealmRunningStatus")]
    public enum RealmRunningStatus
    {

        /// <summary>
        /// REALM_CLOSED takes 0, so it is the C# default and the value of any field of this type
        /// left unassigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_CLOSED", Value = 0)]
        REALM_CLOSED = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_ENABLED", Value = 1)]
        REALM_ENABLED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_FIRST_RUNNING", Value = 2)]
        REALM_FIRST_RUNNING = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_RUNNING", Value = 3)]
        REALM_RUNNING = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"REALM_MAINTAINING", Value = 4)]
        REALM_MAINTAINING = 4
    }
}
