/*
 * Scroll view whose bounds are whatever SetBounds last stored, with a hook that runs after each
 * base LateUpdate.
 */
using UnityEngine;

public class ScrollView : UIScrollView {
    public override Bounds bounds
    {
        get
        {
            return mBounds;
        }
    }

    public void SetBounds(Bounds bounds)
    {
        mBounds = bounds;
    }
    public System.Action onLateUpdate;
    protected override void LateUpdate()
    {
        base.LateUpdate();
        if (onLateUpdate != null)
        {
            onLateUpdate();
        }
    }
}
