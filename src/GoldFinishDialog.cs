/*
 * Shows a gold amount with confirm and buy texts taken from a GoldFinishInfo, and on buy runs the
 * supplied callback and then closes itself. Init attaches the click handler and Dispose removes
 * it. SetData must run before a click, because the click calls the stored callback.
 */
using UnityEngine;

public class GoldFinishDialog : GUIDialog
{
    public System.Action CallbackConfirm;

    public UILabel labelConfirm;
    public UIButton buttonBuy;

    public UILabel labelGold;

    public void Init()
    {
        UIEventListener.Get(buttonBuy.gameObject).onClick = OnButtonBuyClicked;
    }

    public void SetData(GoldFinishInfo info)
    {
        labelGold.text = info.gold.ToString();
        labelConfirm.text = info.confirm;
        buttonBuy.title.text = info.buy;
        CallbackConfirm = info.callbackConfirm;
    }

    public void Dispose()
    {
        UIEventListener.Get(buttonBuy.gameObject).onClick = null;
    }

    void OnButtonBuyClicked(GameObject go)
    {
        CallbackConfirm();
        CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
    }
}

public class GoldFinishInfo
{
    public int gold;

    public string confirm;
    
    public string buy;

    public System.Action callbackConfirm;
}
