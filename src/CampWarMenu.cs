using UnityEngine;

/// <summary>
/// Top-left icon of the camp war (border fortress) event; a click opens the camp war dialog.
/// </summary>
public class CampWarMenu : ChromeIconsMenu, ITopLeftIconMenu
{
    public UILabel nameLb;

    public GameObject go { get { return gameObject; } }
    public bool isShown { get { return true; } }
    public bool hasNotify { get { return false; } }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        if (nameLb != null)
        {
            nameLb.text = DI18n.T("border_fortress.warfare.tab");
        }
    }

    public void OnClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.CampWar, false);
    }
}
