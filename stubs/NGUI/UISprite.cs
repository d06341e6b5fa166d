// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    [SerializeField] bool mGreyColor;

    protected UISpriteData mSprite;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set
        {
            if (mAtlas != value)
            {
                mAtlas = value;
                mSprite = null;
                MarkAsChanged();
            }
        }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set
        {
            if (mSpriteName != value)
            {
                mSpriteName = value;
                mSprite = null;
                mChanged = true;
            }
        }
    }

    // Local addition: the sprite is shown greyed out.
    public bool isGreyColor
    {
        get { return mGreyColor; }
        set
        {
            if (mGreyColor != value)
            {
                mGreyColor = value;
                mChanged = true;
            }
        }
    }

    UISpriteData GetAtlasSprite()
    {
        if (mSprite == null && mAtlas != null) mSprite = mAtlas.GetSprite(mSpriteName);
        return mSprite;
    }

    public override Texture mainTexture
    {
        get { return mAtlas != null ? mAtlas.texture : null; }
        set { }
    }

    public override Material material
    {
        get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
        set { }
    }

    public override float pixelSize
    {
        get { return mAtlas != null ? mAtlas.pixelSize : 1f; }
    }

    // Sizes the widget to the sprite's pixels (when the atlas knows the sprite).
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = GetAtlasSprite();
        // Unlike NGUI, which adds the sprite's padding and rounds odd sizes up to even, this sizes
        // to the bare rectangle: a 33×20 sprite at pixelSize 1 gives 33×20.
        if (sp != null && (type == Type.Simple || type == Type.Filled))
        {
            float ps = pixelSize;
            SetDimensions(Mathf.RoundToInt(sp.width * ps), Mathf.RoundToInt(sp.height * ps));
        }
    }
}
