/*
 * Connects the monthly-card activity view to PaymentProxy. On register it installs the view's
 * claim and buy handlers and subscribes to PaymentStatusUpdate, which makes the view rebuild its
 * buttons. OnOpen initialises the view each time it opens, and OnBeforeRemove drops the
 * subscription. Claiming looks for a claimable card and asks PaymentProxy to claim it, showing a
 * toaster when done. Buying either opens the payment dialog or shows a confirmation with an error
 * text.
 */
using System;
using System.Collections.Generic;

public class ActivityPaymentMediator : Mediator<ActivityPaymentView>
{
    public ActivityPaymentMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        base.View.gotHandle = new Action(this.GotCkickHandle);
        base.View.gotoBuyHandle = new Action(this.OnGotoBuyClickHandle);
        base.AddListener(EventId.PaymentStatusUpdate, new EventKit.EventHandler(this.OnPayMentUpdate));
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        base.View.Init();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
        base.RmListener(EventId.PaymentStatusUpdate);
    }

    private void GotCkickHandle()
    {
        bool flag = false;
        string id = string.Empty;
        List<string> allPaymnetIds = App.ProxyMgr.PaymentProxy.GetAllPaymnetIds();
        // The loop does not stop early, so if several cards are claimable, the id of the last one
        // is kept.
        for (int i = 0; i < allPaymnetIds.Count; i++)
        {
            proto_structs.PaymentGoldMineRec goldmine = App.ProxyMgr.PaymentProxy.GetGoldmine(allPaymnetIds[i]);
            if ((goldmine != null) && PaymentProxy.CanClaimGoldmine(goldmine))
            {
                id = goldmine.id;
                flag = true;
            }
        }
        // Nothing happens when no card can be claimed or when the claimable card has an empty id.
        if (flag && !string.IsNullOrEmpty(id))
        {
            // The toaster appears from the callback given to ClaimGoldmine, not at once.
            App.ProxyMgr.PaymentProxy.ClaimGoldmine(id, delegate {
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.monthlycard_bonus_claimed"), -1f, false);
            });
        }
    }

    private void OnGotoBuyClickHandle()
    {
        List<string> allPaymnetIds = App.ProxyMgr.PaymentProxy.GetAllPaymnetIds();
        // With an empty id list, the payment dialog opens without any check. Otherwise only the
        // first id decides whether buying is allowed.
        if (allPaymnetIds.Count > 0)
        {
            string vipInfo = allPaymnetIds[0];
            if (App.ProxyMgr.PaymentProxy.CanBuyGoldmine(vipInfo))
            {
                // The activity dialog is closed first, so it does not stay open under the payment
                // dialog.
                App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
            }
            else
            {
                App.GUIMgr.OpenConfirmation(DI18n.T("popup.monthly_card.remainingdays.error"), null);
            }
        }
        else
        {
            App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        }
    }

    private void OnPayMentUpdate(object param)
    {
        // The view may already be gone when the payment event fires, so it is checked first.
        if (base.View != null)
        {
            base.View.UpdateView();
        }
    }
}
