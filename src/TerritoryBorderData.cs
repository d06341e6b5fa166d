/*
 * Builds border segments along hex tile edges in world space and chains them into an ordered path.
 * `AddBorder` places each segment from a tile coordinate and two corner indices, also storing it
 * relative to the origin of its 16×16 tile block. `SortBorder` links segments end to start into
 * `borderSortedData` and raises `dirtyFlag` for whatever redraws the border. `ClearAll` empties
 * only the raw segments; the sorted list stays until the next sort.
 */
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class TerritoryBorderData
{
    public const float Sqrt3 = 1.7320508f;
    private Color _borderColor  = new Color(0, 1, 0, 0.5f);

    public Color BorderColor
    {
        get
        {
            return  _borderColor ;
        }
        set
        {
            _borderColor = value;
        }
    }

    private List<BorderData> borderPointList = new List<BorderData>();

    public List<BorderData> borderSortedData = new List<BorderData>();
    public bool dirtyFlag { get; set; } 

    public void ClearAll()
    {
        borderPointList.Clear();
    }

    public void AddBorder(Coord pos, int pointAIndex, int pointBIndex)
    {
        // The color is copied from `BorderColor` at add time, so later changes affect only new
        // segments.
        BorderData borderData = new BorderData();
        // Hexes have radius 1: columns are √3 apart, rows 1.5 apart, and the center sits half a
        // hex in from the tile corner.
        float hWidth = 0.8660254f;
        float hHeight = 1f;
        float halfW = Sqrt3;
        float halfH = 1.5f;
        Vector3 centerPos = new Vector3(pos.x * halfW + hWidth, 0, pos.y * halfH + hHeight);
        // Even rows shift half a column right. For tile (2,4), x = 2·1.732 + 0.866 + 0.866 ≈ 5.196
        // and z = 4·1.5 + 1 = 7.
        if ((pos.y & 0x01) == 0)
        {
            centerPos.x += halfW * 0.5f;
        }
        borderData.pointA = centerPos + _hexVertices[pointAIndex];
        borderData.pointB = centerPos + _hexVertices[pointBIndex];
        borderData.blockId = MapBlockData.TileCoord2BlockId(pos.x, pos.y);

        borderData.center = centerPos;
        // The direction runs from the edge midpoint toward the tile center, so it points inward
        // across the border.
        borderData.dir = (centerPos - (borderData.pointB + borderData.pointA) / 2).normalized;

        //block matrix
        Coord blockPos = new Coord(0, 0);
        // Integer division snaps to the block's first tile, for example x = 37 becomes 32.
        blockPos.x = (pos.x / 16) * 16;
        blockPos.y = (pos.y / 16) * 16;
        Vector3 localPos = new Vector3(blockPos.x * halfW, 0, blockPos.y * halfH);
        borderData.localPointA = borderData.pointA - localPos;
        borderData.localPointB = borderData.pointB - localPos;
        borderData.color = BorderColor;
        borderPointList.Add(borderData);
    }

    /// <summary>
    /// The six corners of a radius-1 hex around its center: index 0 lies at −z and index 3 at +z.
    /// </summary>
    static Vector3[] _hexVertices = {
    new Vector3(0, 0, -1), 
    new Vector3(-0.8660254f, 0, -0.5f),
    new Vector3(-0.8660254f, 0, 0.5f), 
    new Vector3(0, 0, 1) , 
    new Vector3(0.8660254f, 0, 0.5f) , 
    new Vector3(0.8660254f, 0, -0.5f) 
    };
    private bool IsBoderExist(Vector3 point, List<BorderData> borderSortedData, out int borderIndex)
    {
        borderIndex = -1;
        for (int i = 0; i < borderSortedData.Count; i++)
        {
            BorderData border = borderSortedData[i];
            if (IsTwoPointOverlap(border.pointA, point) || IsTwoPointOverlap(border.pointB, point))
            {
                borderIndex = i;
                return true;
            }
        }
        return false;
    }
    public static bool IsTwoPointOverlap(Vector3 pointA, Vector3 pointB)
    {
        // The tolerance is compared with the squared distance, so points closer than about 0.0316
        // count as the same.
        float errV = 0.001f; // 边线重叠误差
        return ((pointA - pointB).sqrMagnitude < errV);
    }
    public void SortBorder()
    {
        this.dirtyFlag = true;
        borderSortedData.Clear();

        // A copy is consumed, so the raw segments stay available for a later re-sort.
        List<BorderData> borderPointListCopy = new List<BorderData>();
        borderPointListCopy.AddRange(borderPointList);
        // Starting at the origin usually matches nothing, so the first raw segment normally opens
        // the chain.
        Vector3 startPoint = Vector3.zero;
        BorderData find = null;
        while (borderPointListCopy.Count > 0)
        {
            int removeIndex;
            find = null;
            removeIndex = -1;
            for (int i = 0; i < borderPointListCopy.Count; i++)
            {
                if (IsTwoPointOverlap(borderPointListCopy[i].pointA, startPoint))
                {
                    find = borderPointListCopy[i];
                    removeIndex = i;
                    break;
                }
            }

            // When no segment starts where the last one ended, the chain is broken and a new run
            // begins with the first remaining segment. Each pass removes exactly one segment, so
            // the loop ends.
            if (find == null)
            {
                borderSortedData.Add(borderPointListCopy[0]);
                startPoint = borderPointListCopy[0].pointB;
                borderPointListCopy.RemoveAt(0);
            }
            else
            {
                borderSortedData.Add(find);
                startPoint = find.pointB;
                borderPointListCopy.RemoveAt(removeIndex);
            }
        }
    }
}
