/*
 * Slide-in menu view that relays clicks from its tip button and its unfold view to the two public
 * handler fields, which a mediator assigns. It also exposes switches for the new-message marker
 * and the unfold view. InitMenu must run before any click can be relayed, because it wires both
 * click sources and builds the open and close slide animations.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerTipsMenu : ChromeIconsMenu
{
    public GameObject content;
    public GameObject newMsgTips;
    public UIButton button;
    public TriggerTipsUnfoldView unfoldView;

    /// <summary>
    /// Called with no arguments when the tip button is clicked; while null, clicks are ignored.
    /// </summary>
    public System.Action hdlOnTipButtonClicked;
    /// <summary>
    /// Receives the category of the unfold item that was clicked, relayed from unfoldView.
    /// </summary>
    public System.Action<TriggerTipsUnfoldView.UnfoldViewType> hdlOnUnfoldViewClicked;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        // Init hides the item template before any items are cloned from it.
        unfoldView.Init();

        EventDelegate.Add(button.onClick, OnTipButtonClicked);
        unfoldView.hdlOnClicked += OnUnfoldViewClicked;

        // The slide distance equals the anchor's width, with y unchanged: opening moves the menu
        // from fully off to the left (x = -width) to x = 0, and closing moves it back.
        GUIAnchor anchor = GetComponent<GUIAnchor>();
        float width = anchor.width;
        float y = anchor.Position.y;
        //on open
        openingAnim =
            new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
                                        new Vector2(-width, y), new Vector2(0, y), openDuration);
        //on close.
        closingAnim =
            new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
                                        new Vector2(0, y), new Vector2(-width, y), closeDuration);
    }

    public void UpdateUnfoldViewInfo(List<TriggerTipsUnfoldView.UnfoldViewInfo> unfoldInfos)
    {
        unfoldView.SetData(unfoldInfos);
    }

    public void HeartBeat()
    {
        unfoldView.HeartBeat();
    }

    public void SetNewMsgTips(bool isShow)
    {
        Utils.SetActive(newMsgTips, isShow);
    }

    public void SetUnfoldViewStatus(bool isShow)
    {
        Utils.SetActive(unfoldView.gameObject, isShow);
    }

    protected void OnTipButtonClicked()
    {
        if (hdlOnTipButtonClicked != null)
        {
            hdlOnTipButtonClicked();
        }
    }

    protected void OnUnfoldViewClicked(TriggerTipsUnfoldView.UnfoldViewType type)
    {
        if (hdlOnUnfoldViewClicked != null)
        {
            hdlOnUnfoldViewClicked(type);
        }
    }
}
