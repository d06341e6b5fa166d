using System;
using UnityEngine;

/// <summary>
/// Alarm icon shown while a march is fighting at the player's city; the mediator decides when it
/// shows and what a click does.
/// </summary>
public class CityAttackedMenu : ChromeIconsMenu
{
    public UILabel lblDesc;
    public GameObject btnIcon;

    public Action hdlClicked;

    void Awake()
    {
        UIEventListener.Get(btnIcon).onClick = go =>
        {
            if (hdlClicked != null)
                hdlClicked();
        };
    }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        lblDesc.text = DI18n.T("dialog.march.battling");
    }
}
