
/*
 * Protobuf-net enum of eleven report summary kinds, numbered 0 to 10 without gaps and serialized
 * by those integers. The Name strings label the schema and the Value numbers fix the wire format,
 * so the two must keep matching the member values.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ReportNotificationSummaryType")]
    public enum ReportNotificationSummaryType
    {

        /// <summary>
        /// At 0, SUMMARY_TYPE_BATTLE_LOSE is the C# default, so an unassigned field of this type
        /// reads as a lost battle.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_BATTLE_LOSE", Value = 0)]
        SUMMARY_TYPE_BATTLE_LOSE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_BATTLE_WON", Value = 1)]
        SUMMARY_TYPE_BATTLE_WON = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_GATHER_RESOURCE", Value = 2)]
        SUMMARY_TYPE_GATHER_RESOURCE = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_TRANSPORT", Value = 3)]
        SUMMARY_TYPE_TRANSPORT = 3,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_SCOUT", Value = 4)]
        SUMMARY_TYPE_SCOUT = 4,
            
        /// <summary>
        /// The reinforce pair runs WON at 5 then LOSE at 6, the reverse of the battle pair at 0 and
        /// 1, so code cannot derive one pair from the other by the same offset.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_REINFORCE_WON", Value = 5)]
        SUMMARY_TYPE_REINFORCE_WON = 5,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_REINFORCE_LOSE", Value = 6)]
        SUMMARY_TYPE_REINFORCE_LOSE = 6,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_TREASURE", Value = 7)]
        SUMMARY_TYPE_TREASURE = 7,
            
        /// <summary>
        /// The alliance territory pair follows the reinforce order: WIN at 8, LOSE at 9.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_ALLIANCE_TERRITORY_WIN", Value = 8)]
        SUMMARY_TYPE_ALLIANCE_TERRITORY_WIN = 8,
            
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_ALLIANCE_TERRITORY_LOSE", Value = 9)]
        SUMMARY_TYPE_ALLIANCE_TERRITORY_LOSE = 9,
            
        /// <summary>
        /// 10 is the highest value in this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SUMMARY_TYPE_TRANSPORT_TROOP", Value = 10)]
        SUMMARY_TYPE_TRANSPORT_TROOP = 10
    }
}
