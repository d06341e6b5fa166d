/*
 * Keeps PayMenu's ruby label equal to the player's gold: it refreshes once at registration and
 * again on each PlayerUpdate event. The more button opens the payment dialog.
 */
using proto_structs;
using UnityEngine;

public class PayMenuMediator : Mediator<PayMenu>
{
    public override void OnRegister()
    {
        base.OnRegister();
        this.AddListener(EventId.PlayerUpdate, OnPlayerUpdate);

        UIEventListener.Get(View.btnMore.gameObject).onClick = OnClickMoreBtn;

        this.Refresh();

        AddListener(EventId.FTEInited, OnFTEInited);
    }

    private void OnPlayerUpdate(object param)
    {
        this.Refresh();
    }

    private void Refresh()
    {
        RpPlayer p = App.ProxyMgr.PlayerProxy.player;
        // gold is cast to int before display.
        View.SetData((int) p.gold);
    }

    private void OnClickMoreBtn(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.Payment);
    }

    private void OnFTEInited(object param)
    {
        FTEMask.AddTrigger("mainChromePaymentMenu", View.btnMore.gameObject);
    }
}
