namespace proto_structs
{
    /// <summary>
    /// Camps of the map: the four playable ones (chosen by index 0 to 3) and the neutral middle area (4).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CampType")]
    public enum CampType
    {
        [global::ProtoBuf.ProtoEnum(Name=@"CAMP_TYPE_N", Value=0)]
        CAMP_TYPE_N = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"CAMP_TYPE_W", Value=1)]
        CAMP_TYPE_W = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"CAMP_TYPE_S", Value=2)]
        CAMP_TYPE_S = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"CAMP_TYPE_E", Value=3)]
        CAMP_TYPE_E = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"CAMP_TYPE_NEUTRAL", Value=4)]
        CAMP_TYPE_NEUTRAL = 4,
    }
}
