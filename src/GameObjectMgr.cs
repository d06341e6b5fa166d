using UnityEngine;

/// <summary>
/// Creates the named objects and components the app's managers live on.
/// </summary>
public class GameObjectMgr
{
    /// <summary>
    /// The first live component of type T, or a new object named after T holding one.
    /// </summary>
    public static T FindOrCreate<T>() where T : Component
    {
        T component = Object.FindObjectOfType<T>();
        if (component == null)
        {
            GameObject go = new GameObject(typeof(T).Name);
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static T CreateComponent<T>(string name, Transform parent) where T : Component
    {
        GameObject go = CreateGo(name, parent);
        return go.AddComponent<T>();
    }

    public static GameObject CreateGo(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }
}
