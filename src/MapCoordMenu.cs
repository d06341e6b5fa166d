using System;
using UnityEngine;

/// <summary>
/// Map coordinate bar: shows the coordinate at the centre of the map and has the search and
/// bookmark buttons; the mediator assigns the click handlers.
/// </summary>
public class MapCoordMenu : ChromeIconsMenu
{
    public UILabel lblCoord;
    public GameObject btnSearch;
    public GameObject btnBookmark;

    public Action hdlBtnSearchClicked;
    public Action hdlBtnBookMark;

    void Awake()
    {
        UIEventListener.Get(btnSearch).onClick = go => OnBtnSearchClicked();
        UIEventListener.Get(btnBookmark).onClick = go => OnBtnBookmarkClicked();
    }

    public void SetActive(bool active)
    {
        Utils.SetActive(gameObject, active);
    }

    public void SetData(Coord c)
    {
        lblCoord.text = string.Format("X:{0} Y:{1}", c.x, c.y);
    }

    public void OnBtnSearchClicked()
    {
        if (hdlBtnSearchClicked != null)
            hdlBtnSearchClicked();
    }

    public void OnBtnBookmarkClicked()
    {
        if (hdlBtnBookMark != null)
            hdlBtnBookMark();
    }
}
