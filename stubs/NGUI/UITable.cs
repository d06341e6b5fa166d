// Stand-in for NGUI's UITable: lays its (active) children out in rows and columns sized by each child's widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public System.Comparison<Transform> onCustomSort;

    [SerializeField] int columns = 0;
    [SerializeField] Direction direction = Direction.Down;
    [SerializeField] Sorting sorting = Sorting.None;
    [SerializeField] bool hideInactive = true;
    [SerializeField] Vector2 padding = Vector2.zero;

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

    // The children the table places, in the order it places them; a custom sort, when given, decides it.
    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        System.Comparison<Transform> cmp = null;
        // Here onCustomSort is used whenever it is set, even under Sorting.None; NGUI's table uses
        // it only when sorting is Custom.
        if (onCustomSort != null) cmp = onCustomSort;
        else if (sorting == Sorting.Alphabetic) cmp = (a, b) => string.CompareOrdinal(a.name, b.name);
        else if (sorting == Sorting.Horizontal) cmp = (a, b) => a.localPosition.x.CompareTo(b.localPosition.x);
        else if (sorting == Sorting.Vertical) cmp = (a, b) => b.localPosition.y.CompareTo(a.localPosition.y);
        if (cmp != null)
        {
            List<Transform> copy = new List<Transform>(list);
            // Equal keys keep their child order here, with the index in the unsorted copy
            // deciding; NGUI sorts with List.Sort, which is not stable, so ties there may swap.
            list.Sort((a, b) =>
            {
                int r = cmp(a, b);
                return r != 0 ? r : copy.IndexOf(a).CompareTo(copy.IndexOf(b));
            });
        }
        return list;
    }

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void LateUpdate()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    // Places the children in rows of `columns` cells (0 = one row); each column is as wide as its
    // widest child and each row as tall as its tallest, plus padding.
    public void Reposition()
    {
        mReposition = false;
        List<Transform> children = GetChildList();
        int count = children.Count;
        if (count == 0) return;
        int cols = columns > 0 ? columns : count;
        int rows = (count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
            bounds[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }

        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols; ++c)
            {
                int i = r * cols + c;
                if (i >= count) break;
                Transform t = children[i];
                Bounds b = bounds[i];
                Vector3 pos = t.localPosition;
                pos.x = x + padding.x - b.min.x;
                if (direction == Direction.Down) pos.y = -(y + padding.y) - b.max.y;
                else pos.y = y + padding.y - b.min.y;
                t.localPosition = pos;
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
    }
}
