/*
 * Holds the counts for one troop type and level, and derives its localized name key and texture
 * name from the name and level.
 */
using System;

public class TroopVO
{
    public TroopProxy.TroopType troopType;
    public string troopName;
    public int troopLevel;
    public ulong ownCount;
    public ulong inTeamCount;

    public string showName
    {
        get
        {
            return DI18n.T(string.Concat("troop.", troopName, "_", troopLevel, ".name"));
        }
    }
    public string textureName
    {
        get
        {
            return troopName + "_" + troopLevel;
        }
    }

    /// <summary>
    /// Sorts higher levels first, then by troopType in ascending order, so level 5 comes before
    /// level 3.
    /// </summary>
    public static int CompareTroopByLevel(TroopVO a, TroopVO b)
    {
        int level = a.troopLevel.CompareTo(b.troopLevel);
        if (level != 0)
            return -level;
        else
            return a.troopType.CompareTo(b.troopType);
    }
}
