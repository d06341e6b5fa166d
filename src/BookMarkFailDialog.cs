/*
 * Dialog shown when the bookmark limit is reached. Init fills the four labels with localized text
 * and wires both buttons. Cancel only closes the dialog, while confirm closes it and then opens
 * the bookmark list.
 */
using UnityEngine;
using proto_structs;

public class BookMarkFailDialog : GUIDialog {

    public UILabel lbTitle;

    public GameObject btnConfirm;
    public GameObject btnCancel;

    public UILabel lbBtnConfirm;
    public UILabel lbBtnCancel;

    public UILabel lbInfo;

    public void Init() {
        lbTitle.text = DI18n.T("dialog.bookmark.limit.title");
        lbInfo.text = DI18n.T("dialog.bookmark.limit.desc");
        lbBtnConfirm.text = DI18n.T("button.manage_bookmark");
        lbBtnCancel.text = DI18n.T("button.cancel");

        // The click handlers are assigned only here, so the buttons do nothing until Init has run.
        UIEventListener.Get(btnCancel).onClick = OnCnancelClick;
        UIEventListener.Get(btnConfirm).onClick = OnConfirmClick;

    }

    private void OnCnancelClick(GameObject go) {
        
        CloseSelf();
    }

    /// <summary>
    /// open the bookmark list at the current map position
    /// </summary>
    private void OnConfirmClick(GameObject go) {

        CloseSelf();

        // Without an active map view there is no position to pass, so confirm just closes the
        // dialog.
        if (MapView.Current) {
            App.GUIMgr.OpenDialog(GUIDialogId.BookMarkList, MapView.Current.At);
        }
    }

}
