/*
 * Render categories, City at zero through Treasure at ten, in declared order.
 */
using UnityEngine;


public enum RenderType
{
    City,
    MapBg,
    AllianceTerritory,
    MapPve,
    MapElitePve,
    Resource,
    SuperResource,
    AllianceBuilding,
    AllianceBoss,
    Stronghold,
    Treasure,
}
