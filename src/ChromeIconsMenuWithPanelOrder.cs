/*
 * Raises the sorting order of every UIPanel under this menu by Chrome.MAX_PRI while a GUIView is
 * attached and active, and puts the saved orders back on detach. The two coroutines share
 * _activing as a guard, so a call made while either one runs returns at once, and
 * mChildrenPanSortOrder keeps the original orders between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel))]
public class ChromeIconsMenuWithPanelOrder : ChromeIconsMenu
{
    Dictionary<Transform, int> mChildrenPanSortOrder = new Dictionary<Transform, int>();
    public IEnumerator AttachGUIViewAndActive(GUIViewId viewId, bool topOfAll, params object[] args)
    {
        if (_activing)
            yield break;

        _activing = true;

        UIPanel[] menuPnls = this.GetComponentsInChildren<UIPanel>(true);

        foreach (UIPanel menuPnl in menuPnls)
        {
            // Panels already at or above MAX_PRI are skipped, so their orders are neither lifted
            // again nor saved; for example, 20 is saved and becomes 1520.
            if (menuPnl.sortingOrder < Chrome.MAX_PRI)
            {
                mChildrenPanSortOrder[menuPnl.transform] = menuPnl.sortingOrder;
                menuPnl.sortingOrder += Chrome.MAX_PRI;
            }
        }
        SetFlags(args);
        IEnumerator attachTask = AttachGUIViewAndActiveImp(viewId, topOfAll, args);

        yield return attachTask;

        _activing = false;
        _activated = true;
    }

    public IEnumerator DettachGUIViewAndDeative()
    {
        if (_activing)
        {
            yield break;
        }
        _activing = true;

        yield return DettachGUIView();

        yield return DeactiveImp();

        UIPanel[] menuPnls = this.GetComponentsInChildren<UIPanel>(true);

        foreach (UIPanel menuPnl in menuPnls)
        {
            if (mChildrenPanSortOrder.ContainsKey(menuPnl.transform))
            {
                menuPnl.sortingOrder = mChildrenPanSortOrder[menuPnl.transform];
            }
            else
            {
                // Panels with no saved order, such as those skipped above, are reset to 0.
                menuPnl.sortingOrder = 0;
            }
        }

        mChildrenPanSortOrder.Clear();
        yield return AfterDeative();
        _activing = false;
        _activated = false;
    }

}
