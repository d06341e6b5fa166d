// Stand-in for NGUI's UITexture: a widget showing a whole texture through a material; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            if (mMat != null) return mMat.mainTexture;
            return null;
        }
        set
        {
            if (mTexture != value)
            {
                mTexture = value;
                MarkAsChanged();
            }
        }
    }

    public override Material material
    {
        get { return mMat; }
        set
        {
            if (mMat != value)
            {
                mMat = value;
                MarkAsChanged();
            }
        }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set
        {
            if (mRect != value)
            {
                mRect = value;
                MarkAsChanged();
            }
        }
    }

    public override Vector4 drawingUVs
    {
        get { return new Vector4(mRect.xMin, mRect.yMin, mRect.xMax, mRect.yMax); }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex != null)
        {
            SetDimensions(Mathf.RoundToInt(tex.width * mRect.width), Mathf.RoundToInt(tex.height * mRect.height));
        }
    }
}
