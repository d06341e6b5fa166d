using UnityEngine;

/// <summary>
/// The event menu's header strip: an NGUI click on it raises onClickHandler with this region as
/// sender.
/// </summary>
public class MenuRegion : MonoBehaviour
{
    public event System.EventHandler onClickHandler;

    void OnClick()
    {
        if (onClickHandler != null)
            onClickHandler(this, System.EventArgs.Empty);
    }
}
