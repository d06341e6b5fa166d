/*
 * Shows one account entry: SetData copies an AccountInfo's description, button caption and click
 * callback, and OnBtnClick forwards the button press to that callback.
 */
using UnityEngine;

public class AccountItem : MonoBehaviour {

    public UILabel lblDesc;
    public UILabel lblBtn;

    public System.Action onClickHandler;

    public void SetData(GameSettingMgr.AccountInfo info)
    {
        lblDesc.text = info.desc;
        lblBtn.text = info.btnDesc;
        onClickHandler = info.onClickHandler;

        lblDesc.GetComponent<GUIAnchor>().SetDirty();
        lblBtn.GetComponent<GUIAnchor>().SetDirty();
    }

    public void OnBtnClick()
    {
        // Does nothing if SetData has not run or the info had no handler.
        if (onClickHandler != null)
            onClickHandler();
    }
}
