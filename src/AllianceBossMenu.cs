using System;
using UnityEngine;

/// <summary>
/// Icon of the alliance monster that is open; the mediator shows it, sets the monster and handles
/// the click, which toggles the monster list.
/// </summary>
public class AllianceBossMenu : ChromeIconsMenu
{
    public LoadTexture bossTex;

    public Action handleClick;

    void Awake()
    {
        UIEventListener.Get(bossTex.gameObject).onClick = go =>
        {
            if (handleClick != null)
                handleClick();
        };
    }

    public void SetData(string allianceBossId)
    {
        var gds = GDSKit.alliance_boss.GetInstance(allianceBossId);
        if (gds != null)
        {
            bossTex.spriteName = AllianceBossProxy.GetBigIcon(gds.alliance_boss_icon);
        }
    }
}
