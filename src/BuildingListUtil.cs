/// <summary>
/// Helpers of the building list (shared by the equipment list's sorting): the level a row
/// offers to build, and the ordering of a yes/no sort key.
/// </summary>
public static class BuildingListUtil
{
    /// <summary>
    /// The level an upgrade of a building at the given level reaches.
    /// </summary>
    public static int GetNextLevel(uint level)
    {
        return (int)level + 1;
    }

    /// <summary>
    /// Orders true before false: -1 when only a holds, 1 when only b holds, else 0.
    /// </summary>
    public static int CompareBool(bool a, bool b)
    {
        if (a == b)
        {
            return 0;
        }
        return a ? -1 : 1;
    }
}
