// Stand-in for NGUI's UIPanel: holds depth, alpha, sorting order and the clip region of the widgets under it.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnGeometryUpdated();
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;

    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;
    [SerializeField] int mDepth = 0;
    [SerializeField] int mSortingOrder = 0;

    bool mDirty;

    public override float alpha
    {
        get { return mAlpha; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mAlpha != val)
            {
                mAlpha = val;
                SetDirty();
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
                SetDirty();
            }
        }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set
        {
            if (mSortingOrder != value)
            {
                mSortingOrder = value;
                SetDirty();
            }
        }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set
        {
            if (mClipping != value)
            {
                mClipping = value;
                SetDirty();
            }
        }
    }

    // Clip centre and size (x, y, width, height) before the clip offset.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set
        {
            if (mClipRange != value)
            {
                mClipRange = value;
                SetDirty();
            }
        }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset != value)
            {
                mClipOffset = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    // The clip region as it is used: centre moved by the clip offset.
    internal Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }

    public float width { get { return GetViewSize().x; } }
    public float height { get { return GetViewSize().y; } }

    public Vector2 GetViewSize()
    {
        if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
        return NGUITools.screenSize;
    }

    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x, y, width, height);
    }

    // Whether a world point falls inside the clip region (always, for an unclipped panel).
    public bool IsVisible(Vector3 worldPos)
    {
        if (mClipping == UIDrawCall.Clipping.None) return true;
        Vector3 p = cachedTransform.InverseTransformPoint(worldPos);
        Vector4 r = finalClipRegion;
        return Mathf.Abs(p.x - r.x) <= r.z * 0.5f && Mathf.Abs(p.y - r.y) <= r.w * 0.5f;
    }

    // Nothing is drawn: a change only marks the panel for the rebuild that drawing would do.
    public void SetDirty()
    {
        mDirty = true;
    }

    public void Refresh()
    {
        SetDirty();
    }

    public void RebuildAllDrawCalls()
    {
        SetDirty();
    }

    void LateUpdate()
    {
        mDirty = false;
    }
}
