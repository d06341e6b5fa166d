/*
 * Top-left shop icon, together with its mediator. The icon always reports itself shown and never
 * reports a notification, sets a localized label, and opens the item shop view when clicked. The
 * mediator only forwards to its base.
 */
using UnityEngine;

/// <summary>
/// 商店菜单
/// </summary>
public class ShopMenu : ChromeIconsMenu, ITopLeftIconMenu
{  
    public UILabel nameLb;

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
        // Fixed to true, so the top-left layout always includes this icon.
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

    #region init

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        nameLb.text = DI18n.T("button.shop");
    }

    #endregion

    #region callbacks
    public void OnClickShopMenu()
    {
        // No quest is passed, so the second slot of the array is null.
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, null, false });
    }
    #endregion
}

/// <summary>
/// 商店菜单Mediator
/// </summary>
public class ShopMenuMediator : Mediator<ShopMenu>
{

    public ShopMenuMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
    }

   
}
