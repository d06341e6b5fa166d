/*
 * Holds a coordinate with a color and an alliance flag.
 */
using UnityEngine;

public class CoordWithColor
{
    public Coord coord;
    public Color color;
    public bool isSelfAlliance;

    public CoordWithColor() { }

    public override bool Equals(object other)
    {
        if (other == null || !(other is CoordWithColor))
        {
            return false;
        }
        CoordWithColor o = other as CoordWithColor;
        // Ignores color and the alliance flag, so entries at the same coordinate are equal.
        return coord == o.coord;
    }
}
