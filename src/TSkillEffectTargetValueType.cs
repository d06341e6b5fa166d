/// <summary>
/// How a skill effect's value (general_skill_effect.value_type) is read: 0 is a percentage
/// stored as a fraction (shown times 100), as the equipment screens show a value type of 0.
/// </summary>
public enum TSkillEffectTargetValueType
{
    Percent = 0,
}
