using UnityEngine;

[ExecuteInEditMode]
public class ScaledSpriteContainer : MonoBehaviour {
    private GUIAnchor _containerAnchor;
    public UISprite scaledSprite;

    void Start()
    {
        Attach();
    }

    void Attach()
    {
        _containerAnchor = gameObject.GetOrAddComponent<GUIAnchor>();
        _containerAnchor.sizeChangedHandler += OnAnchorSizeChanged;
    }

    /// <summary>
    /// Unsubscribes so the anchor no longer calls into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        if(_containerAnchor != null)
        {
            _containerAnchor.sizeChangedHandler -= OnAnchorSizeChanged;
        }
    }

    /// <summary>
    /// Example: anchor size 200x100 with sprite scale 2 gives width 100, height 50. The x scale
    /// divides both axes.
    /// </summary>
    void OnAnchorSizeChanged(Vector2 size)
    {
        // size is the size from anchor top to down
        // so we reveal real size by divid sprite scale
        float scaleFactor = scaledSprite.transform.localScale.x;
        scaledSprite.width = (int)(size.x / scaleFactor);
        scaledSprite.height = (int)(size.y / scaleFactor);
    }
}
