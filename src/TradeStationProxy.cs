/*
 * Keeps the latest trade port index from the server and turns socket responses into events. Index
 * replies replace the cached index and post TradePortIndexUpdate; draw replies post TradePortDraw
 * with the result's multiple as an int. DoInit and DoDestroy add and remove the two response
 * listeners in matching pairs, and the request methods send the index and trade requests.
 */
using proto_structs;

public class TradeStationProxy : Proxy
{
    RpTradePortIndex _tradeportIndex;
    public RpTradePortIndex tradeportIndex
    {
        get { return _tradeportIndex; }
    }

    public override void DoInit()
    {
        App.SocketMgr.AddListener(common.ResponseId.TRADE_PORT_INDEX, OnRpTradePortIndex);
        App.SocketMgr.AddListener(common.ResponseId.TRADE_PORT_DRAW, OnTradePortDraw);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.TRADE_PORT_INDEX, OnRpTradePortIndex);
        App.SocketMgr.RmListener(common.ResponseId.TRADE_PORT_DRAW, OnTradePortDraw);
    }


    void OnRpTradePortIndex(object rp)
    {
        RpTradePortIndex _rp = rp as RpTradePortIndex;
        // Replaced whole on each reply; a reply that is not an RpTradePortIndex stores null
        // through the as cast.
        _tradeportIndex = _rp;
        App.EventMgr.Post(EventId.TradePortIndexUpdate, null);
    }

    void OnTradePortDraw(object rp)
    {
        RpDrawTradePortResult _rp = rp as RpDrawTradePortResult;
        App.EventMgr.Post(EventId.TradePortDraw, (int)_rp.multiple);
    }

    public void RequestGetTradePortIndex()
    {
        RqData _data = RequestVO.CreateEmpty();
        SocketMgr.SuccessCallback successCallback = null;
        SocketMgr.FailCallbak failCallback = null;
        App.SocketMgr.SendProto(common.RequestId.H_GET_TRADE_PORT_INDEX, _data.seqNum, _data, true, successCallback, failCallback);
    }

    public void RequestTrade(bool is_free, proto_structs.ResourceType res_type, SocketMgr.SuccessCallback sc, SocketMgr.FailCallbak fc)
    {
        RqDrawTradePort rq = RequestVO.Create<RqDrawTradePort>();
        // costType 0 asks for a free trade and 1 for a gold trade.
        rq.costType = (uint)(is_free ? 0 : 1);
        rq.resType = res_type;

        App.SocketMgr.SendProto(common.RequestId.H_POST_TRADE_PORT_DRAW, rq.rqData.seqNum, rq, true, sc, fc);
    }
}
