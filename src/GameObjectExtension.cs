using UnityEngine;

/// <summary>
/// Shorthands on GameObject.
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// The object's component of type T, added first if it has none.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Puts the object and everything under it on the given layer.
    /// </summary>
    public static void SetLayerRec(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            SetLayerRec(child.gameObject, layer);
        }
    }
}
