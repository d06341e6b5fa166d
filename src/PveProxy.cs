/*
 * Caches the server's per-level super PVE counts, attacks left and times bought, and keeps them
 * current. DoInit subscribes two socket replies and the new-day event, and DoDestroy removes the
 * same three. The first reply of each kind becomes the cache. Later replies are merged by level,
 * and each one posts an update event so listeners reread through the getters. A new-day event at
 * hour 4 requests the left counts, BuySuperPveAttackTimes sends a purchase, and a static helper
 * reads stamina cost from PVE config.
 */
using System.Collections.Generic;
using proto_structs;
using common;
using GDSKit;
using EventKit;

/// <summary>
/// pve代理
/// </summary>
public class PveProxy : Proxy, IEventListener
{
    public PveProxy()
    {
    }

    public override void DoInit()
    {
        // These registrations pair with the removals in DoDestroy, which use the same ids and
        // handlers. Both lists must change together for handlers to stop after destroy.
        App.SocketMgr.AddListener(ResponseId.SUPER_PVE_LEFT_ATK_TIMES, OnSuperPveLeftAttackTimes);
        App.SocketMgr.AddListener(ResponseId.SUPER_PVE_BOUGHT_ATK_TIMES, OnSuperPveBoughtAttackTimes);
        App.EventMgr.Register(EventId.OnEnterNewDay, this);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.SUPER_PVE_LEFT_ATK_TIMES, OnSuperPveLeftAttackTimes);
        App.SocketMgr.RmListener(ResponseId.SUPER_PVE_BOUGHT_ATK_TIMES, OnSuperPveBoughtAttackTimes);
        App.EventMgr.Remove(EventId.OnEnterNewDay, this);
    }
    /// <summary>
    /// Both caches stay null until the first matching reply, and until then the getters report 0
    /// for every level.
    /// </summary>
    private RpLeftSuperPveAttackTimes superPveLeftAttackTimes;
    private RpBoughtSuperPveTimes boughtSuperPveTimes;

    public RpLeftSuperPveAttackTimes SuperPveLeftAttackTimes
    {
        get { return superPveLeftAttackTimes; }
    }

    public RpBoughtSuperPveTimes BoughtSuperPveTimes
    {
        get { return boughtSuperPveTimes; }
    }

    /// <summary>
    /// 获取指定等级PVE可攻击次数
    /// </summary>
    /// <returns></returns>
    public int GetSuperPveLeftAttackTimesByLv(int level)
    {
        // Returns 0 both when no reply has arrived yet and when the level is absent from the list.
        // The first entry with a matching lv wins.
        if (superPveLeftAttackTimes == null)
        {
            return 0;
        }

        for (int i = 0; i < superPveLeftAttackTimes.list.Count; i++)
        {
            if (superPveLeftAttackTimes.list[i].lv == level)
            {
                return superPveLeftAttackTimes.list[i].times;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取指定等级PVE已购买次数
    /// </summary>
    /// <returns></returns>
    public int GetBoughtSuperPveTimesByLv(int level)
    {
        if (boughtSuperPveTimes == null)
        {
            return 0;
        }

        for (int i = 0; i < boughtSuperPveTimes.list.Count; i++)
        {
            if (boughtSuperPveTimes.list[i].lv == level)
            {
                return boughtSuperPveTimes.list[i].times;
            }
        }
        return 0;
    }

    public virtual void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            case EventId.OnEnterNewDay:
                // The event parameter is unboxed as an int hour, and only hour 4 triggers a
                // refresh.
                int hour = (int)param;
                if (hour == 4)
                {
                    GetSuperPveLeftAttackTimes();
                }
                break;
        }
    }

    /// <summary>
    /// 请求PVE剩余攻击次数
    /// </summary>
    private void GetSuperPveLeftAttackTimes()
    {
        RqData rq = RequestVO.CreateEmpty();
        // Sends an empty request body, with null success and failure callbacks.
        App.SocketMgr.SendProto(RequestId.H_GET_SUPER_PVE_LEFT_ATK_TIMES, rq.seqNum, rq, true, null, null);
    }

    /// <summary>
    /// 购买PVE攻击次数
    /// </summary>
    public void BuySuperPveAttackTimes(int level, int buyTimes, SocketMgr.SuccessCallback sc)
    {
        // Sends the level and the count to buy. The cache is not changed here, and sc is handed to
        // SocketMgr as the success callback.
        RqBuySuperPveTimes vo = RequestVO.Create<RqBuySuperPveTimes>();
        vo.lv = level;
        vo.qty = buyTimes;
        App.SocketMgr.SendProto(RequestId.H_BUY_SUPER_PVE_TIMES, vo.rqData.seqNum, vo, true, sc, null);
    }

    private void OnSuperPveLeftAttackTimes(object vo)
    {
        RpLeftSuperPveAttackTimes rp = vo as RpLeftSuperPveAttackTimes;
        // The first reply becomes the cache object itself. Later replies replace entries for
        // levels already cached and add new levels; missing levels keep their old counts.
        if (superPveLeftAttackTimes == null)
        {
            superPveLeftAttackTimes = rp;
        }
        else
        {
            // Only the left-times reply has dayLeft, and each later reply copies its value onto
            // the cache.
            superPveLeftAttackTimes.dayLeft = (vo as RpLeftSuperPveAttackTimes).dayLeft;
            for (int i = 0; i < rp.list.Count; i++)
            {
                SuperPveTime sp = rp.list[i];
                bool found = false;
                for (int j = 0; j < superPveLeftAttackTimes.list.Count; j++)
                {
                    if (superPveLeftAttackTimes.list[j].lv == sp.lv)
                    {
                        superPveLeftAttackTimes.list[j] = sp;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    superPveLeftAttackTimes.list.Add(sp);
                }
            }
        }
        App.EventMgr.Post(EventId.SuperPveLeftAttackTImesUpdated, null);
    }

    private void OnSuperPveBoughtAttackTimes(object vo)
    {
        RpBoughtSuperPveTimes rp = vo as RpBoughtSuperPveTimes;
        // Uses the same merge as left times, without dayLeft. Example: a cache of lv1:2 and lv2:0
        // plus a reply of lv2:1 and lv3:5 gives lv1:2, lv2:1 and lv3:5.
        if (boughtSuperPveTimes == null)
        {
            boughtSuperPveTimes = rp;
        }
        else
        {
            for (int i = 0; i < rp.list.Count; i++)
            {
                SuperPveTime sp = rp.list[i];
                bool found = false;
                for (int j = 0; j < boughtSuperPveTimes.list.Count; j++)
                {
                    if (boughtSuperPveTimes.list[j].lv == sp.lv)
                    {
                        boughtSuperPveTimes.list[j] = sp;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    boughtSuperPveTimes.list.Add(sp);
                }
            }
        }
        // Listeners are told after every reply with no payload, so they read the merged cache
        // through the getters.
        App.EventMgr.Post(EventId.SuperPveBoughtTImesUpdated, null);
    }

    /// <summary>
    /// 行军消耗
    /// </summary>
    public static uint GetEnergyCostPVE(MapTileType type , int level)
    {
        // Example: PVE level 5 reads the config entry "pvetile5", and SuperPVE level 5 reads
        // "super_pvetile5". Other tile types cost 0.
        if (type == MapTileType.PVE)
        {
            return (uint)pve_configuration.GetInstance("pvetile" + level).stamina_cost;
        }
        else if (type == MapTileType.SuperPVE)
        {
            return (uint)super_pve_configuration.GetInstance("super_pvetile" + level).stamina_cost;
        }
        return 0;
    }
}
