/// <summary>
/// The UIToggle group numbers of the screens named in UiToggleGroupType: numbered from
/// GROUP_BASE on, clear of the small numbers that screens set by hand (2, 3, 5, 98).
/// </summary>
public static class UiToggleGroupDef
{
    public const int GROUP_BASE = 1000;

    public static int getUiToggleGroup(UiToggleGroupType type)
    {
        return GROUP_BASE + (int)type;
    }
}
