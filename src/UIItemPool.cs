using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses copies of one template under one parent. Spawn hands out a copy (a hidden one when
/// there is one), Clear hides every copy for reuse, Dispose destroys them all.
/// </summary>
public class UIItemPool
{
    private GameObject _template;
    private Transform _parent;
    private List<GameObject> _objectList = new List<GameObject>();
    private Queue<GameObject> _free = new Queue<GameObject>();

    /// <summary>
    /// Copies handed out since the last Clear, in spawn order.
    /// </summary>
    public List<GameObject> ObjectList
    {
        get { return _objectList; }
    }

    /// <summary>
    /// isPrefab: the template is a loaded asset and is left as it is; otherwise it is an object
    /// of the screen and is hidden, so that only the copies show.
    /// </summary>
    public void Init(GameObject template, Transform parent, bool isPrefab = false)
    {
        _template = template;
        _parent = parent;
        if (!isPrefab && template != null)
        {
            template.SetActive(false);
        }
    }

    public T Spawn<T>() where T : Component
    {
        GameObject go = null;
        while (_free.Count > 0 && go == null)
        {
            go = _free.Dequeue();
        }
        if (go == null)
        {
            go = Object.Instantiate(_template) as GameObject;
            Utils.AddChildAndReset(_parent.gameObject, go);
        }
        go.SetActive(true);
        _objectList.Add(go);
        return go.GetComponentInChildren<T>(true);
    }

    public void Clear()
    {
        foreach (GameObject go in _objectList)
        {
            if (go != null)
            {
                go.SetActive(false);
                _free.Enqueue(go);
            }
        }
        _objectList.Clear();
    }

    public void Dispose()
    {
        Clear();
        while (_free.Count > 0)
        {
            GameObject go = _free.Dequeue();
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
    }
}
