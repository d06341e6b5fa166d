using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps unused objects under a root object, by key (usually the prefab name), for reuse instead
/// of instantiating again. Spawned objects are named after their key, so they can be recycled by
/// their name.
/// </summary>
public class GameObjectPool
{
    private GameObject _root;
    private Dictionary<string, Stack<GameObject>> _pools = new Dictionary<string, Stack<GameObject>>();

    public GameObjectPool(GameObject root)
    {
        _root = root;
    }

    /// <summary>
    /// A pooled object of the key, or a new copy of the prefab. The key defaults to the prefab's
    /// name.
    /// </summary>
    public GameObject SpawnGo(GameObject prefab, string key = null)
    {
        if (string.IsNullOrEmpty(key))
        {
            key = prefab.name;
        }

        GameObject go = WithdrawGo(key);
        if (go == null)
        {
            go = Object.Instantiate(prefab) as GameObject;
            go.name = key;
        }
        return go;
    }

    /// <summary>
    /// Takes a pooled object of the key out of the pool, or null if there is none.
    /// </summary>
    public GameObject WithdrawGo(string key)
    {
        Stack<GameObject> pool;
        if (!_pools.TryGetValue(key, out pool))
        {
            return null;
        }

        while (pool.Count > 0)
        {
            GameObject go = pool.Pop();
            // Objects destroyed while pooled are dropped.
            if (go != null)
            {
                go.transform.SetParent(null, false);
                return go;
            }
        }
        return null;
    }

    public void RecycleGo(string key, GameObject go)
    {
        if (go == null)
        {
            return;
        }

        Stack<GameObject> pool;
        if (!_pools.TryGetValue(key, out pool))
        {
            pool = new Stack<GameObject>();
            _pools.Add(key, pool);
        }
        if (pool.Contains(go))
        {
            return;
        }
        go.transform.SetParent(_root.transform, false);
        pool.Push(go);
    }

    public int GetGoCount(string key)
    {
        Stack<GameObject> pool;
        return _pools.TryGetValue(key, out pool) ? pool.Count : 0;
    }

    public void ClearPool(string key)
    {
        Stack<GameObject> pool;
        if (_pools.TryGetValue(key, out pool))
        {
            foreach (GameObject go in pool)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
            _pools.Remove(key);
        }
    }

    public void ClearAll()
    {
        foreach (string key in new List<string>(_pools.Keys))
        {
            ClearPool(key);
        }
    }
}
