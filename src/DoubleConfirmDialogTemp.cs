/*
 * Confirmation dialog view. Init sets the message and the localized button labels, and each button
 * click is passed to a handler delegate that the owning mediator assigns.
 */
using System;
using UnityEngine;

public class DoubleConfirmDialogTemp : GUIDialog
{
    public UILabel lblDesc;
    public UILabel lblCancel;
    public UILabel lblConfirm;

    public UIButton btnCancel;
    public UIButton btnConfirm;

    //    #Delegates
    public Action hdlBtnCancelClicked;
    public Action hdlBtnConfirmClicked;

    public void Init(string desc)
    {
        this.lblDesc.text = desc;
        this.lblCancel.text = DI18n.T("button.cancel");
        this.lblConfirm.text = DI18n.T("button.confirm");
    }

    /// <summary>
    /// When no handler is assigned, the click is ignored.
    /// </summary>
    public void OnBtnCancelClicked()
    {
        if (this.hdlBtnCancelClicked != null)
            this.hdlBtnCancelClicked();
    }

    public void OnBtnConfirmClicked()
    {
        if (this.hdlBtnConfirmClicked != null)
            this.hdlBtnConfirmClicked();
    }
}
