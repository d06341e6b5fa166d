/*
 * Cuts a list of polygons into triangles and quads and writes them into the buffers that
 * TriangleSprite fills. The add and clear methods change the stored polygons and flag the widget
 * for a refill. On fill, FillPolygon repeatedly takes three or four consecutive corners that turn
 * the allowed way, emits them, removes the inner corners and recurses on what is left.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class PolygonSprite : TriangleSprite
{
    /// <summary>
    /// The caller's list objects are kept by reference, so editing one after adding it changes the
    /// shape without a call to MarkAsChanged.
    /// </summary>
    private List<List<Vector2>> _polygons = new List<List<Vector2>>();

    public void AddPolygon(List<Vector2> polygon)
    {
        _polygons.Add(polygon);
        MarkAsChanged();
    }

    public void Clear()
    {
        _polygons.Clear();
        MarkAsChanged();
    }

    public void ClearAndAddPolygon(List<Vector2> polygon)
    {
        _polygons.Clear();
        _polygons.Add(polygon);
        MarkAsChanged();
    }

    /// <summary>
    /// Returns true when the z part of the cross product of edges p1→p2 and p2→p3 is positive. For
    /// (0,0),(1,0),(1,1) C is 1, so the result is true. Collinear points give 0 and do not count as
    /// reflex.
    /// </summary>
    private bool IsReflexAngle(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        Vector2 line1 = p2 - p1;
        Vector2 line2 = p3 - p2;
        float C = line1.x * line2.y - line2.x * line1.y;
        return (C > 0);
    }

    public override void FillTriangles(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        FillPolygons(verts, uvs, cols);
    }

    private void FillPolygons(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        foreach (var polygon in _polygons)
        {
            FillPolygon(verts, uvs, cols, polygon);
        }
    }

    /// <summary>
    /// Caps how often FillPolygon shifts its starting corner while looking for a non-reflex triple.
    /// After 11 shifts it goes on with the current triple anyway.
    /// </summary>
    private static int MAX_COMPLEX_FACTOR = 10;

    /// <summary>
    /// Wraps positions past the end, so with 5 indices position 6 reads indices[1].
    /// </summary>
    private int GetNextIndex(BetterList<int> indices, int idx)
    {
        if (idx >= indices.size)
        {
            idx = idx % indices.size;
        }
        return indices[idx];
    }

    private void FillPolygon(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, List<Vector2> polygon, BetterList<int> indices = null)
    {
        if (polygon.Count < 3 || (indices != null && indices.size < 3))
        {
            return;
        }
        // create
        if (indices == null)
        {
            indices = new BetterList<int>();
            for (int i = 0; i < polygon.Count; i++)
            {
                indices.Add(i);
            }
        }
        
        int startIdx = 0;
        int idx1 = indices[0];
        int idx2 = indices[1];
        int idx3 = indices[2];
        int idx4 = -1;

        int complexTimes = 0;
        // Slides the window one corner at a time until the turn at idx2 is not reflex or the cap
        // is reached.
        while (IsReflexAngle(polygon[idx1], polygon[idx2], polygon[idx3]))
        {
            startIdx++;
            idx1 = GetNextIndex(indices, startIdx + 0);
            idx2 = GetNextIndex(indices, startIdx + 1);
            idx3 = GetNextIndex(indices, startIdx + 2);
            complexTimes++;
            if (complexTimes > MAX_COMPLEX_FACTOR)
            {
                break;
            }
        }

        idx4 = GetNextIndex(indices, startIdx + 3);

        if (indices.size == 3)
        {
            FillTriangle(verts, uvs, cols, polygon[idx1], polygon[idx2], polygon[idx3]);
        }
        else if (!IsReflexAngle(polygon[idx2], polygon[idx3], polygon[idx4]))
        {
            FillQuard(verts, uvs, cols, polygon[idx1], polygon[idx2], polygon[idx3], polygon[idx4]);
            if (indices.size > 4)
            {
                // Remove drops entries by value; the values are polygon indices and are distinct
                // within the list.
                indices.Remove(idx2);
                indices.Remove(idx3);
                FillPolygon(verts, uvs, cols, polygon, indices);
            }
        }
        else
        {
            FillTriangle(verts, uvs, cols, polygon[idx1], polygon[idx2], polygon[idx3]);
            indices.Remove(idx2);
            FillPolygon(verts, uvs, cols, polygon, indices);
        }
    }
}
