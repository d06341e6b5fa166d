// Stand-in for NGUI's UIScrollView: moves its content inside a clipping panel (the panel moves, its clip offset the other way).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    [SerializeField] float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;
    // Local addition: run after each frame's late update.
    public System.Action onLateUpdate;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Bounds mBounds;
    protected bool mCalculatedBounds = false;
    bool mMoving;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    // The content's bounds in the panel's space.
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                if (mTrans == null) mTrans = transform;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
            }
            return mBounds;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    // Whether the content is wider than the view.
    public virtual bool shouldMoveHorizontally
    {
        get
        {
            float size = bounds.size.x;
            return Mathf.RoundToInt(size - panel.width) > 0;
        }
    }

    public virtual bool shouldMoveVertically
    {
        get
        {
            float size = bounds.size.y;
            return Mathf.RoundToInt(size - panel.height) > 0;
        }
    }

    void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
    }

    void InvalidateBounds()
    {
        mCalculatedBounds = false;
    }

    // Moves the content by relative (the panel's position; the clip offset the other way).
    public virtual void MoveRelative(Vector3 relative)
    {
        if (mTrans == null) mTrans = transform;
        mTrans.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
        UpdateScrollbars();
    }

    // Puts the content back to its start: its left (when it scrolls sideways) and top (when it
    // scrolls up and down) edges at the view's.
    public void ResetPosition()
    {
        InvalidateBounds();
        UIPanel p = panel;
        if (p == null) return;
        DisableSpring();
        currentMomentum = Vector3.zero;
        Bounds b = bounds;
        Vector4 clip = p.finalClipRegion;
        // Moving by r shifts the view window by -r in the content's space.
        Vector3 r = Vector3.zero;
        if (canMoveHorizontally) r.x = (clip.x - clip.z * 0.5f) - b.min.x;
        if (canMoveVertically) r.y = (clip.y + clip.w * 0.5f) - b.max.y;
        MoveRelative(r);
        InvalidateBounds();
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    // There are no scroll bars in this stand-in to update.
    public void UpdateScrollbars()
    {
    }

    // Carries leftover momentum each frame, telling the listeners while it moves and when it stops.
    protected virtual void LateUpdate()
    {
        float delta = RealTime.deltaTime;
        if (currentMomentum.sqrMagnitude > 0.0001f)
        {
            mMoving = true;
            currentMomentum = Vector3.Lerp(currentMomentum, Vector3.zero, NGUIMath.SpringLerp(9f, delta));
            MoveRelative(currentMomentum * delta * momentumAmount * 0.01f);
            if (onMomentumMove != null) onMomentumMove();
        }
        else
        {
            currentMomentum = Vector3.zero;
            if (mMoving)
            {
                mMoving = false;
                if (onStoppedMoving != null) onStoppedMoving();
            }
        }
        if (onLateUpdate != null) onLateUpdate();
    }
}
