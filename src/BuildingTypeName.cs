/*
 * Maps each BuildingType value except BuildingTypeCount to its enum name once, in the static
 * constructor, so Get becomes a dictionary lookup that returns an empty string for unknown values.
 */
using System;
using System.Collections.Generic;

public static class BuildingTypeName
{
    static Dictionary<int, string> nameDic;
    static BuildingTypeName()
    {
        nameDic = new Dictionary<int, string>();
        var lst = Enum.GetValues(typeof(BuildingType));
        foreach (var item in lst)
        {
            if (!item.Equals(BuildingType.BuildingTypeCount))
            {
                nameDic[(int)item] = item.ToString();
            }
        }
    }
    public static string Get(BuildingType type)
    {
        var val = (int)type;
        if (nameDic.ContainsKey(val))
        {
            return nameDic[val];
        }
        return string.Empty;
    }
}
