// Stand-in for NGUI's NGUITools: helpers over the engine's object tree (add, destroy, find in parents).
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize
    {
        get { return new Vector2(Screen.width, Screen.height); }
    }

    // A copy of prefab under parent, at its origin with unit scale and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Destroys at the end of the frame; a GameObject leaves its parent at once, so layouts no
    // longer count it.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj == null) return;
        Object.DestroyImmediate(obj);
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    // The widgets under go have a new parent: they must be laid out again.
    public static void MarkParentAsChanged(GameObject go)
    {
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) w.MarkAsChanged();
    }
}
