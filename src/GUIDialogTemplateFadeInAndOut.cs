/*
 * Dialog frame that fades its content in instead of sliding it. After attaching, it parks the
 * layout off-screen. The opening animation then snaps the layout to the origin and tweens the
 * content panel's alpha from 0 to 1. Closing happens at once, with no animation.
 */
using System.Collections;
using UnityEngine;

public class GUIDialogTemplateFadeInAndOut : GUIDialogTemplate
{
    public UIButton btnClose;
    public GoEaseType easeType = GoEaseType.BackOut;
    public float animDuration = .6f;

    public override IEnumerator OpeningAnimation()
    {
        this.GetLayoutFromGUIView().Position = new Vector2(0, 0);
        var pnl = Content.gameObject.GetOrAddComponent<UIPanel>();
        BaseAnimation openingAnim = new UIPanelAlphaAnimation(pnl, 0f, 1f, animDuration);

        yield return openingAnim.DoAnimation();
        // The coroutine can outlive the dialog; Unity's null check keeps the close-button trigger
        // from being registered on a destroyed object.
        if (this == null) yield break;
        FTEMask.AddTrigger("DialogTemplateCloseButton", transform.FindChild("btnClose").gameObject);
    }

    public override IEnumerator ClosingAnimation()
    {
        yield break;
    }

    public void OnClose()
    {
        var dlg = this.GetComponentInChildren<GUIDialog>();
        if (dlg != null)
        {
            dlg.CloseSelf();
        }
    }

    public void HideBg()
    {
        transform.FindChild("Bg").gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
    }

    public override void HideCloseButton()
    {
        btnClose.gameObject.SetActive(false);
    }

    public override void AfterAttachToUITree()
    {
        layout = this.GetLayoutFromGUIView();
        layout.Position = new Vector2(0, -2014f);
    }

    public override void UpdateStyle(int style)
    {
        // Turns on a child under Bg named "style" plus the number, so style 2 looks for Bg/style2;
        // an unknown style does nothing.
        Transform panel = transform.FindChild("Bg/style" + style);
        if (panel)
        {
            panel.gameObject.SetActive(true);
        }
    }
}
