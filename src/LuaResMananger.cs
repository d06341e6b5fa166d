using UnityEngine;

/// <summary>
/// What the Lua screens load (bound by Lua_LuaResMananger), by the names ResMgr lists.
/// </summary>
public class LuaResMananger
{
    /// <summary>
    /// A copy of the prefab under parent; null when ResMgr does not have it.
    /// </summary>
    public static GameObject LoadPrefab(string path, GameObject parent)
    {
        GameObject prefab = App.ResMgr.LoadSync<GameObject>(path);
        return prefab == null ? null : NGUITools.AddChild(parent, prefab);
    }

    public static TextAsset LoadTextAsset(string path)
    {
        return App.ResMgr.LoadSync<TextAsset>(path);
    }
}
