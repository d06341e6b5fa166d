/*
 * Stores a super resource's type, level and tile position, and computes its two attachment tiles
 * in row y-1.
 */
using UnityEngine;

using proto_structs;

public class MapSuperResource
{
    public int resource_type;
    public int tile_level;
    public int x_coordinate;
    public int y_coordinate;

    //return attc1(left)、attc2(right) coord with give maincoord
    public static void GetSuperResourceAttachmentCoord(Coord mianc, out Coord attc1, out Coord attc2)
    {
        // Odd y takes x-1 and x, otherwise x and x+1; e.g. (5,3) gives (4,2),(5,2).
        if (mianc.y % 2 == 1)//y为奇数
        {
            attc1.x = mianc.x - 1;
            attc1.y = mianc.y - 1;
            attc2.x = mianc.x;
            attc2.y = mianc.y - 1;
        }
        else
        {
            attc1.x = mianc.x;
            attc1.y = mianc.y - 1;
            attc2.x = mianc.x + 1;
            attc2.y = mianc.y - 1;
        }
    }
}
