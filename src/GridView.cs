/*
 * LateUpdate compares the scroll position with the one last laid out and calls Refresh when it
 * differs. Refresh hands back cells whose line has left the clipped area, then asks getItemHandler
 * for each index newly in view, places it under Content, and runs the data and after-add handlers
 * in that order. ReloadData returns every cell, rereads the count, resizes the ScrollView bounds
 * and refreshes. Clear does the same with a count of zero but only records the position. A flat
 * index maps to a line and a place in it: the line is the row when scrolling vertically and the
 * column when scrolling horizontally.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A scrolling grid of equal cells that holds cells only while they are in view. The owner
/// supplies the item count and, for a (row, col) cell, an object, its data and where to put it
/// back. Cells fill a line of maxPerLine (or as many as the view holds) across the scrolling
/// axis, then the next line; the grid tells its ScrollView the size of the whole content.
/// </summary>
public class GridView : MonoBehaviour
{
    /// <summary>
    /// A null result skips the cell; it is asked for again on a later Refresh.
    /// </summary>
    public delegate GameObject GetItem(int row, int col);
    /// <summary>
    /// Row and column are recomputed from the index with the PerLine of that moment.
    /// </summary>
    public delegate void ReturnItem(GameObject item, int row, int col);
    public delegate int GetItemCount();
    public delegate void UpdateItemData(GameObject item, int row, int col);
    public delegate void AfterAddItem(GameObject item, int row, int col);

    public GetItem getItemHandler;
    public ReturnItem returnItemHandler;
    public GetItemCount getItemCountHandler;
    public UpdateItemData updateItemDataHandler;
    public AfterAddItem afterAddItemHandler;

    public float cellWidth = 100f;
    public float cellHeight = 100f;
    public float horizontalInterval;
    public float verticalInterval;
    /// <summary>
    /// Cells in one line across the scrolling axis; 0 fits as many as the view holds.
    /// </summary>
    public int maxPerLine;

    private Transform _content;
    private UIScrollView _scrollView;
    private int _count;
    /// <summary>
    /// Keyed by flat index, not by row and column.
    /// </summary>
    private Dictionary<int, GameObject> _visible = new Dictionary<int, GameObject>();
    /// <summary>
    /// NaN compares unequal to every float, so the first LateUpdate always refreshes.
    /// </summary>
    private float _lastScroll = float.NaN;

    /// <summary>
    /// The object the cells are placed under.
    /// </summary>
    public Transform Content
    {
        get
        {
            if (_content == null)
            {
                // A child already named Content is reused before a new one is made.
                _content = transform.Find("Content");
                if (_content == null)
                {
                    GameObject go = new GameObject("Content");
                    Utils.AddChildAndReset(gameObject, go);
                    _content = go.transform;
                }
            }
            return _content;
        }
    }

    private UIScrollView Scroll
    {
        get
        {
            if (_scrollView == null)
            {
                _scrollView = GetComponent<UIScrollView>();
                if (_scrollView == null)
                {
                    // A grid set up without its scroll view gets a vertical one.
                    if (GetComponent<UIPanel>() == null)
                    {
                        gameObject.AddComponent<UIPanel>();
                    }
                    // ScrollView is the subclass whose bounds UpdateBounds can set.
                    _scrollView = gameObject.AddComponent<ScrollView>();
                    _scrollView.movement = UIScrollView.Movement.Vertical;
                }
            }
            return _scrollView;
        }
    }

    private bool Horizontal
    {
        get { return Scroll.movement == UIScrollView.Movement.Horizontal; }
    }

    /// <summary>
    /// One cell plus its gap. For example, vertical with cellWidth 100 and horizontalInterval 10
    /// gives 110.
    /// </summary>
    private float StepAcross
    {
        get { return Horizontal ? cellHeight + verticalInterval : cellWidth + horizontalInterval; }
    }

    private float StepAlong
    {
        get { return Horizontal ? cellWidth + horizontalInterval : cellHeight + verticalInterval; }
    }

    /// <summary>
    /// Cells per line across the scrolling axis.
    /// </summary>
    private int PerLine
    {
        get
        {
            if (maxPerLine > 0)
            {
                return maxPerLine;
            }
            UIPanel panel = Scroll.panel;
            if (panel == null || panel.clipping == UIDrawCall.Clipping.None || StepAcross <= 0f)
            {
                return 1;
            }
            float across = Horizontal ? panel.baseClipRegion.w : panel.baseClipRegion.z;
            // One interval is added because the last cell needs no gap after it. For example, clip
            // width 320, interval 10 and step 110 give (320+10)/110 = 3.
            return Mathf.Max(1, Mathf.FloorToInt((across + (Horizontal ? verticalInterval : horizontalInterval)) / StepAcross));
        }
    }

    private int Lines
    {
        // Ceiling division: 7 items at 3 per line give 3 lines, and 0 items give 0.
        get { return (_count + PerLine - 1) / PerLine; }
    }

    void Awake()
    {
        // Reading Content here creates the child before any cell is placed.
        Transform c = Content;
    }

    void LateUpdate()
    {
        if (ScrollPos != _lastScroll)
        {
            Refresh();
        }
    }

    public int RowColToIndex(int row, int col)
    {
        // Vertical, row 2 col 1 at 3 per line gives 7. Horizontally, row is the place within the
        // column.
        return Horizontal ? col * PerLine + row : row * PerLine + col;
    }

    private void IndexToRowCol(int index, out int row, out int col)
    {
        int line = index / PerLine;
        int inLine = index % PerLine;
        row = Horizontal ? inLine : line;
        col = Horizontal ? line : inLine;
    }

    public void ReloadData()
    {
        // Old cells go back to the owner before the new count is read.
        ReturnAll();
        _count = getItemCountHandler != null ? getItemCountHandler() : 0;
        UpdateBounds();
        Refresh();
    }

    public void Clear()
    {
        ReturnAll();
        _count = 0;
        UpdateBounds();
        // Recording the position keeps LateUpdate from refreshing an empty grid.
        _lastScroll = ScrollPos;
    }

    public void ResetPosition()
    {
        // Momentum and spring would otherwise move the view again after the jump.
        Scroll.currentMomentum = Vector3.zero;
        Scroll.DisableSpring();
        MoveBy(-ScrollPos);
    }

    /// <summary>
    /// Brings the line holding the item to the start of the view, kept within the content.
    /// </summary>
    public void MoveToItemPos(int index)
    {
        if (index < 0 || index >= _count)
        {
            return;
        }
        float target = Mathf.Clamp((index / PerLine) * StepAlong, 0f, MaxScroll);
        MoveBy(target - ScrollPos);
    }

    private float ScrollPos
    {
        get
        {
            UIPanel panel = Scroll.panel;
            if (panel == null)
            {
                return 0f;
            }
            // Vertical clipOffset.y goes negative as content scrolls, so negating it makes
            // ScrollPos grow along the content on both axes.
            return Horizontal ? panel.clipOffset.x : -panel.clipOffset.y;
        }
    }

    private float ViewLength
    {
        get
        {
            UIPanel panel = Scroll.panel;
            if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
            {
                // Without clipping, everything counts as visible: MaxScroll becomes 0 and Refresh
                // places every item.
                return float.MaxValue;
            }
            return Horizontal ? panel.baseClipRegion.z : panel.baseClipRegion.w;
        }
    }

    private float ContentLength
    {
        // The trailing gap is dropped: 3 lines of height 100 with a 10 gap give 330 - 10 = 320.
        get { return Lines > 0 ? Lines * StepAlong - (Horizontal ? horizontalInterval : verticalInterval) : 0f; }
    }

    private float MaxScroll
    {
        get
        {
            float view = ViewLength;
            return view == float.MaxValue ? 0f : Mathf.Max(0f, ContentLength - view);
        }
    }

    private void MoveBy(float distance)
    {
        // The direction mirrors ScrollPos's sign. Refresh runs at once rather than waiting for
        // LateUpdate.
        Scroll.MoveRelative(Horizontal ? new Vector3(-distance, 0f, 0f) : new Vector3(0f, distance, 0f));
        Refresh();
    }

    private Vector3 ContentStart()
    {
        UIPanel panel = Scroll.panel;
        if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
        {
            return Vector3.zero;
        }
        Vector4 clip = panel.baseClipRegion;
        // baseClipRegion holds centre and size, so this is its top-left corner.
        return new Vector3(clip.x - clip.z * 0.5f, clip.y + clip.w * 0.5f, 0f);
    }

    private void UpdateBounds()
    {
        Vector3 start = ContentStart();
        float along = ContentLength;
        // A short single line is narrower: 2 items at 3 per line span 2 steps, and 0 items still
        // span 1.
        float across = Mathf.Min(PerLine, Mathf.Max(_count, 1)) * StepAcross;
        Vector3 size = Horizontal ? new Vector3(along, across, 0f) : new Vector3(across, along, 0f);
        Bounds b = new Bounds(new Vector3(start.x + size.x * 0.5f, start.y - size.y * 0.5f, 0f), size);
        // A plain UIScrollView keeps computing its own bounds.
        ScrollView sv = Scroll as ScrollView;
        if (sv != null)
        {
            sv.SetBounds(b);
        }
    }

    private void ReturnAll()
    {
        // Without a returnItemHandler, cells are only dropped from _visible and stay under
        // Content.
        foreach (KeyValuePair<int, GameObject> kv in new List<KeyValuePair<int, GameObject>>(_visible))
        {
            Return(kv.Key, kv.Value);
        }
        _visible.Clear();
    }

    private void Return(int index, GameObject item)
    {
        if (returnItemHandler != null)
        {
            int row, col;
            IndexToRowCol(index, out row, out col);
            returnItemHandler(item, row, col);
        }
    }

    private void Refresh()
    {
        float scroll = ScrollPos;
        _lastScroll = scroll;
        float view = ViewLength;
        float end = view == float.MaxValue ? float.MaxValue : scroll + view;
        float step = StepAlong;

        List<int> gone = new List<int>();
        foreach (KeyValuePair<int, GameObject> kv in _visible)
        {
            // Cells past a shrunken count are returned along with those whose line left the view.
            if (kv.Key >= _count || !InView(kv.Key, scroll, end, step))
            {
                gone.Add(kv.Key);
            }
        }
        // A second loop is used because a Dictionary cannot be changed while it is being
        // enumerated.
        foreach (int index in gone)
        {
            GameObject item = _visible[index];
            _visible.Remove(index);
            Return(index, item);
        }

        Vector3 start = ContentStart();
        // Every index is checked on each refresh, so the cost grows with the item count.
        for (int i = 0; i < _count; i++)
        {
            if (_visible.ContainsKey(i) || !InView(i, scroll, end, step))
            {
                continue;
            }
            int row, col;
            IndexToRowCol(i, out row, out col);
            GameObject item = getItemHandler != null ? getItemHandler(row, col) : null;
            if (item == null)
            {
                continue;
            }
            if (item.transform.parent != Content)
            {
                Utils.AddChildAndReset(Content.gameObject, item);
            }
            // This is the cell's centre: with 100-sized cells and 10 gaps, row 1 col 2 sits at
            // start.x+270, start.y-160.
            item.transform.localPosition = new Vector3(
                start.x + col * (cellWidth + horizontalInterval) + cellWidth * 0.5f,
                start.y - row * (cellHeight + verticalInterval) - cellHeight * 0.5f, 0f);
            _visible[i] = item;
            if (updateItemDataHandler != null)
            {
                updateItemDataHandler(item, row, col);
            }
            if (afterAddItemHandler != null)
            {
                afterAddItemHandler(item, row, col);
            }
        }
    }

    private bool InView(int index, float start, float end, float step)
    {
        float offset = (index / PerLine) * step;
        return offset + step > start && offset < end;
    }
}
