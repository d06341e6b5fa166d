/*
 * Drives a chrome icon menu that shows an alliance-help button with a count and slides in and out
 * from the left edge. InitMenu builds both slide animations from the anchor's size, and SetData
 * shows or hides the button.
 */
using System;
using UnityEngine;

public class AllianceHelpMenu : ChromeIconsMenu
{
    public UILabel lblHelp;
    public UILabel lblCount;
    public GameObject btnAllianceHelp;
    public Action hdlBtnAllianceClicked;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        var anchor = GetComponent<GUIAnchor>();
        float width = anchor.width;
        float standardY = anchor.Position.y;

        // Opening slides from one anchor width off-screen to x = 0 at the anchor's current y, and
        // closing reverses it; with width 200 it moves from -200 to 0.
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
             new Vector2(-width, standardY),
             new Vector2(0, standardY),
             openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
              new Vector2(0, standardY),
              new Vector2(-width, standardY),
              closeDuration);
    }

    public void OnAllianceHelpClick()
    {
        if (hdlBtnAllianceClicked != null)
        {
            hdlBtnAllianceClicked();
        }
        // The toaster shows on every click, whether or not a handler is set.
        App.GUIMgr.ShowTextToaster(DI18n.T("toaster.alliance_help_self"), -1f, false);
    }

    public void SetData(int allianceHelpCnt)
    {
        // Zero or negative counts hide the button and leave the labels unchanged.
        if (allianceHelpCnt > 0)
        {
            btnAllianceHelp.SetActive(true);
            lblHelp.text = DI18n.T("common.help");
            lblCount.text = "" + allianceHelpCnt;
        }
        else
        {
            btnAllianceHelp.SetActive(false);
        }
    }
}
