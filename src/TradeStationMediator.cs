/*
 * Connects TradeStationDialog to the trade station proxy through events. The first index update
 * fills the dialog with SetData and sets inited; later updates call RefreshView, and heartbeats
 * update the timer only once inited is set. A trade request is refused while another is pending,
 * and each draw result is shown for the resource type remembered from the request.
 */
using EventKit;

public class TradeStationMediator : Mediator<TradeStationDialog>
{
    bool inited = false;
    bool isBuying;
    proto_structs.ResourceType last_trade_res_type;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.TradePortIndexUpdate, OnTradePortIndexUpdate);
        AddListener(EventId.TradePortDraw, OnTradePortDraw);
        AddListener(EventId.HeartBeat, OnHeartBeat);

        // The grid handlers and the trade callback are attached at registration, before OnOpen can
        // trigger SetData.
        View.InitGridView();
        View.onTrade = OnTrade;
        
    }

    public override void OnOpen(object param)
    {
        // With no cached index it asks the server, and the reply returns through the
        // TradePortIndexUpdate event; otherwise the cached index is shown at once.
        if (App.ProxyMgr.TradeStationProxy.tradeportIndex == null)
        {
            App.ProxyMgr.TradeStationProxy.RequestGetTradePortIndex();
        }
        else
        {
            OnTradePortIndexUpdate(null);
        }
    }

    void OnHeartBeat(object param)
    {
        if (!inited)
        {
            return;
        }
        View.UpadeNextFreetradeTime();
    }

    public void OnTradePortIndexUpdate(object param)
    {
        proto_structs.RpTradePortIndex _index = App.ProxyMgr.TradeStationProxy.tradeportIndex;
        if (!inited)
        {
            View.SetData(_index);
            inited = true;
        }
        else
        {
            View.RefreshView(_index);
        }
    }

    public void OnTradePortDraw(object param)
    {
        // The proxy posts the draw's multiple as an int.
        int res = (int)param;
        View.ShowGetResource(last_trade_res_type, res);
        App.EventMgr.Post(EventId.CollectResources, ResourceTypeConversion(last_trade_res_type));
    }

    void ResetBuying()
    {
        isBuying = false;
    }

    public void OnTrade(proto_structs.ResourceType res_type, bool is_free)
    {
        // Either socket callback clears isBuying, so only one trade request is in flight at a
        // time.
        if (isBuying)
        {
            return;
        }

        isBuying = true;
        SocketMgr.SuccessCallback successCallback = delegate { ResetBuying(); };
        SocketMgr.FailCallbak failCallback = delegate { ResetBuying(); };

        // Draw results carry no resource type, so the type of the latest request is kept here for
        // OnTradePortDraw.
        last_trade_res_type = res_type;
        App.ProxyMgr.TradeStationProxy.RequestTrade(is_free, res_type, successCallback, failCallback);
    }

    CityProxy.ResType ResourceTypeConversion(proto_structs.ResourceType res_type)
    {
        if (res_type == proto_structs.ResourceType.RES_SILVER)
        {
            return CityProxy.ResType.SILVER;
        }

        if (res_type == proto_structs.ResourceType.RES_FOOD)
        {
            return CityProxy.ResType.FOOD;
        }

        if (res_type == proto_structs.ResourceType.RES_WOOD)
        {
            return CityProxy.ResType.WOOD;
        }

        // Any other type falls back to silver.
        return CityProxy.ResType.SILVER;
    }
}
