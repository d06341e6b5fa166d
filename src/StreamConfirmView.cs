using System;
using UnityEngine;

/// <summary>
/// The start-up message box GUIMgr.OpenStreamConfirm shows outside the dialog queue: a message
/// and one confirm button. The mediator assigns the click handler.
/// </summary>
public class StreamConfirmView : GUIView
{
    public UILabel lblConfirm;
    public UILabel lblBtn;
    public UIButton btnConfirm;

    public Action hdlBtnConfirmClicked;

    void Awake()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = go => OnBtnConfirmClicked();
    }

    public void SetData(string message)
    {
        lblConfirm.text = message;
        lblBtn.text = DI18n.T("button.confirm");
    }

    public void OnBtnConfirmClicked()
    {
        if (hdlBtnConfirmClicked != null)
            hdlBtnConfirmClicked();
    }
}
