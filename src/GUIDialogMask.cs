/*
 * Relays a mask click to hdlMaskClicked, doing nothing when no handler is assigned.
 */
using UnityEngine;

public class GUIDialogMask : MonoBehaviour
{
    public System.Action hdlMaskClicked;

    public void OnMaskClick() {
        if (this.hdlMaskClicked != null) {
            this.hdlMaskClicked();
        }
    }
}
