
/*
 * Declares the protobuf-net contract for PlayerShortermActivityType, whose seven members are
 * numbered 1 to 7 and are written to the wire as those integers. No member is 0, so a
 * default-initialized field of this type holds 0 and matches none of them.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PlayerShortermActivityType")]
    public enum PlayerShortermActivityType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"SuperLuckyDraw", Value = 1)]
        SuperLuckyDraw = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SuperPve", Value = 2)]
        SuperPve = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"Arena", Value = 3)]
        Arena = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TapResource", Value = 4)]
        TapResource = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"Treasure", Value = 5)]
        Treasure = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"MysteryShop", Value = 6)]
        MysteryShop = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"Online", Value = 7)]
        Online = 7
    }
}
