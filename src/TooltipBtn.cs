/*
 * Shows the tooltip with msg while this object is pressed and hides it on release.
 */
using UnityEngine;

public class TooltipBtn : MonoBehaviour
{
    public Tooltip tooltip;
    public string msg;

    void Start()
    {
        // Assigning with = replaces any onPress handler already set on this object.
        UIEventListener.Get(this.gameObject).onPress = OnPressBtn;
    }

    void OnPressBtn(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            tooltip.ShowTooltip(msg);
        }
        else
        {
            tooltip.HideTooltip();
        }
    }
}
