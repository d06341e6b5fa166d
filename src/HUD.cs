/*
 * Base class for HUD components attached to game objects. Awake caches every child UIWidget,
 * inactive ones included, along with its starting depth, so that SetDepth can shift them all by an
 * offset from those originals. Subclasses supply Init, Cleanup, SetData and SyncPosition, and
 * Visible maps onto the GameObject's active flag.
 */
using UnityEngine;

public abstract class HUD : MonoBehaviour
{
    public delegate Vector3 PositionProvider(Vector3 worldPos, Vector2 screenPos);

    protected UIWidget[] widgets;
    protected int[] origDepths;

    public virtual bool Visible
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            if (gameObject.activeSelf != value)
            {
                gameObject.SetActive(value);
            }
        }

    }
    
    public abstract void Init(object obj);

    public abstract void Cleanup();

    public abstract void SetData(object data);
    
    public virtual void UpdateSelf()
    {

    }

    public virtual void SetDragging(bool isDragging)
    {

    }

    public abstract void SyncPosition();

    
    void Awake()
    {
        widgets = gameObject.GetComponentsInChildren<UIWidget>( true );
        
        origDepths = new int[ widgets.Length ];
        
        for ( int i = 0; i < widgets.Length; ++i )
        {
            origDepths[ i ] = widgets[ i ].depth;
        }
    }
    
    public void SetDepth( int depth )
    {
        int num = widgets.Length;
        
        for ( int i = 0; i < num; ++i )
        {
            // Adding to the cached depth rather than the current one means repeated calls don't
            // compound: a widget that started at 3 gets 13 after SetDepth(10), and still 13 after
            // a second SetDepth(10).
            widgets[ i ].depth = origDepths[ i ] + depth;
            widgets[ i ].SetDirty();
        }
    }
}
