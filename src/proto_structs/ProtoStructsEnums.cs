/*
 * Declares the integer-valued enums that protobuf-net uses in message fields about items, mail,
 * marches and player-info operations. The ProtoContract name on each enum and the ProtoEnum name
 * on each member tie them to a shared schema. The ProtoEnum value on each member equals its C#
 * value, and that integer is what the serializer writes to the wire. No enum here has a member for
 * 0, so default(T) for any of them is a value with no name.
 */
using ProtoBuf;

namespace proto_structs
{
    /// <summary>
    /// Item kinds are numbered 1 to 18 with no gaps. A new kind needs a fresh number, because a
    /// reused or shifted number would be read by the other side as a different item type. If the C#
    /// value and the ProtoEnum value are changed, they must be changed together.
    /// </summary>
    [ProtoContract(Name = @"ItemType")]
    public enum ItemType
    {
        [ProtoEnum(Name = @"ITEM_NORMAL", Value = 1)]
        ITEM_NORMAL = 1,
        [ProtoEnum(Name = @"ITEM_GENERAL", Value = 2)]
        ITEM_GENERAL = 2,
        [ProtoEnum(Name = @"ITEM_GENERAL_FRAGMENTS", Value = 3)]
        ITEM_GENERAL_FRAGMENTS = 3,
        [ProtoEnum(Name = @"ITEM_FOOD", Value = 4)]
        ITEM_FOOD = 4,
        [ProtoEnum(Name = @"ITEM_WOOD", Value = 5)]
        ITEM_WOOD = 5,
        [ProtoEnum(Name = @"ITEM_SILVER", Value = 6)]
        ITEM_SILVER = 6,
        [ProtoEnum(Name = @"ITEM_GOLD", Value = 7)]
        ITEM_GOLD = 7,
        [ProtoEnum(Name = @"ITEM_GENERAL_EXP", Value = 8)]
        ITEM_GENERAL_EXP = 8,
        [ProtoEnum(Name = @"ITEM_GENERAL_GROWTH_POINT", Value = 9)]
        ITEM_GENERAL_GROWTH_POINT = 9,
        [ProtoEnum(Name = @"ITEM_GENERAL_EXPLOIT", Value = 10)]
        ITEM_GENERAL_EXPLOIT = 10,
        [ProtoEnum(Name = @"ITEM_VIP_EXP", Value = 11)]
        ITEM_VIP_EXP = 11,
        [ProtoEnum(Name = @"ITEM_ALLIANCE_CONTRIBUTION", Value = 12)]
        ITEM_ALLIANCE_CONTRIBUTION = 12,
        [ProtoEnum(Name = @"ITEM_TREASURE", Value = 13)]
        ITEM_TREASURE = 13,
        [ProtoEnum(Name = @"ITEM_GLORY", Value = 14)]
        ITEM_GLORY = 14,
        [ProtoEnum(Name = @"ITEM_EQUIPMENT", Value = 15)]
        ITEM_EQUIPMENT = 15,
        [ProtoEnum(Name = @"ITEM_EQUIPMENT_FRAGMENT", Value = 16)]
        ITEM_EQUIPMENT_FRAGMENT = 16,
        [ProtoEnum(Name = @"ITEM_ARENA_SCORE", Value = 17)]
        ITEM_ARENA_SCORE = 17,
        [ProtoEnum(Name = @"ITEM_PLAYER_EXP", Value = 18)]
        ITEM_PLAYER_EXP = 18
    }

    /// <summary>
    /// Recipient scope for a mail is one of three values: a single player (1), an alliance (2) or
    /// the whole realm (3).
    /// </summary>
    [ProtoContract(Name = @"MailRecipientType")]
    public enum MailRecipientType
    {
        [ProtoEnum(Name = @"PLAYER", Value = 1)]
        PLAYER = 1,
        [ProtoEnum(Name = @"ALLIANCE", Value = 2)]
        ALLIANCE = 2,
        [ProtoEnum(Name = @"REALM", Value = 3)]
        REALM = 3
    }

