using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A scrolling list that holds items only while they are in view. The owner supplies the items
/// through the handlers: the count, each item's height (its width when the scroll view moves
/// sideways), an object for an index, the data for it, and where to put it back. The list lays the
/// items one after another, tells its ScrollView the size of the whole content, and asks for and
/// returns items as they scroll in and out of the panel's clip region.
/// </summary>
public class ListView : MonoBehaviour
{
    public delegate GameObject GetItem(int index);
    public delegate void ReturnItem(GameObject item, int index);
    public delegate int GetItemCount();
    public delegate float GetItemHeight(int index);
    public delegate void UpdateItemData(GameObject item, int index);
    public delegate void AfterAddItem(GameObject item, int index);
    public delegate void DragToEnd();
    public delegate void DragToStart();
    public delegate void DragAwayFromStart();
    public delegate void onDragEndFromTop();
    public delegate void onDragEndFromBottom();

    /// <summary>
    /// Where one item lies along the scrolling axis, measured from the start of the content.
    /// </summary>
    public class Range<T>
    {
        public T offset;
        public T length;

        public Range(T offset, T length)
        {
            this.offset = offset;
            this.length = length;
        }
    }

    public GetItem getItemHandler;
    public ReturnItem returnItemHandler;
    public GetItemCount getItemCountHandler;
    public GetItemHeight getItemHeightHandler;
    public UpdateItemData updateItemDataHandler;
    public AfterAddItem afterAddItemHandler;
    public DragToEnd dragToEndHandler;
    public DragToStart dragToStartHandler;
    public DragAwayFromStart dragAwayFromStartHandler;
    public onDragEndFromTop dragEndFromTop;
    public onDragEndFromBottom dragEndFromBottom;

    private List<Range<float>> _ranges = new List<Range<float>>();
    private Dictionary<int, GameObject> _visible = new Dictionary<int, GameObject>();
    private UIScrollView _scrollView;
    private float _contentLength;
    private float _lastScroll = float.NaN;
    private bool _withPanel = true;
    private bool _atStart = true;
    private bool _atEnd;

