/// <summary>
/// The screens whose toggles form an exclusive group of their own (see UiToggleGroupDef).
/// </summary>
public enum UiToggleGroupType
{
    MassTimeSelect = 1,
    AllianceChangeTitle = 2,
}
