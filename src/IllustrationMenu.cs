/*
 * Chrome icon that slides vertically and opens the illustration view through the main chrome's
 * event menu.
 */
using UnityEngine;

public class IllustrationMenu : ChromeIconsMenu
{
    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        GUIAnchor layout = GetComponent<GUIAnchor>();
        // Keeps x fixed and slides between y = layout.height when hidden and the negated anchored
        // y when shown; closing runs the same path backwards.
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(layout.position.x, layout.height), new Vector2(layout.position.x, -layout.position.y), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(layout.position.x, -layout.position.y), new Vector2(layout.position.x, layout.height), closeDuration);
    }

    public void OnIllustrationMenuClick()
    {
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.IllustrationView, null, false });
    }
}
