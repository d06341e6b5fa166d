/*
 * Declares enums that protobuf-net encodes by each member's integer Value, with each ProtoEnum
 * Name repeating the C# member name as the name protobuf-net reports. The enums share no state and
 * need no order of calls. Because the encoding carries the number, a member's Value must stay
 * fixed once data is stored or exchanged. Renaming only the C# identifier leaves the encoded bytes
 * unchanged.
 */
namespace proto_structs
{
    /// <summary>
    /// No member has Value 0, so a field of this type left at default holds 0, which names no
    /// member. The numbers do not follow the order unfinished, completed, claimed: UNFINISHED is 3,
    /// so a check such as status &lt; CLAIMED matches only COMPLTED (1) and never UNFINISHED.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ContinuousRechargeQuestStatus")]
    public enum ContinuousRechargeQuestStatus
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"CONTINUOUS_RECHARGE_STATUS_COMPLTED", Value=1)]
        CONTINUOUS_RECHARGE_STATUS_COMPLTED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CONTINUOUS_RECHARGE_STATUS_CLAIMED", Value=2)]
        CONTINUOUS_RECHARGE_STATUS_CLAIMED = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CONTINUOUS_RECHARGE_STATUS_UNFINISHED", Value=3)]
        CONTINUOUS_RECHARGE_STATUS_UNFINISHED = 3
    }
    
    /// <summary>
    /// NONE takes 0, so a zero-initialized field of this type reads as NONE rather than as an
    /// undefined value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyKingdomQuestRefreshType")]
    public enum DailyKingdomQuestRefreshType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_NONE", Value=0)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_DAILY", Value=1)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_DAILY = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_NORMAL", Value=2)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_NORMAL = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_ADV", Value=3)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_ADV = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_AFTER_CLAIMED", Value=4)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_AFTER_CLAIMED = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_REFRESH_TYPE_FREE", Value=5)]
        DAILY_KINGDOM_QUEST_REFRESH_TYPE_FREE = 5
    }
    
    /// <summary>
    /// Numbered differently from DailyQuestStatus: here UNFINISHED is 1 and CLAIMED is 3. A plain
    /// cast between the two types mismatches members. For example, DailyQuestStatus.STATUS_CLAIMED
    /// (2) cast to this type becomes DAILY_KINGDOM_QUEST_STATUS_COMPLETED, so converting needs a
    /// member-by-member mapping.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyKingdomQuestStatus")]
    public enum DailyKingdomQuestStatus
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_STATUS_NONE", Value=0)]
        DAILY_KINGDOM_QUEST_STATUS_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_STATUS_UNFINISHED", Value=1)]
        DAILY_KINGDOM_QUEST_STATUS_UNFINISHED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_STATUS_COMPLETED", Value=2)]
        DAILY_KINGDOM_QUEST_STATUS_COMPLETED = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_STATUS_CLAIMED", Value=3)]
        DAILY_KINGDOM_QUEST_STATUS_CLAIMED = 3,

        /// <summary>
        /// UNFINISHED, COMPLETED and CLAIMED rise from 1 to 3, but WAITING sits above them at 4. A
        /// range check such as status &gt;= COMPLETED therefore also matches WAITING.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"DAILY_KINGDOM_QUEST_STATUS_WAITING", Value=4)]
        DAILY_KINGDOM_QUEST_STATUS_WAITING = 4
    }
    
    /// <summary>
    /// Uses the same numbers as ContinuousRechargeQuestStatus and GrowthFundQuestStatus (COMPLTED
    /// 1, CLAIMED 2, UNFINISHED 3). A value cast between these three keeps its meaning, though each
    /// remains its own type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DailyQuestStatus")]
    public enum DailyQuestStatus
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"STATUS_COMPLTED", Value=1)]
        STATUS_COMPLTED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"STATUS_CLAIMED", Value=2)]
        STATUS_CLAIMED = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"STATUS_UNFINISHED", Value=3)]
        STATUS_UNFINISHED = 3
    }
    
    /// <summary>
    /// DONATE_TODAY is 0, so a field of this type left unset reads as DONATE_TODAY.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DonateListType")]
    public enum DonateListType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"DONATE_TODAY", Value=0)]
        DONATE_TODAY = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"DONATE_HISTORY", Value=1)]
        DONATE_HISTORY = 1
    }
    
    /// <summary>
    /// Positions run from 1 to 4 with no zero member. An array indexed directly by position needs
    /// length 5, or the value must be reduced by one first.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EquipmentPostion")]
    public enum EquipmentPostion
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"HELMET", Value=1)]
        HELMET = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ARMOR", Value=2)]
        ARMOR = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"WEAPON", Value=3)]
        WEAPON = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"SHOE", Value=4)]
        SHOE = 4
    }
    
    /// <summary>
    /// Values rise from 1 to 5 in declaration order, Green through Red, and 0 is not a member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EquipmentQuality")]
    public enum EquipmentQuality
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"Green", Value=1)]
        Green = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Blue", Value=2)]
        Blue = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Purple", Value=3)]
        Purple = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Orange", Value=4)]
        Orange = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"Red", Value=5)]
        Red = 5
    }
    
    /// <summary>
    /// BATTLE is 0, so it is the value a field of this type holds when left at default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"FFortressLogType")]
    public enum FFortressLogType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"BATTLE", Value=0)]
        BATTLE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_SIDE", Value=1)]
        CHANGE_SIDE = 1
    }
    
    /// <summary>
    /// NOT_EXISTS is 0, so a field left at default reads as NOT_EXISTS rather than NOT_CLAIMED.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"FirstRechargeStatusType")]
    public enum FirstRechargeStatusType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"NOT_EXISTS", Value=0)]
        NOT_EXISTS = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"NOT_CLAIMED", Value=1)]
        NOT_CLAIMED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CLAIMED", Value=2)]
        CLAIMED = 2
    }
    
    /// <summary>
    /// No member has Value 0, so a field of this type left at default holds 0, which is neither
    /// MALE nor FEMALE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"GenderType")]
    public enum GenderType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"MALE", Value=1)]
        MALE = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"FEMALE", Value=2)]
        FEMALE = 2
    }
    
    /// <summary>
    /// Numbered like ContinuousRechargeQuestStatus: UNFINISHED has the highest value, 3, so a
    /// less-than comparison against CLAIMED selects only the completed member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"GrowthFundQuestStatus")]
    public enum GrowthFundQuestStatus
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"GROWTHFUND_STATUS_COMPLTED", Value=1)]
        GROWTHFUND_STATUS_COMPLTED = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GROWTHFUND_STATUS_CLAIMED", Value=2)]
        GROWTHFUND_STATUS_CLAIMED = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"GROWTHFUND_STATUS_UNFINISHED", Value=3)]
        GROWTHFUND_STATUS_UNFINISHED = 3
    }
    
    /// <summary>
    /// Values start at 1 and 0 is not a member, so a default field of this type names no reward
    /// type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"IdleRewardType")]
    public enum IdleRewardType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"R_LOGIN", Value=1)]
        R_LOGIN = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"R_CLICK", Value=2)]
        R_CLICK = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"R_CHALLENGE_MISSION", Value=3)]
        R_CHALLENGE_MISSION = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"R_BUY_OFFLINE", Value=4)]
        R_BUY_OFFLINE = 4
    }
}
