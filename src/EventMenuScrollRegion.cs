using UnityEngine;

/// <summary>
/// The event menu's scroll area: an NGUI click on it that reaches no item raises onClickHandler;
/// an unassigned handler drops the click.
/// </summary>
public class EventMenuScrollRegion : MonoBehaviour
{
    public System.Action onClickHandler;

    void OnClick()
    {
        if (onClickHandler != null)
            onClickHandler();
    }
}
