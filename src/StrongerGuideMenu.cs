/*
 * Top-left guide-book icon, together with its mediator. The icon always reports itself shown and
 * never reports a notification, sets a localized label, and opens the guide dialog when clicked.
 * The mediator only forwards to its base.
 */
using UnityEngine;

public class StrongerGuideMenu : ChromeIconsMenu, ITopLeftIconMenu
{
    public UILabel nameLb;
    public GameObject menuRoot;

    #region ITopLeftIconMenu implementation

    public GameObject go
    {
        get
        {
            return gameObject;
        }
    }

    public bool isShown
    {
        // Fixed to true, so this icon is always part of the top-left layout.
        get
        {
            return true;
        }
    }

    public bool hasNotify
    {
        // Fixed to false; the icon never reports a notification.
        get
        {
            return false;
        }
    }

    #endregion

    #region initFunc
    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        nameLb.text = DI18n.T("button.guide_book");
    }

    #endregion
    #region callbacks
    public void OnClickGuideMenu()
    {
        // Opens a dialog rather than an event menu, unlike the shop icon.
        App.GUIMgr.OpenDialog(GUIDialogId.StrongerGuide);
    }
    #endregion
}

public class StrongerGuideMenuMediator : Mediator<StrongerGuideMenu>
{
    public StrongerGuideMenuMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
    }
}
