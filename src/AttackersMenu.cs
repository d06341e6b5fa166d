using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Warning icon for hostile marches the sentry can see; it shows their number and opens the
/// details of the first of them. Hidden while there are none.
/// </summary>
public class AttackersMenu : ChromeIconsMenu
{
    public UILabel lblCount;
    public GameObject btnIcon;

    void Awake()
    {
        UIEventListener.Get(btnIcon).onClick = OnIconClicked;
    }

    public void Refresh()
    {
        // The sentry is consulted only when some march is coming, as the main chrome does.
        int count = 0;
        if (App.ProxyMgr.MarchProxy.AttackerMarches.Count > 0)
        {
            var marches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
            count = marches == null ? 0 : marches.Count;
        }
        lblCount.text = count.ToString();
        Utils.SetActive(gameObject, count > 0);
    }

    MarchVO FirstMarch()
    {
        var marches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
        if (marches == null)
        {
            return null;
        }
        foreach (var march in marches.Values)
        {
            return march;
        }
        return null;
    }

    void OnIconClicked(GameObject go)
    {
        var march = FirstMarch();
        if (march != null)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.AttackersDetail, march.MarchInfo);
        }
    }
}
