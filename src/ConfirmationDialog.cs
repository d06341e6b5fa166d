/*
 * Confirmation dialog that displays a message with either a flag object or a button label carrying
 * caller-given text, and keeps an optional callback for confirm.
 */
using UnityEngine;

// let OnConfirmClick() called to remove the dialog.
public class ConfirmationDialog : GUIDialog 
{
    public UILabel lblConfirm;
    public UILabel lbBtn;
    public GameObject flag;

    System.Action callback;

    public void OnConfirmClick()
    {
        // The close request is issued before the callback runs, so the callback executes after the
        // dialog has asked to close.
        CloseSelf();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Keeps whatever callback was stored before.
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
