/*
 * Shows the online gift icon in one of two states, with either a countdown or a claim label, and
 * forwards clicks to whatever handler the mediator sets. Opening and closing slide the menu in and
 * out from the left by its own width, keeping its vertical position.
 */
using proto_structs;
using UnityEngine;

public class OnlineGiftMenu : ChromeIconsMenu
{
    public GameObject root;
    public UILabel lift_time_label;
    public GameObject no_gift_icon;
    public GameObject gift_icon;

    /// <summary>
    /// Set by OnlineGiftMenuMediator; while it is null, clicks do nothing.
    /// </summary>
    public System.Action hdlGiftClicked = null;


    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        var anchor = GetComponent<GUIAnchor>();
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(-1 * anchor.Width, anchor.Position.y), new Vector2(0f, anchor.Position.y), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), 
            new Vector2(0f, anchor.Position.y), new Vector2(-1 * anchor.Width, anchor.Position.y), closeDuration);
    }
    /// <summary>
    /// left_time: -2 隐藏, -1 可领取, 其他为剩余毫秒数 不可领取
    /// </summary>
    public void InitView(long left_time)
    {
        // -2 hides the root object; nothing in this class shows it again, only the mediator.
        if (left_time == -2)
        {
            Utils.SetActive(root, false);
        }
        if (left_time == -1)
        {
            ChangeToCouldReceiveState();
        }
        else
        {
            ChangeToCouldNotReceiveState();
        }

        UpdateLeftTime(left_time);
    }

    public void ChangeToCouldReceiveState()
    {
        Utils.SetActive(gift_icon, true);
        Utils.SetActive(no_gift_icon, false);
    }

    public void ChangeToCouldNotReceiveState()
    {
        Utils.SetActive(gift_icon, false);
        Utils.SetActive(no_gift_icon, true);
    }

    public void UpdateLeftTime(long left_time)
    {
        if (left_time == -1)
        {
            lift_time_label.text = DI18n.T("button.claim");
            return;
        }

        // Milliseconds are truncated to whole seconds before formatting, so 61,999 ms displays as
        // 61 seconds.
        left_time = left_time / 1000;
        lift_time_label.text = TimeFormatter.FormatH2M2S2Trim((int)left_time);
    }

    public void OnBtnGiftClicked()
    {
        if (null != hdlGiftClicked)
            hdlGiftClicked();
    }
}
