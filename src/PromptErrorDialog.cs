/*
 * Error prompt whose confirm button only closes it.
 */
using UnityEngine;

// let OnConfirmClick() called to remove the dialog.
public class PromptErrorDialog : GUIDialog 
{
    public UILabel lblConfirm;
    public GUIAnchor dragContent;

    public void OnConfirmClick() {
        CloseSelf();
    }

    public void SetData(string error) 
    {
        lblConfirm.text = error;

        // Height is at least 500, e.g. a 120-high label gives a 500-high drag area.
        dragContent.Size = new Vector2(lblConfirm.width, Mathf.Max(lblConfirm.height, 500));
    }

}
