// Stand-in for NGUI's UIWidget: a sized, coloured rectangle with pivot and depth; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public delegate void OnDimensionsChanged();
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);
    public delegate bool HitCheck(Vector3 worldPos);

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public OnDimensionsChanged onChange;
    public OnPostFillCallback onPostFill;
    public bool autoResizeBoxCollider = false;

    protected bool mChanged = true;

    /// <summary>
    /// Only the widget's own alpha and the object's activity count here; NGUI's also needs the
    /// final alpha, which parent rects scale, and the panel's culling to leave it visible.
    /// </summary>
    public bool isVisible { get { return mColor.a > 0.001f && gameObject.activeInHierarchy; } }

    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor != value)
            {
                mColor = value;
                mChanged = true;
            }
        }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            if (mColor.a != value)
            {
                mColor.a = value;
                mChanged = true;
            }
        }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot != value)
            {
                mPivot = value;
                mChanged = true;
            }
        }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                mChanged = true;
            }
        }
    }

    public int width
    {
        get { return mWidth; }
        set { SetDimensions(value, mHeight); }
    }

    public int height
    {
        get { return mHeight; }
        set { SetDimensions(mWidth, value); }
    }

    internal void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, 2);
        h = Mathf.Max(h, 2);
        if (mWidth == w && mHeight == h) return;
        mWidth = w;
        mHeight = h;
        mChanged = true;
        if (autoResizeBoxCollider) ResizeCollider();
        if (onChange != null) onChange();
    }

    // Keeps a BoxCollider on this object the widget's size.
    void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            Vector4 r = localRect;
            box.center = new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f, 0f);
            box.size = new Vector3(r.z - r.x, r.w - r.y, 0f);
        }
    }

    // The pivot as a point in 0..1 of the rectangle (x to the right, y up).
    internal Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    // The rectangle in local space as (left, bottom, right, top).
    internal Vector4 localRect
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Corners bottom-left, top-left, top-right, bottom-right.
    internal Vector3[] localCorners
    {
        get
        {
            Vector4 r = localRect;
            return new Vector3[]
            {
                new Vector3(r.x, r.y), new Vector3(r.x, r.w), new Vector3(r.z, r.w), new Vector3(r.z, r.y)
            };
        }
    }

    internal Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i) c[i] = cachedTransform.TransformPoint(c[i]);
            return c;
        }
    }

    Vector3 localCenter
    {
        get
        {
            Vector4 r = localRect;
            return new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f, 0f);
        }
    }

    public Vector3 worldCenter { get { return cachedTransform.TransformPoint(localCenter); } }

    public virtual Vector4 drawingDimensions { get { return localRect; } }

    /// <summary>
    /// Always null here; NGUI's base widget returns its material's main texture, and both setters
    /// there throw NotImplementedException, where this stub drops the value.
    /// </summary>
    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    public virtual Material material
    {
        get { return null; }
        set { }
    }

    public UIPanel panel
    {
        get { return NGUITools.FindInParents<UIPanel>(gameObject); }
    }

    public virtual void MarkAsChanged()
    {
        mChanged = true;
    }

    public void SetDirty()
    {
        mChanged = true;
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        cachedTransform.localPosition = pos;
    }

    // Geometry would be built here; nothing is drawn, so the list stays with the caller.
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

    protected override void OnAnchor()
    {
        Vector4 r = localRect;
        Vector3 pos = cachedTransform.localPosition;
        float left = pos.x + r.x, bottom = pos.y + r.y, right = pos.x + r.z, top = pos.y + r.w;
        if (leftAnchor.target) { Vector4 e = GetTargetEdges(leftAnchor); left = Mathf.Lerp(e.x, e.z, leftAnchor.relative) + leftAnchor.absolute; }
        if (rightAnchor.target) { Vector4 e = GetTargetEdges(rightAnchor); right = Mathf.Lerp(e.x, e.z, rightAnchor.relative) + rightAnchor.absolute; }
        if (bottomAnchor.target) { Vector4 e = GetTargetEdges(bottomAnchor); bottom = Mathf.Lerp(e.y, e.w, bottomAnchor.relative) + bottomAnchor.absolute; }
        if (topAnchor.target) { Vector4 e = GetTargetEdges(topAnchor); top = Mathf.Lerp(e.y, e.w, topAnchor.relative) + topAnchor.absolute; }
        Vector2 po = pivotOffset;
        int w = Mathf.RoundToInt(right - left);
        int h = Mathf.RoundToInt(top - bottom);
        cachedTransform.localPosition = new Vector3(Mathf.Lerp(left, right, po.x), Mathf.Lerp(bottom, top, po.y), pos.z);
        SetDimensions(w, h);
    }

    // Run each frame; a change counts as taken once the frame's update has seen it.
    protected override void Update()
    {
        base.Update();
        mChanged = false;
    }
}
