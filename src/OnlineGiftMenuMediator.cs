/*
 * Keeps the gift menu in step with OnlineGiftProxy. A new gift event from the server resets and
 * redraws the menu, each heartbeat refreshes the countdown, and a click on a claimable gift sends
 * the claim request. is_could_receive stops heartbeat updates once the gift becomes claimable,
 * until the next gift event clears it.
 */
using common;
using proto_structs;
using UnityEngine;

public class OnlineGiftMenuMediator : Mediator<OnlineGiftMenu>
{
    private bool is_could_receive = false;
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.OnlineGift, OnOnlineGiftUpdate);
        AddListener(EventId.HeartBeat, UpdateLeftTime);

        AddListener(EventId.FTEInited, this.OnFTEInited);

        View.hdlGiftClicked = OnGiftClicked;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        var left_time = App.ProxyMgr.OnlineGiftProxy.GetLeftTime();

        View.InitView(left_time);
    }

    void OnOnlineGiftUpdate(object param)
    {
        // Shows the root again after OnGiftClicked or InitView hid it.
        Utils.SetActive(View.root,true);
        this.is_could_receive = false;
        var left_time = App.ProxyMgr.OnlineGiftProxy.GetLeftTime();
        View.InitView(left_time);
    }

    void UpdateLeftTime(object param)
    {
        // The switch to claimable happens here when the countdown runs out; -2 means there is no
        // gift data yet, so nothing is touched.
        if (is_could_receive)
        {
            return;
        }
        var left_time = App.ProxyMgr.OnlineGiftProxy.GetLeftTime();
        if (left_time == -2)
        {
            return;
        }
        if (left_time == -1)
        {
            View.ChangeToCouldReceiveState();
            is_could_receive = true;
        }
        View.UpdateLeftTime(left_time);
    }

    void OnGiftClicked()
    {
        // Claims are refused while a quest toaster is showing, during any FTE, or while the event
        // menu is animating.
        if (App.GUIMgr.IsShowQuestToaster() || AppEnv.IsTriggerFTE || AppEnv.IsFTE || App.GUIMgr.MainChrome.eventMenu.ActivingDeactiving || App.GUIMgr.MainChrome.isEventMenuAnimating)
            return;
        var left_time = App.ProxyMgr.OnlineGiftProxy.GetLeftTime();
        if (left_time == -1)
        {
            var rp = App.ProxyMgr.OnlineGiftProxy.online_gift;
            // The toaster data is taken from the current gift before the request is sent. The menu
            // stays hidden until an OnlineGift event runs OnOnlineGiftUpdate.
            var dat = new OnlineGiftToaster.OnlineGiftToasterInfo(rp.itemName, rp.amount);
            Utils.SetActive(View.root, false);

            var RQ = RequestVO.CreateEmpty();
            App.SocketMgr.SendProto(RequestId.H_ONLINE_GIFT, RQ.seqNum, RQ, true, null, null);
            App.GUIMgr.ShowToaster(dat);
        }
    }

    private void OnFTEInited(object param)
    {
        FTEMask.AddTrigger("mainChromeOnlineGift", gameObject);
    }
}
