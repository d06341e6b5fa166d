
/*
 * Protobuf-net enum of four tournament categories, numbered 1 to 4; no member is 0, so the C#
 * default matches none of them.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"TournamentCategory")]
    public enum TournamentCategory
    {

        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_CATEGORY_PLAYER", Value = 1)]
        TOURNAMENT_CATEGORY_PLAYER = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_CATEGORY_ALLIANCE", Value = 2)]
        TOURNAMENT_CATEGORY_ALLIANCE = 2,

        /// <summary>
        /// Values 3 and 4 drop the TOURNAMENT_CATEGORY_ prefix used by 1 and 2, and their Name
        /// strings match.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ALL_FAIR", Value = 3)]
        ALL_FAIR = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"InvalidMetal", Value = 4)]
        InvalidMetal = 4
    }
}
