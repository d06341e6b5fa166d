/*
 * Lets a sprite take its pixel size from the widget's current height or width divided by the atlas
 * sprite's, instead of using the base value.
 */
using UnityEngine;

public class ScalableSprite : UISprite {

    public enum ScalableType { 
        None,
        KeepHorizontalRadian, 
        KeepVerticalRadian
    }

    public ScalableType scalableType = ScalableType.None;

    public override float pixelSize
    {
        get
        {
            float size = base.pixelSize;
            if (mSprite != null) {
                // For example, a sprite 20 high in a widget 40 high gives 2. With None, or with no
                // sprite resolved, base.pixelSize is kept.
                if (scalableType == ScalableType.KeepHorizontalRadian)
                {
                    size = (float)mHeight / (float)mSprite.height;
                }
                else if (scalableType == ScalableType.KeepVerticalRadian)
                {
                    size = (float)mWidth / (float)mSprite.width;
                }
            }
            return size;
        }
    }
}
