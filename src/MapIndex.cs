using UnityEngine;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// used to record map index and map building positions.
/// </summary>
public class MapIndex
{
    /// <summary>
    /// Each camp maps to one tile coordinate; camp2Regions below is keyed by string instead.
    /// </summary>
    public Dictionary<CampType, Coord> camp2WayPoint;
    public Dictionary<CampType, Coord> camp2LeftStronghold;

    /// <summary>
    /// record each camp's buildable region, region is just a rect
    /// </summary>
    public Dictionary<string, Rect> camp2Regions;

    public class Bound
    {

        public Bound()
        {

        }
    }
}
