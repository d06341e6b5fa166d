/*
 * Popup dialog frame that starts parked off-screen and, when opened, sizes itself to its content
 * and slides up to the origin. Its close button closes the first GUIDialog found beneath it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIDialogTemplatePopup : GUIDialogTemplate
{
    public UIButton btnClose;

    public GoEaseType easeType = GoEaseType.BackOut;
    public float animDuration = 0.2f;

    public void OnBtnCloseClicked()
    {
        var dlg = this.GetComponentInChildren<GUIDialog>();
        if (dlg != null)
        {
            dlg.CloseSelf();
        }
    }

    public override IEnumerator OpeningAnimation()
    {
        GUIAnchor contentAnchor = Content.GetComponent<GUIAnchor>();
        // This local hides the inherited layout field, so the slide's start position is read from
        // this object's own GUIAnchor.
        GUIAnchor layout = this.GetComponent<GUIAnchor>();
        if (contentAnchor != null && layout != null)
        {
            layout.Size = contentAnchor.Size;
        }

        BaseAnimation openingAnim = new GUIAnchorSlideAnimation(this.GetLayoutFromGUIView(), layout.Position, new Vector2(0, 0f), animDuration);
        yield return openingAnim.DoAnimation();
    }

    public override void AfterAttachToUITree()
    {
        layout = this.GetLayoutFromGUIView();
        layout.Position = new Vector2(0, -2014f);
    }
}