    public List<Range<float>> ItemRanges
    {
        get { return _ranges; }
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
                    // A list set up without its scroll view gets a vertical one.
                    if (GetComponent<UIPanel>() == null)
                    {
                        gameObject.AddComponent<UIPanel>();
                    }
                    _scrollView = gameObject.AddComponent<ScrollView>();
                    _scrollView.movement = UIScrollView.Movement.Vertical;
                }
                _scrollView.onDragFinished += OnDragFinished;
            }
            return _scrollView;
        }
    }

    private bool Horizontal
    {
        get { return Scroll.movement == UIScrollView.Movement.Horizontal; }
    }

    void Awake()
    {
        UIScrollView s = Scroll;
    }

    void OnDestroy()
    {
        if (_scrollView != null)
        {
            _scrollView.onDragFinished -= OnDragFinished;
        }
    }

    void LateUpdate()
    {
        if (ScrollPos != _lastScroll)
        {
            Refresh();
        }
    }

    /// <summary>
    /// How far the content has moved from its start along the scrolling axis.
    /// </summary>
    private float ScrollPos
    {
        get
        {
            UIPanel panel = Scroll.panel;
            if (panel == null)
            {
                return 0f;
            }
            return Horizontal ? panel.clipOffset.x : -panel.clipOffset.y;
        }
    }

    /// <summary>
    /// The length of the view along the scrolling axis; every item is in view when the panel
    /// does not clip.
    /// </summary>
    private float ViewLength
    {
        get
        {
            UIPanel panel = Scroll.panel;
            if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
            {
                return float.MaxValue;
            }
            return Horizontal ? panel.baseClipRegion.z : panel.baseClipRegion.w;
        }
    }

    private float MaxScroll
    {
        get
        {
            float view = ViewLength;
            return view == float.MaxValue ? 0f : Mathf.Max(0f, _contentLength - view);
        }
    }

    public void ReloadData()
    {
        ReturnAll();
        _ranges.Clear();
        _contentLength = 0f;
        int count = getItemCountHandler != null ? getItemCountHandler() : 0;
        for (int i = 0; i < count; i++)
        {
            float length = getItemHeightHandler != null ? getItemHeightHandler(i) : 0f;
            _ranges.Add(new Range<float>(_contentLength, length));
            _contentLength += length;
        }
        UpdateBounds();
        Refresh();
    }

    public void Clear()
    {
        ReturnAll();
        _ranges.Clear();
        _contentLength = 0f;
        UpdateBounds();
        _lastScroll = ScrollPos;
    }

    public void ResetPosition()
    {
        StopMove();
        MoveBy(-ScrollPos);
    }

    public void MoveToItemPos(int index)
    {
        if (index < 0 || index >= _ranges.Count)
        {
            return;
        }
        StopMove();
        MoveBy(GetItemToTopMove(index));
    }

    /// <summary>
    /// The move along the scrolling axis that brings the item to the start of the view, kept
    /// within the content.
    /// </summary>
    public float GetItemToTopMove(int index)
    {
        if (index < 0 || index >= _ranges.Count)
        {
            return 0f;
        }
        float target = Mathf.Clamp(_ranges[index].offset, 0f, MaxScroll);
        return target - ScrollPos;
    }

    public void MoveScrollView(Vector3 relative)
    {
        Scroll.MoveRelative(relative);
        Refresh();
    }

    /// <summary>
    /// While false the items on hand stay as they are when the view moves (for moves animated
    /// by the owner); true places them by the panel again.
    /// </summary>
    public void SetWithPanel(bool withPanel)
    {
        _withPanel = withPanel;
        if (withPanel)
        {
            Refresh();
        }
    }

    public void StopMove()
    {
        Scroll.currentMomentum = Vector3.zero;
        Scroll.DisableSpring();
    }

    public void ForeachVisible(Action<GameObject> action)
    {
        List<int> keys = new List<int>(_visible.Keys);
        keys.Sort();
        foreach (int index in keys)
        {
            action(_visible[index]);
        }
    }

    private void MoveBy(float distance)
    {
        Scroll.MoveRelative(Horizontal ? new Vector3(-distance, 0f, 0f) : new Vector3(0f, distance, 0f));
        Refresh();
    }

    private void ReturnAll()
    {
        foreach (KeyValuePair<int, GameObject> kv in new List<KeyValuePair<int, GameObject>>(_visible))
        {
            if (returnItemHandler != null)
            {
                returnItemHandler(kv.Value, kv.Key);
            }
        }
        _visible.Clear();
    }

    /// <summary>
    /// The content starts at the clip region's top (left) edge and runs down (right).
    /// </summary>
    private void UpdateBounds()
    {
        Vector3 start = ContentStart();
        Bounds b = Horizontal
            ? new Bounds(new Vector3(start.x + _contentLength * 0.5f, start.y, 0f), new Vector3(_contentLength, 0f, 0f))
            : new Bounds(new Vector3(start.x, start.y - _contentLength * 0.5f, 0f), new Vector3(0f, _contentLength, 0f));
        ScrollView sv = Scroll as ScrollView;
        if (sv != null)
        {
            sv.SetBounds(b);
        }
    }

    private Vector3 ContentStart()
    {
        UIPanel panel = Scroll.panel;
        if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
        {
            return Vector3.zero;
        }
        Vector4 clip = panel.baseClipRegion;
        return Horizontal ? new Vector3(clip.x - clip.z * 0.5f, clip.y, 0f) : new Vector3(clip.x, clip.y + clip.w * 0.5f, 0f);
    }

    private void Refresh()
    {
        float scroll = ScrollPos;
        _lastScroll = scroll;
        if (!_withPanel)
        {
            return;
        }
        float view = ViewLength;
        float end = view == float.MaxValue ? float.MaxValue : scroll + view;

        List<int> gone = new List<int>();
        foreach (KeyValuePair<int, GameObject> kv in _visible)
        {
            if (kv.Key >= _ranges.Count || !InView(_ranges[kv.Key], scroll, end))
            {
                gone.Add(kv.Key);
            }
        }
        foreach (int index in gone)
        {
            GameObject item = _visible[index];
            _visible.Remove(index);
            if (returnItemHandler != null)
            {
                returnItemHandler(item, index);
            }
        }

        Vector3 start = ContentStart();
        for (int i = 0; i < _ranges.Count; i++)
        {
            Range<float> r = _ranges[i];
            if (!InView(r, scroll, end) || _visible.ContainsKey(i))
            {
                continue;
            }
            GameObject item = getItemHandler != null ? getItemHandler(i) : null;
            if (item == null)
            {
                continue;
            }
            if (item.transform.parent != transform)
            {
                Utils.AddChildAndReset(gameObject, item);
            }
            item.transform.localPosition = Horizontal
                ? new Vector3(start.x + r.offset + r.length * 0.5f, start.y, 0f)
                : new Vector3(start.x, start.y - r.offset - r.length * 0.5f, 0f);
            _visible[i] = item;
            if (updateItemDataHandler != null)
            {
                updateItemDataHandler(item, i);
            }
            if (afterAddItemHandler != null)
            {
                afterAddItemHandler(item, i);
            }
        }
        CheckEdges(scroll, end);
    }

    private static bool InView(Range<float> r, float start, float end)
    {
        return r.offset < end && (r.offset + r.length > start || r.offset >= start);
    }

    private void CheckEdges(float scroll, float end)
    {
        bool atStart = scroll <= 0.5f;
        bool atEnd = _ranges.Count > 0 && end >= _contentLength - 0.5f;
        if (atStart && !_atStart && dragToStartHandler != null)
        {
            dragToStartHandler();
        }
        else if (!atStart && _atStart && dragAwayFromStartHandler != null)
        {
            dragAwayFromStartHandler();
        }
        if (atEnd && !_atEnd && dragToEndHandler != null)
        {
            dragToEndHandler();
        }
        _atStart = atStart;
        _atEnd = atEnd;
    }

    private void OnDragFinished()
    {
        float scroll = ScrollPos;
        float view = ViewLength;
        if (scroll <= 0.5f && dragEndFromTop != null)
        {
            dragEndFromTop();
        }
        if ((view == float.MaxValue || scroll + view >= _contentLength - 0.5f) && dragEndFromBottom != null)
        {
            dragEndFromBottom();
        }
    }
}
