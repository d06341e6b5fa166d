using System;
using proto_structs;
using UnityEngine;

/// <summary>
/// Login notice: the server announcement, or the reason a realm refused the login, with a title,
/// a text and a confirm button whose handler the mediator sets.
/// </summary>
public class AnnouncementDialog : GUIDialog
{
    public UILabel lblTitle;
    public UILabel lblContent;
    public UIButton btnConfirm;
    public UILabel lblBtnConfirm;

    public Action hdlBtnConfirmClicked;

    public void Init()
    {
        lblBtnConfirm.text = DI18n.T("button.confirm");
        UIEventListener.Get(btnConfirm.gameObject).onClick = go => OnBtnConfirmClicked();
    }

    /// <summary>
    /// A null announcement leaves both texts empty.
    /// </summary>
    public void SetData(Announcement announcement)
    {
        lblTitle.text = announcement == null ? string.Empty : announcement.title;
        lblContent.text = announcement == null ? string.Empty : announcement.content;
    }

    public void SetData(RpRealmValidateFailed failed)
    {
        lblTitle.text = failed.title;
        lblContent.text = failed.content;
    }

    public void OnBtnConfirmClicked()
    {
        if (hdlBtnConfirmClicked != null)
        {
            hdlBtnConfirmClicked();
        }
    }
}
