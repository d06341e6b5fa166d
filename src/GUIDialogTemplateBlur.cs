/*
 * Frames a dialog over a blurred copy of the screen. Blur is switched on only while a screenshot
 * is captured, and the capture callback puts that texture on the background and then switches blur
 * off. Closing is forwarded to the first GUIDialog found among the children.
 */
using UnityEngine;

public class GUIDialogTemplateBlur : GUIDialogTemplate
{
    public UITexture blurBg;

    public UIButton btnClose;

    public override void BeforeAttachToUITree()
    {
        App.GUIMgr.BlurEnabled = true;
        App.GUIMgr.CaptureScreenShot(delegate (RenderTexture rt)
        {
            blurBg.mainTexture = rt;
            App.GUIMgr.BlurEnabled = false;
        });
    }

    public override void AfterAttachToUITree()
    {
        //调整mask的anchor覆盖全屏        
        for (Transform t = this.transform.parent; t != null; t = t.parent)
        {
            // Walks up from the parent, and the first ancestor with a GUIAnchor becomes the
            // background's anchor parent, so the background stretches over that ancestor's area.
            if (t.GetComponent<GUIAnchor>() != null)
            {
                blurBg.GetComponent<GUIAnchor>().ParentAnchor = t.GetComponent<GUIAnchor>();
                break;
            }
        }
    }

    public override void HideCloseButton()
    {
        btnClose.gameObject.SetActive(false);
    }

    public override void UpdateStyle(int style)
    {
        // The style number picks the child Bg/styleN, so style 2 shows Bg/style2; a missing child
        // is ignored.
        var top = transform.FindChild("Bg/style" + style);
        if (top)
        {
            top.gameObject.SetActive(true);
        }
    }

    public void OnClose()
    {
        var dlg = GetComponentInChildren<GUIDialog>();
        if (dlg != null)
        {
            dlg.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }
    }
}
