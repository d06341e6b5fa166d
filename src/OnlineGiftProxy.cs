/*
 * Holds the last online gift response from the server and posts EventId.OnlineGift each time one
 * arrives. GetLeftTime turns that response into the milliseconds left before the gift can be
 * claimed.
 */
using proto_structs;

public class OnlineGiftProxy : Proxy
{
    private RpOnlineGift _online_gift;
    public RpOnlineGift online_gift
    {
        get { return _online_gift; }
    }
    public override void DoInit()
    {
        App.SocketMgr.AddListener(common.ResponseId.ONLINE_GIFT, OnRpOnlineGift);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.ONLINE_GIFT, OnRpOnlineGift);
    }

    void OnRpOnlineGift(object rp)
    {
        RpOnlineGift info = rp as RpOnlineGift;
        _online_gift = info;
        App.EventMgr.Post(EventId.OnlineGift, null);
    }
    /// <returns>-1 : 可领取, 没开始计时</returns>
    public long GetLeftTime()
    {
        // Returns -2 when there is no data. The gift time is in seconds and the server time in
        // milliseconds: for example, time 1000 at server time 998,500 ms gives 1,500, and any
        // result at or below zero becomes -1.
        if (null == _online_gift)
        {
            return -2;
        }

        var left_time = _online_gift.time * 1000 - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        return (left_time > 0) ? left_time : -1;
    }
}
