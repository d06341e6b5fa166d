using UnityEngine;

/// <summary>
/// Marks a UI object the tutorial can point at. While enabled it is known to the FTEMask under
/// triggerName; GetScreenRect tells where it is on screen.
/// </summary>
public class FTETrigger : MonoBehaviour
{
    public string triggerName = string.Empty;
    /// <summary>
    /// 1-based index of the button flow effect lit on this trigger; 0 lights none.
    /// </summary>
    public int effectIndex;
    public Vector3 ef_offset;
    public Vector3 arrow_offset;

    void OnEnable()
    {
        FTEMask mask = SingleInstanceComponent<FTEMask>.Get();
        if (mask != null && !string.IsNullOrEmpty(triggerName))
        {
            mask.AddTrigger(triggerName, this);
        }
    }

    /// <summary>
    /// The screen rectangle of the object's widget (a point when it has none).
    /// </summary>
    public Rect GetScreenRect()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
        {
            widget = GetComponentInChildren<UIWidget>();
        }
        Vector3 center = widget != null ? widget.worldCenter : transform.position;
        Vector3 scale = transform.lossyScale;
        float halfW = widget != null ? widget.width * scale.x * 0.5f : 0f;
        float halfH = widget != null ? widget.height * scale.y * 0.5f : 0f;
        Vector3 min = center - new Vector3(halfW, halfH, 0f);
        Vector3 max = center + new Vector3(halfW, halfH, 0f);

        UICamera uiCamera = Object.FindObjectOfType<UICamera>();
        Camera cam = uiCamera != null ? uiCamera.cachedCamera : null;
        if (cam != null)
        {
            min = cam.WorldToScreenPoint(min);
            max = cam.WorldToScreenPoint(max);
        }
        return new Rect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Abs(max.x - min.x), Mathf.Abs(max.y - min.y));
    }
}
