/*
 * Shows the player's ruby count and slides between a 90-unit vertical offset and its rest position
 * when opening and closing.
 */
using UnityEngine;


public class PayMenu : ChromeIconsMenu
{
    public UILabel lblRuby;
    public UIButton btnMore;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(0f, 90), new Vector2(), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(), new Vector2(0f, 90), closeDuration);
    }

    public void SetData(int rubyCnt)
    {
        lblRuby.text = string.Empty + rubyCnt;
    }
}
