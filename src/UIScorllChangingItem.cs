using UnityEngine;

/// <summary>
/// An item of a scroll view that changes with its place in the view: each frame updateHandler
/// gets the item and a factor, 1 at the centre of the panel's clip region and 0 at its edge (or
/// beyond), along the scroll view's axis.
/// </summary>
public class UIScorllChangingItem : MonoBehaviour
{
    public delegate void UpdateHandler(Transform trans, float factor);

    public UpdateHandler updateHandler;

    void Update()
    {
        if (updateHandler == null)
        {
            return;
        }
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        UIPanel panel = scrollView != null ? scrollView.panel : GetComponentInParent<UIPanel>();
        if (panel == null || panel.clipping == UIDrawCall.Clipping.None)
        {
            updateHandler(transform, 1f);
            return;
        }
        Vector4 clip = panel.baseClipRegion;
        clip.x += panel.clipOffset.x;
        clip.y += panel.clipOffset.y;
        Vector3 local = panel.transform.InverseTransformPoint(transform.position);
        bool horizontal = scrollView == null || scrollView.movement != UIScrollView.Movement.Vertical;
        float distance = horizontal ? Mathf.Abs(local.x - clip.x) : Mathf.Abs(local.y - clip.y);
        float half = (horizontal ? clip.z : clip.w) * 0.5f;
        updateHandler(transform, half > 0f ? Mathf.Clamp01(1f - distance / half) : 1f);
    }
}
