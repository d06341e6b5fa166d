using UnityEngine;

/// <summary>
/// Shorthands on the engine's vectors.
/// </summary>
public static class VectorExtension
{
    /// <summary>
    /// The x and y of a vector (a screen point without its depth).
    /// </summary>
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}
