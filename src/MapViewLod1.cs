/*
 * Keeps the latest known holder camp of each border fortress, keyed by map coordinate;
 * OnFortressWarInfo overwrites entries from each update, and this class never removes any.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// The world map's overview: which camp holds each border fortress.
/// </summary>
public class MapViewLod1 : MonoBehaviour
{
    private Dictionary<Coord, CampType> fortressCamps = new Dictionary<Coord, CampType>();

    public Dictionary<Coord, CampType> FortressCamps
    {
        get { return fortressCamps; }
    }

    public void OnFortressWarInfo(RpFrontierFortressWarfareInfo info)
    {
        if (info == null)
        {
            return;
        }
        foreach (FrontierFortress ff in info.frontierFortress)
        {
            // A later fortress at the same coordinate replaces the earlier camp.
            fortressCamps[new Coord(ff.ffPos.x, ff.ffPos.y)] = ff.takenBy;
        }
    }
}
