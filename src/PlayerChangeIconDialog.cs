/*
 * SetData rebuilds the icon grid from scratch: earlier items are destroyed, and _items and
 * _saveIcons are refilled in the same order, so index i of one always matches index i of the
 * other. Select then sets the preview, the grid toggles and the confirm button. The confirm
 * listener set in Awake passes the selected name on only when one is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Head icon picker: a grid of the icons the player may take (the default heads and the heads of
/// the generals owned), the current one marked; picking one and confirming hands its saved name
/// to hdlConfirm.
/// </summary>
public class PlayerChangeIconDialog : GUIDialog
{
    public UIGrid grid;
    public GameObject itemTemplate;
    public UISprite sprPreview;
    public UIButton btnConfirm;
    public UILabel lblBtnConfirm;

    public Action<string> hdlConfirm;

    /// <summary>
    /// Grid item objects, kept parallel to _saveIcons so that Select can compare each toggle's icon
    /// by index.
    /// </summary>
    readonly List<GameObject> _items = new List<GameObject>();
    readonly List<string> _saveIcons = new List<string>();
    string _selected;

    void Awake()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = go =>
        {
            if (hdlConfirm != null && !string.IsNullOrEmpty(_selected))
                hdlConfirm(_selected);
        };
    }

    /// <summary>
    /// saveIcons are saved icon names ("Defalut_01", "General_xxx").
    /// </summary>
    public void SetData(List<string> saveIcons, string current)
    {
        lblBtnConfirm.text = DI18n.T("button.confirm");
        foreach (var go in _items)
        {
            NGUITools.Destroy(go);
        }
        _items.Clear();
        _saveIcons.Clear();
        _saveIcons.AddRange(saveIcons);

        // Each item is a copy of itemTemplate, switched on, placed under the grid and given the
        // sprite of its saved name.
        for (int i = 0; i < saveIcons.Count; i++)
        {
            GameObject item = GameObject.Instantiate(itemTemplate) as GameObject;
            item.SetActive(true);
            Utils.AddChildAndReset(grid.gameObject, item, true, true);
            UISprite spr = item.GetComponentInChildren<UISprite>();
            if (spr != null)
            {
                spr.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, saveIcons[i]);
            }
            // Copied into a local on each pass, so each click lambda keeps its own icon and not
            // the loop index, which would equal Count once the loop ends.
            string icon = saveIcons[i];
            UIEventListener.Get(item).onClick = go => Select(icon);
            _items.Add(item);
        }
        // The grid is laid out once, after all items are added.
        grid.Reposition();
        Select(current);
    }

    void Select(string saveIcon)
    {
        _selected = saveIcon;
        // An empty or null name clears the preview instead of looking up a sprite.
        sprPreview.spriteName = string.IsNullOrEmpty(saveIcon) ? string.Empty : App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, saveIcon);
        for (int i = 0; i < _items.Count; i++)
        {
            UIToggle tgl = _items[i].GetComponent<UIToggle>();
            if (tgl != null)
            {
                tgl.value = _saveIcons[i] == saveIcon;
            }
        }
        // Confirm stays off when nothing is chosen or the choice equals the player's current icon.
        // Re-picking the current head therefore sends nothing.
        btnConfirm.isEnabled = !string.IsNullOrEmpty(saveIcon) && saveIcon != App.ProxyMgr.PlayerProxy.player.icon;
    }
}
