
/*
 * Protobuf-net enum of nine tournament rule kinds, numbered 1 to 9 without gaps and serialized by
 * those integers. The Name string of each member is spelled exactly like the member, so the schema
 * names and the C# names stay aligned.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"TournamentRuleType")]
    public enum TournamentRuleType
    {

        /// <summary>
        /// No member is 0, so the C# default of this type matches no rule.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_BUILDING", Value = 1)]
        TOURNAMENT_RULE_TYPE_BUILDING = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_TRAINING", Value = 2)]
        TOURNAMENT_RULE_TYPE_TRAINING = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_KILLING", Value = 3)]
        TOURNAMENT_RULE_TYPE_KILLING = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_GATHERING", Value = 4)]
        TOURNAMENT_RULE_TYPE_GATHERING = 4,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_GENERAL_EXP", Value = 5)]
        TOURNAMENT_RULE_TYPE_GENERAL_EXP = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_GENERAL_ENHANCE", Value = 6)]
        TOURNAMENT_RULE_TYPE_GENERAL_ENHANCE = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_PLACED_FLAG", Value = 7)]
        TOURNAMENT_RULE_TYPE_PLACED_FLAG = 7,
            
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_GLORY", Value = 8)]
        TOURNAMENT_RULE_TYPE_GLORY = 8,
            
        /// <summary>
        /// This member's Name string keeps the member's spelling exactly; changing either one alone
        /// makes them disagree.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"TOURNAMENT_RULE_TYPE_ALLIANCE_TERRITORY_DAMAMGE_COUNT", Value = 9)]
        TOURNAMENT_RULE_TYPE_ALLIANCE_TERRITORY_DAMAMGE_COUNT = 9
    }
}
