/// <summary>
/// Codes of a general skill's effect as the skill tables give them (SkillGDSProxy casts the
/// table integers to these). Effect codes and the troop filter use the numbers of
/// BuffDataProxy's attribute and target mappings.
/// </summary>
public class SkillFinalInfoDef
{
    public enum EffectCode
    {
        INCREATE_ATK = 1,
        INCREATE_DEF = 2,
        INCREATE_HP = 3,
        INCREATE_MOVE_SPEED = 4,
        INCREATE_ATK_SPEED = 5,
        INCREATE_ATK_RANGE = 6,
        INCREATE_HIT = 10,
        INCREATE_DODGE = 11,
        INCREATE_CRIT = 12,
        INCREATE_IMPALE = 13,
    }

    /// <summary>
    /// When the effect applies (BuffDataProxy's condition mapping: 1 siege, 3 PvE, 4 resource).
    /// </summary>
    public enum TriggerCondition
    {
        ALL = 0,
        CITY_PVP_ATTACK = 1,
        PVE_ATTACK = 3,
        RESOURCE_PVP = 4,
    }

    public enum TroopTypeFilter
    {
        UNKNOWN = 0,
        INFANTRY = 1,
        PIKEMAN = 2,
        CAVALRY = 3,
        ARCHER = 4,
    }

    public enum TargetType
    {
        SELF_SQUAD = 1,
        SELF_ALL_SQUAD = 2,
    }

    public enum TriggerStage
    {
        BEFORE_BATTLE = 1,
    }

    /// <summary>
    /// How the effect's value reads; 0 is a fraction shown as a percentage (GeneralSkillItem,
    /// EquipmentDetailAttrItem).
    /// </summary>
    public enum ValueType
    {
        FILTER_ADD = 1,
        Percentage = 0,
    }
}
