// Stand-in for NGUI's UIBasicSprite: the shared state of sprites and textures (type, fill, flip, UVs).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public enum AdvancedType
    {
        Invisible,
        Sliced,
        Tiled,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1.0f;
    [SerializeField] protected bool mInvert = false;
    [SerializeField] protected Flip mFlip = Flip.Nothing;

    protected Rect mInnerUV = new Rect();
    protected Rect mOuterUV = new Rect();

    public AdvancedType leftType = AdvancedType.Sliced;
    public AdvancedType rightType = AdvancedType.Sliced;

    public virtual Type type
    {
        get { return mType; }
        set { if (mType != value) { mType = value; MarkAsChanged(); } }
    }

    public Flip flip
    {
        get { return mFlip; }
        set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set { if (mFillDirection != value) { mFillDirection = value; mChanged = true; } }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mFillAmount != val)
            {
                mFillAmount = val;
                mChanged = true;
            }
        }
    }

    public bool invert
    {
        get { return mInvert; }
        set { if (mInvert != value) { mInvert = value; mChanged = true; } }
    }

    public virtual float pixelSize { get { return 1f; } }

    // The outer UV rectangle as (xMin, yMin, xMax, yMax), flipped as the sprite is.
    public virtual Vector4 drawingUVs
    {
        get
        {
            switch (mFlip)
            {
                case Flip.Horizontally: return new Vector4(mOuterUV.xMax, mOuterUV.yMin, mOuterUV.xMin, mOuterUV.yMax);
                case Flip.Vertically: return new Vector4(mOuterUV.xMin, mOuterUV.yMax, mOuterUV.xMax, mOuterUV.yMin);
                case Flip.Both: return new Vector4(mOuterUV.xMax, mOuterUV.yMax, mOuterUV.xMin, mOuterUV.yMin);
                default: return new Vector4(mOuterUV.xMin, mOuterUV.yMin, mOuterUV.xMax, mOuterUV.yMax);
            }
        }
    }

    /// <summary>
    /// Returns the stored colour as it is; NGUI's applies the final inherited alpha, premultiplied
    /// alpha and the linear colour space.
    /// </summary>
    public Color32 drawingColor
    {
        get { return mColor; }
    }
}
