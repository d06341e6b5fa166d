/*
 * Shows a tip message with one of two footers: a flag object, or a button label whose text the
 * caller supplies. Confirming closes the dialog and then runs the stored callback, if any.
 */
using UnityEngine;

public class CommonTipInfoDialog : GUIDialog
{
    public UILabel lblConfirm;
    public UILabel lbBtn;
    public GameObject flag;

    System.Action callback;

    public void OnConfirmClick()
    {
        CloseSelf();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Does not touch callback, so one stored by an earlier call stays in place.
    /// </summary>
    public void SetData(string confirmation)
    {
        lbBtn.gameObject.SetActive(false);
        flag.SetActive(true);
        lblConfirm.text = confirmation;
    }

    public void SetData(string confirmation, System.Action cb)
    {
        callback = cb;
        lbBtn.gameObject.SetActive(false);
        flag.SetActive(true);
        lblConfirm.text = confirmation;
    }

    public void SetData(string confirmation, string btnStr, System.Action cb)
    {
        callback = cb;
        lblConfirm.text = confirmation;
        lbBtn.gameObject.SetActive(true);
        lbBtn.text = btnStr;
        flag.SetActive(false);
    }
}
