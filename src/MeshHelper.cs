using UnityEngine;

/// <summary>
/// Builds simple meshes in code.
/// </summary>
public static class MeshHelper
{
    // Segments of a full circle.
    private const int FULL_SEGMENTS = 64;

    /// <summary>
    /// A fan (pie slice) in the XY plane around the origin: fillRate (0..1) of a circle of the
    /// given radius, from straight up, clockwise. Vertex 0 is the centre; the UVs map the circle
    /// onto a square uvWidth wide around uvCenter.
    /// </summary>
    public static void CreateFan(float radius, float fillRate, Vector2 uvCenter, float uvWidth,
                                 out Vector3[] vertices, out Vector2[] uvs, out int[] triangles)
    {
        fillRate = Mathf.Clamp01(fillRate);
        int segments = Mathf.CeilToInt(FULL_SEGMENTS * fillRate);
        float sweep = fillRate * 2f * Mathf.PI;

        vertices = new Vector3[segments + 2];
        uvs = new Vector2[segments + 2];
        triangles = new int[segments * 3];

        vertices[0] = Vector3.zero;
        uvs[0] = uvCenter;
        for (int i = 0; i <= segments; i++)
        {
            float angle = segments == 0 ? 0f : sweep * i / segments;
            Vector2 dir = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle));
            vertices[i + 1] = new Vector3(dir.x * radius, dir.y * radius, 0f);
            uvs[i + 1] = uvCenter + dir * (uvWidth / 2f);
        }
        for (int i = 0; i < segments; i++)
        {
            triangles[i * 3] = 0;
            triangles[i * 3 + 1] = i + 1;
            triangles[i * 3 + 2] = i + 2;
        }
    }
}
