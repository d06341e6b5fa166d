/*
 * Passes click and drag messages on to handler delegates that other code assigns.
 */
using UnityEngine;

public class DummyBg : MonoBehaviour
{
    void OnClick()
    {
        if (onClickHandler != null)
            onClickHandler();
    }

    /// <summary>
    /// The delta is passed through unchanged.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (onDragHandler != null)
            onDragHandler(delta);
    }

    public delegate void OnClickDel();
    public delegate void OnDragDel(Vector2 delta);

    public OnClickDel onClickHandler;
    public OnDragDel onDragHandler;
}
