using UnityEngine;

/// <summary>
/// Shorthands on Transform: set one coordinate of the local position, keeping the other two;
/// reset the local placement.
/// </summary>
public static class TransformExtension
{
    public static void SetLocalX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLocalY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    public static void SetLocalZ(this Transform t, float z)
    {
        Vector3 p = t.localPosition;
        p.z = z;
        t.localPosition = p;
    }

    /// <summary>
    /// Back to the parent's origin: no offset, no rotation, scale one.
    /// </summary>
    public static void Reset(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
