
/*
 * Protobuf-net enum of satellite city kinds, numbered 0 to 2 and serialized as those integers.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SatelliteCityType")]
    public enum SatelliteCityType
    {

        /// <summary>
        /// CITY_TYPE_NONE, at 0, is the C# default of this type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CITY_TYPE_NONE", Value = 0)]
        CITY_TYPE_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CITY_TYPE_ECONOMY", Value = 1)]
        CITY_TYPE_ECONOMY = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"CITY_TYPE_MILITARY", Value = 2)]
        CITY_TYPE_MILITARY = 2
    }
}
