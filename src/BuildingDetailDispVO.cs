/*
 * Plain data for a building detail display: a name and a list of info rows, each with title,
 * detail text, icon and the flags isPercent, isDecrease and isFloat.
 */
using System.Collections.Generic;

public class BuildingDetailDispVO
{
    public string name;
    public List<BuildingDetailDispVO.Info> infos;

    public BuildingDetailDispVO()
    {

    }

    public class Info
    {
        public string title;
        public string detail;
        public string icon;
        public bool isPercent;
        public bool isDecrease;
        public bool isFloat;

        public Info()
        {

        }
    }
}
