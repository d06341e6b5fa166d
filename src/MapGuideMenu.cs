/*
 * Map guide chrome icon: Init hides it and sets its localized title, and a click opens the map
 * scene guide dialog.
 */
using UnityEngine;

public class MapGuideMenu : ChromeIconsMenu
{
    public UILabel lbl_title;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        GUIAnchor layout = GetComponent<GUIAnchor>();
    }

    public void Init()
    {
        Utils.SetActive(gameObject, false);

        lbl_title.text = DI18n.T("button.world_map_illustration.name");
    }

    public void OnBtnClick() 
    {
        App.GUIMgr.OpenDialog(GUIDialogId.MapSceneGuide);
    }
}
