/*
 * Lays out the top-left icon menus in a grid over a background sprite and folds them away behind a
 * toggle. Each listed menu is cast to ITopLeftIconMenu, whose isShown, go and hasNotify decide
 * which icons are active, how wide the background is and whether the notify dot shows. Folding
 * hides the icons and squashes the background horizontally. Unfolding restores the scale and shows
 * the icons only after the tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TopLeftMenuLayout : MonoBehaviour
{
    public UISprite spriteBackground;
    public UISprite spriteNotify;
    public UISprite spriteFold;
    public UIGrid gridItem;
    bool isFolded = false;
    bool isTweening;
    List<ChromeIconsMenu> menuList = new List<ChromeIconsMenu>();

	public List<ChromeIconsMenu> TopLeftMenus{ get { return menuList; } }

    void Awake() {
        UIEventListener.Get(spriteFold.gameObject).onClick = OnClicked;
    }

    void OnDestroy() {
        UIEventListener.Get(spriteFold.gameObject).onClick = null;
    }

    public bool IsFolded { get { return isFolded; } }

    public void AddSubMenu(ChromeIconsMenu menu) {
        menuList.Add(menu);
        Utils.AddChildAndReset(gridItem.gameObject, menu.gameObject, true, true);
    }

    /// <summary>
    /// The background width is the cell width times the number of shown menus, e.g. 80 by 3 gives
    /// 240. The collider is sized to match and centred at half width and half height.
    /// </summary>
    public void Layout() {
        int shownMenus = 0;
        for (int i = 0; i < menuList.Count; i++) {
            var menu = menuList[i];
            ITopLeftIconMenu topLeftIconMenu = (ITopLeftIconMenu)menu;
            topLeftIconMenu.go.SetActive(topLeftIconMenu.isShown);
            if (topLeftIconMenu.isShown) shownMenus ++;
        }
        gridItem.Reposition();
        spriteBackground.width = Mathf.RoundToInt(gridItem.cellWidth * shownMenus);
        BoxCollider boxCollider = spriteBackground.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(spriteBackground.width, gridItem.cellHeight, 0);
        boxCollider.center = new Vector3(spriteBackground.width * 0.5f, gridItem.cellHeight * 0.5f, 0);
    }

    /// <summary>
    /// The notify dot shows only while folded, and only if any shown icon has a notification.
    /// </summary>
    public void OnHeartBeat() {
        bool hasNotify = false;
        ForeachShownIcons(delegate(ITopLeftIconMenu menu) {
            hasNotify |= menu.hasNotify;
        });
        if (isFolded) spriteNotify.gameObject.SetActive(hasNotify);
        else spriteNotify.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clicks are ignored while a tween runs. isFolded flips before the tween ends, so the finish
    /// callback sees the new state and shows the icons only after unfolding.
    /// </summary>
    public void OnClicked(GameObject go) {
        if (isTweening) return;
        if (!isFolded) {
            ShowChromeIcons(false);
        }
        TweenScale tween = null;
        if (isFolded) {
            tween = TweenScale.Begin(spriteBackground.gameObject, 0.2f, Vector3.one);
            spriteFold.spriteName = "toggle_unfold";
        }
        else {
            tween = TweenScale.Begin(spriteBackground.gameObject, 0.2f, new Vector3(0, 1, 1));
            spriteFold.spriteName = "toggle_fold";
        }
        isFolded = !isFolded;
        tween.SetOnFinished(new EventDelegate.Callback(() => {
            if (!isFolded) {
                ShowChromeIcons(true);
            }
            isTweening = false;
        }));

        isTweening = true;
    }

    private void ShowChromeIcons(bool state) {
        ForeachShownIcons((ITopLeftIconMenu menu) => {
            menu.go.SetActive(state);
        });
    }

    private void ForeachShownIcons(Action<ITopLeftIconMenu> menuAction) {
        for (int i = 0; i < menuList.Count; i++) {
            var menu = menuList[i];
            ITopLeftIconMenu topLeftIconMenu = (ITopLeftIconMenu)menu;
            if (topLeftIconMenu.isShown && menuAction != null) menuAction(topLeftIconMenu);
        }
    }
}
