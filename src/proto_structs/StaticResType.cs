
/*
 * Protobuf-net enum of four static resource kinds, numbered 0 to 3 and written to the wire as
 * those integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"StaticResType")]
    public enum StaticResType
    {

        /// <summary>
        /// GDS takes 0, so it is the C# default of this type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GDS", Value = 0)]
        GDS = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"LOCALE", Value = 1)]
        LOCALE = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"ASSET_BUNDLE", Value = 2)]
        ASSET_BUNDLE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"NEW_DOWNLOAD", Value = 3)]
        NEW_DOWNLOAD = 3
    }
}
