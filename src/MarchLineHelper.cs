using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Geometry of march routes on the ground plane: rounding the corners and building the flat
/// strip mesh that draws a route.
/// </summary>
public static class MarchLineHelper
{
    /// <summary>
    /// Rounds each inner corner: the corner is replaced by points on a quadratic curve that
    /// starts and ends radius before and after it (at most half of each leg), segments points
    /// per corner. The end points stay.
    /// </summary>
    public static Vector3[] Smooth(Vector3[] corners, float radius, int segments)
    {
        if (corners == null || corners.Length < 3)
        {
            return corners == null ? new Vector3[0] : (Vector3[])corners.Clone();
        }
        var result = new List<Vector3>();
        result.Add(corners[0]);
        for (int i = 1; i < corners.Length - 1; i++)
        {
            Vector3 prev = corners[i - 1];
            Vector3 cur = corners[i];
            Vector3 next = corners[i + 1];
            Vector3 inDir = cur - prev;
            Vector3 outDir = next - cur;
            float rIn = Mathf.Min(radius, inDir.magnitude * 0.5f);
            float rOut = Mathf.Min(radius, outDir.magnitude * 0.5f);
            Vector3 a = cur - inDir.normalized * rIn;
            Vector3 b = cur + outDir.normalized * rOut;
            for (int s = 0; s <= segments; s++)
            {
                float t = (float)s / segments;
                Vector3 p = (1 - t) * (1 - t) * a + 2 * (1 - t) * t * cur + t * t * b;
                result.Add(p);
            }
        }
        result.Add(corners[corners.Length - 1]);
        return result.ToArray();
    }

    /// <summary>
    /// A strip width wide along the whole route, lying on the ground; u runs along the route in
    /// world units so a tiled texture keeps its size.
    /// </summary>
    public static Mesh CreateLineMesh(Vector3[] corners, float width)
    {
        return CreateStrip(corners, width, false);
    }

    /// <summary>
    /// The same strip cut into dashes: every other piece between two route points is left out.
    /// </summary>
    public static Mesh CreateLineMeshShort(Vector3[] corners, float width)
    {
        return CreateStrip(corners, width, true);
    }

    static Mesh CreateStrip(Vector3[] corners, float width, bool dashed)
    {
        var vertices = new List<Vector3>();
        var uvs = new List<Vector2>();
        var triangles = new List<int>();
        float half = width * 0.5f;
        float u = 0f;
        for (int i = 0; corners != null && i + 1 < corners.Length; i++)
        {
            Vector3 a = corners[i];
            Vector3 b = corners[i + 1];
            Vector3 dir = b - a;
            float len = dir.magnitude;
            if (dashed && i % 2 == 1 || len <= 0f)
            {
                u += len;
                continue;
            }
            Vector3 side = new Vector3(-dir.z, 0f, dir.x).normalized * half;
            int start = vertices.Count;
            vertices.Add(a - side);
            vertices.Add(a + side);
            vertices.Add(b + side);
            vertices.Add(b - side);
            uvs.Add(new Vector2(u, 0f));
            uvs.Add(new Vector2(u, 1f));
            uvs.Add(new Vector2(u + len, 1f));
            uvs.Add(new Vector2(u + len, 0f));
            triangles.Add(start);
            triangles.Add(start + 1);
            triangles.Add(start + 2);
            triangles.Add(start + 2);
            triangles.Add(start + 3);
            triangles.Add(start);
            u += len;
        }
        var mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateBounds();
        return mesh;
    }
}
