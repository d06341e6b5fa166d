using System;
using UnityEngine;

/// <summary>
/// One entry of the alliance page menu: its name, the count of unread things (a badge) or a
/// plain notice, and whether it is the page shown.
/// </summary>
public class AllianceFuncMenuItem : MonoBehaviour
{
    public UILabel lblName;
    public UISprite sprSelected;
    public GameObject unreadRoot;
    public UILabel lblUnread;
    public GameObject notifyFlag;

    public AllianceMenuInfo info = new AllianceMenuInfo();
    public Action<AllianceFuncMenuId> hdlClicked;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go =>
        {
            if (hdlClicked != null)
                hdlClicked(info.menuId);
        };
    }

    public void SetData(AllianceMenuInfo menuInfo)
    {
        info = menuInfo;
        lblName.text = DI18n.T("alliance.func_menu." + menuInfo.menuId.ToString().ToLower());
        Refresh();
    }

    public void Refresh()
    {
        Utils.SetActive(sprSelected.gameObject, info.isSelect);
        Utils.SetActive(unreadRoot, info.unReadCount > 0);
        lblUnread.text = info.unReadCount.ToString();
        Utils.SetActive(notifyFlag, info.unReadCount == 0 && info.specialnotify > 0);
    }
}
