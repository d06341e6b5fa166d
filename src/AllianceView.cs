using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Alliance channel of the event menu. Without an alliance two tabs, join and create, sit above
/// the pages; the menu lists the pages the mediator allows (AllianceFuncMenuId order) with their
/// badges, and the page views are loaded under subViewParentObj. Choosing an entry marks it and
/// hands its id to hdlChangeMenu.
/// </summary>
public class AllianceView : GUIView
{
    public UIToggle tglJoin;
    public UIToggle tglCreate;
    public UIGrid menuListView;
    public AllianceFuncMenuItem menuItemTemplate;
    public GameObject subViewParentObj;

    public Action<AllianceFuncMenuId> hdlChangeMenu;

    readonly Dictionary<AllianceFuncMenuId, AllianceFuncMenuItem> _items = new Dictionary<AllianceFuncMenuId, AllianceFuncMenuItem>();
    AllianceFuncMenuId _selected = AllianceFuncMenuId.None;

    public void Init()
    {
        Utils.SetActive(menuItemTemplate.gameObject, false);
    }

    public void InitToggleLabel()
    {
        foreach (var label in tglJoin.GetComponentsInChildren<UILabel>(true))
        {
            label.text = DI18n.T("button.join_alliance");
        }
        foreach (var label in tglCreate.GetComponentsInChildren<UILabel>(true))
        {
            label.text = DI18n.T("button.create_alliance");
        }
    }

    /// <summary>
    /// The join and create tabs show only without an alliance.
    /// </summary>
    public void UpdateToggleAndMenuItem(AllianceFuncMenuId selectMenuId)
    {
        bool hasAlliance = App.ProxyMgr.AllianceProxy.HasAlliance();
        Utils.SetActive(tglJoin.gameObject, !hasAlliance);
        Utils.SetActive(tglCreate.gameObject, !hasAlliance);
        Utils.SetActive(menuListView.gameObject, hasAlliance || selectMenuId != AllianceFuncMenuId.Create);
    }

    /// <summary>
    /// Rebuilds the menu from menuIds, in the order of the enum.
    /// </summary>
    public void LoadFuncMenu(HashSet<AllianceFuncMenuId> menuIds, Dictionary<AllianceFuncMenuId, uint> unread, Dictionary<AllianceFuncMenuId, int> special)
    {
        foreach (var item in _items.Values)
        {
            NGUITools.Destroy(item.gameObject);
        }
        _items.Clear();

        foreach (AllianceFuncMenuId id in Enum.GetValues(typeof(AllianceFuncMenuId)))
        {
            // Create is reached by its tab, not by the menu.
            if (!menuIds.Contains(id) || id == AllianceFuncMenuId.Create)
            {
                continue;
            }
            var item = GameObject.Instantiate(menuItemTemplate) as AllianceFuncMenuItem;
            Utils.SetActive(item.gameObject, true);
            Utils.AddChildAndReset(menuListView.gameObject, item.gameObject, true, true);
            var info = new AllianceMenuInfo();
            info.menuId = id;
            uint count;
            info.unReadCount = unread.TryGetValue(id, out count) ? count : 0;
            int notify;
            info.specialnotify = special.TryGetValue(id, out notify) ? notify : 0;
            info.isSelect = id == _selected;
            item.hdlClicked = onFuncMenuSelect;
            item.SetData(info);
            _items.Add(id, item);
        }
        menuListView.Reposition();
    }

    /// <summary>
    /// Marks the entry (when listed) and asks the mediator to show its page.
    /// </summary>
    public void SetShowMenu(AllianceFuncMenuId menuId)
    {
        onFuncMenuSelect(menuId);
    }

    public void onFuncMenuSelect(AllianceFuncMenuId menuId)
    {
        _selected = menuId;
        foreach (var pair in _items)
        {
            pair.Value.info.isSelect = pair.Key == menuId;
            pair.Value.Refresh();
        }
        if (hdlChangeMenu != null)
        {
            hdlChangeMenu(menuId);
        }
    }

    public void updateFuncMenu(AllianceFuncMenuId menuId, uint unreadCount, int specialNotify)
    {
        AllianceFuncMenuItem item;
        if (_items.TryGetValue(menuId, out item))
        {
            item.info.unReadCount = unreadCount;
            item.info.specialnotify = specialNotify;
            item.Refresh();
        }
    }
}