    /// <summary>
    /// Mail kinds cover player, system and alliance mail as well as several report types. PVP and
    /// PVE battle reports are separate values (3 and 10). Because the wire name comes from the
    /// ProtoEnum Name, renaming only the C# member leaves serialized names unchanged.
    /// </summary>
    [ProtoContract(Name = @"MailType")]
    public enum MailType
    {
        [ProtoEnum(Name = @"PLAYER_MAIL", Value = 1)]
        PLAYER_MAIL = 1,
        [ProtoEnum(Name = @"SYSTEM_MAIL", Value = 2)]
        SYSTEM_MAIL = 2,
        [ProtoEnum(Name = @"PVP_BATTLE_REPORT", Value = 3)]
        PVP_BATTLE_REPORT = 3,
        [ProtoEnum(Name = @"GATHER_REPORT", Value = 4)]
        GATHER_REPORT = 4,
        [ProtoEnum(Name = @"TRANSPORT_REPORT", Value = 5)]
        TRANSPORT_REPORT = 5,
        [ProtoEnum(Name = @"ALLIANCE_MAIL", Value = 6)]
        ALLIANCE_MAIL = 6,
        [ProtoEnum(Name = @"SPY_MAIL", Value = 7)]
        SPY_MAIL = 7,
        [ProtoEnum(Name = @"REINFORCE", Value = 8)]
        REINFORCE = 8,
        [ProtoEnum(Name = @"SPYED_MAIL", Value = 9)]
        SPYED_MAIL = 9,
        [ProtoEnum(Name = @"PVE_BATTLE_REPORT", Value = 10)]
        PVE_BATTLE_REPORT = 10,
        [ProtoEnum(Name = @"TREASURE_REPORT", Value = 11)]
        TREASURE_REPORT = 11,
        [ProtoEnum(Name = @"TRANS_TROOP_REPORT", Value = 12)]
        TRANS_TROOP_REPORT = 12
    }

    /// <summary>
    /// March kinds are numbered 1 to 14. The serializer sends only the number, so values already in
    /// use must keep their numbers. New kinds should be appended with new values.
    /// </summary>
    [ProtoContract(Name = @"MarchType")]
    public enum MarchType
    {
        [ProtoEnum(Name = @"ATTACK_MARCH", Value = 1)]
        ATTACK_MARCH = 1,
        [ProtoEnum(Name = @"SPY_MARCH", Value = 2)]
        SPY_MARCH = 2,
        [ProtoEnum(Name = @"MINING_MARCH", Value = 3)]
        MINING_MARCH = 3,
        [ProtoEnum(Name = @"TRANSPORT_MARCH", Value = 4)]
        TRANSPORT_MARCH = 4,
        [ProtoEnum(Name = @"REINFORCE_MARCH", Value = 5)]
        REINFORCE_MARCH = 5,
        [ProtoEnum(Name = @"CITYWALL_TILE_MARCH", Value = 6)]
        CITYWALL_TILE_MARCH = 6,
        [ProtoEnum(Name = @"CITYWALL_BUFF_MARCH", Value = 7)]
        CITYWALL_BUFF_MARCH = 7,
        [ProtoEnum(Name = @"FRONTIER_FORTRESS_MARCH", Value = 8)]
        FRONTIER_FORTRESS_MARCH = 8,
        [ProtoEnum(Name = @"BOSS_SUMMON_MARCH", Value = 9)]
        BOSS_SUMMON_MARCH = 9,
        [ProtoEnum(Name = @"TREASURE_MARCH", Value = 10)]
        TREASURE_MARCH = 10,
        [ProtoEnum(Name = @"MASS_MARCH", Value = 11)]
        MASS_MARCH = 11,
        [ProtoEnum(Name = @"ALLIANCE_TERRITORY_MARCH", Value = 12)]
        ALLIANCE_TERRITORY_MARCH = 12,
        [ProtoEnum(Name = @"ALLIANCE_TERRITORY_TRANS_TROOP_MARCH", Value = 13)]
        ALLIANCE_TERRITORY_TRANS_TROOP_MARCH = 13,
        [ProtoEnum(Name = @"PVE_BOSS", Value = 14)]
        PVE_BOSS = 14
    }

    /// <summary>
    /// Player-info operations are two change requests (1 and 2) and a name check (3). As in the
    /// other enums, 0 has no member, so code that reads this field should not treat 0 as a valid
    /// operation.
    /// </summary>
    [ProtoContract(Name = @"PlayerInfoOperationType")]
    public enum PlayerInfoOperationType
    {
        [ProtoEnum(Name = @"CHANGE_PLAYER_NAME", Value = 1)]
        CHANGE_PLAYER_NAME = 1,
        [ProtoEnum(Name = @"CHANGE_PLAYER_ICON", Value = 2)]
        CHANGE_PLAYER_ICON = 2,
        [ProtoEnum(Name = @"CHECK_PLAYER_NAME", Value = 3)]
        CHECK_PLAYER_NAME = 3
    }

}
