using UnityEngine;

/// <summary>
/// Hands out map objects by prefab name: a pooled one from App.GameObjectPool, else a new copy of
/// the prefab loaded through ResMgr, named after the prefab so it can be returned by its name.
/// </summary>
public class ObjectPoolManager
{
    private static ObjectPoolManager _instance;

    public static ObjectPoolManager Instance()
    {
        if (_instance == null)
        {
            _instance = new ObjectPoolManager();
        }
        return _instance;
    }

    /// <summary>
    /// An object of the prefab, or null when the prefab cannot be loaded.
    /// </summary>
    public GameObject GetObject(string name)
    {
        GameObject go = App.GameObjectPool.WithdrawGo(name);
        if (go != null)
        {
            go.SetActive(true);
            return go;
        }

        GameObject prefab = App.ResMgr.LoadSync<GameObject>(name);
        if (prefab == null)
        {
            DebugLogger.LogError("ObjectPoolManager: no prefab " + name, DebuggerType.Common);
            return null;
        }
        go = Object.Instantiate(prefab) as GameObject;
        go.name = name;
        return go;
    }

    public void ReturnObject(string name, GameObject go)
    {
        App.GameObjectPool.RecycleGo(name, go);
    }
}
