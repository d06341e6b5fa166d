/*
 * Resource bar for food, silver and wood that slides in horizontally. Clicking it opens the
 * resource statistics dialog. SetData forwards each amount and capacity pair to its item.
 */
using System;
using UnityEngine;
using proto_structs;
using Object = UnityEngine.Object;

public class ResourceMenu : ChromeIconsMenu
{
    #region sub-comps
    public ResourceMenuItem resourceFood;
    public ResourceMenuItem resourceSilver;
    public ResourceMenuItem resourceWood;
    #endregion

    #region init
    public ResourceMenu() 
    {
    }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        /* 初始化动画 */
        GUIAnchor anchor = this.GetComponent<GUIAnchor>();

        // Opens by sliding from x = Width, off screen to the right, to x = 0; closing plays the
        // reverse path at the same height.
        this.openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(anchor.Width, -anchor.position.y), new Vector2(0f, -anchor.position.y), openDuration);
        this.closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this),
            new Vector2(0f, -anchor.position.y), new Vector2(anchor.Width, -anchor.position.y), closeDuration);
        // Assigned with "=", so calling InitMenu again replaces the click handler instead of
        // stacking another one.
        UIEventListener.Get(this.gameObject).onClick = OnResourceClick;
    }
    #endregion

    #region public API
    /// <summary>
    /// Capacities come before amounts here, but each item takes the amount first.
    /// </summary>
    public void SetData(ulong foodCapacity, ulong food, ulong silverCapacity, ulong silver, ulong woodCapacity, ulong wood, bool needAnimation) 
    {
        resourceFood.SetData(food, foodCapacity, needAnimation);
        resourceSilver.SetData(silver, silverCapacity, needAnimation);
        resourceWood.SetData(wood, woodCapacity, needAnimation);
    }
    #endregion

    #region callbacks
    public void OnResourceClick(GameObject go) 
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ResourceStat);
    }
    #endregion
}
