
/*
 * Protobuf-net enum of three level quest states, numbered 1 to 3; no member is 0, so the C#
 * default matches none of them.
 */
namespace proto_structs
{
    [ProtoBuf.ProtoContractAttribute(Name = @"UpgradeLevelQuestStatus")]
    public enum UpgradeLevelQuestStatus
    {

        /// <summary>
        /// UNFINISHED has the highest value, 3, so ranking these by integer puts it above COMPLTED
        /// and CLAIMED.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LEVEL_QUEST_STATUS_COMPLTED", Value = 1)]
        LEVEL_QUEST_STATUS_COMPLTED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name = @"LEVEL_QUEST_STATUS_CLAIMED", Value = 2)]
        LEVEL_QUEST_STATUS_CLAIMED = 2,
            
        [global::ProtoBuf.ProtoEnum(Name = @"LEVEL_QUEST_STATUS_UNFINISHED", Value = 3)]
        LEVEL_QUEST_STATUS_UNFINISHED = 3
    }
}
