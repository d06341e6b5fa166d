/*
 * Dialog frame that is parked off-screen at y -2014 once attached, and slides its layout up to the
 * origin over animDuration when opened.
 */
using System.Collections;
using UnityEngine;

public class GUIDialogTemplateMain : GUIDialogTemplate
{
    public GoEaseType easeType = GoEaseType.BackOut;
    public float animDuration = 0.2f;

    public override IEnumerator OpeningAnimation()
    {
        BaseAnimation openingAnim = new GUIAnchorSlideAnimation(this.GetLayoutFromGUIView(), layout.Position, new Vector2(0, 0f), animDuration);

        yield return openingAnim.DoAnimation();
    }

    public override void AfterAttachToUITree()
    {
        layout = this.GetLayoutFromGUIView();
        layout.Position = new Vector2(0, -2014f);
    }
}
