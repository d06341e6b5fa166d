/*
 * Mediates the rebirth dialog. OnOpen stores the general name from the RebornInfo and fills the
 * view. The button handler checks the name and gold, asks for confirmation, then asks the proxy to
 * perform the rebirth. On completion it closes the dialog, posts GeneralReBirthSuccess so the
 * management screen refreshes, and shows a toast.
 */
using System;
using EventKit;
using UnityEngine;

public class GeneralReBirthMediator : Mediator<GeneralReBirthDialog>
{
    private string _curGeneralName = string.Empty;
    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlBtnReBirthHandle = GeneralRebirth;
    }
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        var info = param as GeneralProxy.RebornInfo;
        _curGeneralName = info.generalName;
        View.SetData(info);
    }

    private void GeneralRebirth()
    {
        if (string.IsNullOrEmpty(_curGeneralName))
            return;

        // A zero cost skips the gold check. When gold is short, no confirmation is shown.
        if (View.goldCost > 0 && !App.ProxyMgr.PlayerProxy.IsEnoughGold(View.goldCost))
        {
            return;
        }
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("popup.general.reborn.attention"), () => 
        {
            App.ProxyMgr.GeneralProxy.Reborn(_curGeneralName, () =>
            {
                View.CloseSelf();
                App.EventMgr.Post(EventId.GeneralReBirthSuccess, null);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.general.reborn.get"));
            });
        }));
       
        
    }
}
