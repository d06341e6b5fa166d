using System;
using UnityEngine;

/// <summary>
/// Mail writing dialog: recipient, subject and text inputs and a send button. A recipient given
/// by the opener (a player, or the whole alliance) is shown fixed; otherwise it is typed by name.
/// The mediator assigns hdlSend.
/// </summary>
public class NewMailDialog : GUIDialog
{
    public UILabel lblTitle;
    public UILabel lblRecipient;
    public UIInput iptRecipient;
    public UILabel lblSubject;
    public UIInput iptSubject;
    public UILabel lblContent;
    public UIInput iptContent;
    public UIButton btnSend;
    public UILabel lblBtnSend;

    /// <summary>
    /// (recipient name as typed or given, subject, content)
    /// </summary>
    public Action<string, string, string> hdlSend;

    void Awake()
    {
        UIEventListener.Get(btnSend.gameObject).onClick = go => OnSendClicked();
    }

    public void Init()
    {
        lblTitle.text = DI18n.T("button.mail");
        lblSubject.text = DI18n.T("dialog.mail.subject");
        lblContent.text = DI18n.T("dialog.mail.content");
        lblBtnSend.text = DI18n.T("button.mail");
    }

    /// <summary>
    /// A null recipient leaves the recipient input open.
    /// </summary>
    public void SetData(string recipient, string subject)
    {
        bool fixedRecipient = !string.IsNullOrEmpty(recipient);
        Utils.SetActive(iptRecipient.gameObject, !fixedRecipient);
        Utils.SetActive(lblRecipient.gameObject, fixedRecipient);
        lblRecipient.text = fixedRecipient ? recipient : string.Empty;
        iptRecipient.value = string.Empty;
        iptSubject.value = subject ?? string.Empty;
        iptContent.value = string.Empty;
    }

    void OnSendClicked()
    {
        if (hdlSend == null)
        {
            return;
        }
        string recipient = iptRecipient.gameObject.activeSelf ? iptRecipient.value : lblRecipient.text;
        hdlSend(recipient, iptSubject.value, iptContent.value);
    }
}
