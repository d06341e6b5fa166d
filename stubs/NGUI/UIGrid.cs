// Stand-in for NGUI's UIGrid: lays its (active) children out in cells of a fixed size, in sibling, name or position order.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places children in cellWidth-by-cellHeight cells going down from the origin: GetChildList
/// filters and orders them, Reposition sets their positions, and Start, or Update after
/// repositionNow is set, calls it before the grid disables itself.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public delegate void OnReposition();

    public Sorting sorting = Sorting.None;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    [SerializeField] Arrangement arrangement = Arrangement.Horizontal;
    [SerializeField] int maxPerLine = 0;
    [SerializeField] bool hideInactive = true;

    bool mReposition = false;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    // The children the grid places, in the order it places them.
    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        // Custom sorting keeps sibling order here, unlike NGUI's UIGrid, which sorts with its
        // onCustomSort delegate.
        if (sorting == Sorting.Alphabetic) Stable(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) Stable(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) Stable(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    static void Stable(List<Transform> list, System.Comparison<Transform> cmp)
    {
        List<Transform> copy = new List<Transform>(list);
        list.Sort((a, b) =>
        {
            int r = cmp(a, b);
            return r != 0 ? r : copy.IndexOf(a).CompareTo(copy.IndexOf(b));
        });
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return (index < list.Count) ? list[index] : null;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    public bool RemoveChild(Transform t)
    {
        if (t == null || t.parent != transform) return false;
        t.parent = null;
        Reposition();
        return true;
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    // Places the children cell by cell from the top-left: along a row (or column) up to
    // maxPerLine cells (0 = no limit), then the next one.
    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            Vector3 pos = (arrangement == Arrangement.Horizontal)
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            t.localPosition = pos;
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
