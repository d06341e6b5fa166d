/*
 * Scene click kinds, with None at zero as the default value.
 */
using UnityEngine;

public enum SceneClickType
{
    None = 0,
    PvpAndPveTile,
    OpenSpace,
    CityBuildingDonotPopupCityInfo,
    CityBuilding,
}
