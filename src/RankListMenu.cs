/*
 * Top bar menu for the rank list that slides vertically and opens the rank list view when clicked.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class RankListMenu : ChromeIconsMenu
{
    #region init
    public RankListMenu() 
    {
    }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        /* 初始化动画 */
        GUIAnchor anchor = this.GetComponent<GUIAnchor>();
        // Slides from y = height, above the screen, down to the anchored position; closing plays
        // the reverse path.
        this.openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(anchor.position.x, anchor.height), new Vector2(anchor.position.x, -anchor.position.y), openDuration);
        this.closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(anchor.position.x, -anchor.position.y), new Vector2(anchor.position.x, anchor.height), closeDuration);
    }
    #endregion
    #region callbacks
    public void OnRankListMenuClick() 
    {
        // No quest is passed, so the second slot of the array is null.
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.RankListView, null, false });
    }
    #endregion
}
