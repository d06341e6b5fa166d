/*
 * Shows which camp holds a border fortress tile and keeps that current by polling. InitTile
 * registers for fortress-info and heartbeat events and draws the camp from cached fortress data.
 * With cached data it starts the request clock at now, so the first request waits a full interval;
 * without it the clock starts at zero, so the next heartbeat asks at once. Each heartbeat past the
 * interval requests war info for this tile's block. Replies arrive as FortressWarInfoRecv events
 * and are applied in OnFortressInfo. OnRecycle removes both listeners, so InitTile must run again
 * each time the shell is reused.
 */
using proto_structs;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 边境要塞
/// </summary>
public class MapTileStrongholdShell : MapTileShellBase, EventKit.IEventListener
{
    /// <summary>
    /// Sprite object showing the occupying camp; it also carries the Sprite2DList whose entries are
    /// picked by camp value.
    /// </summary>
    public SpriteRenderer Spr;

    private bool mReleased;

    double mLastAskTime = 0;//最后一次请求时间
    double mMaxReqTime = 10; //10秒刷新一次


    public void InitTile()
    {
        mReleased = false;
        App.EventMgr.Register(EventId.FortressWarInfoRecv, this);
        App.EventMgr.Register(EventId.HeartBeat, this);

        //进入视野时要检查占领
        FrontierFortress ff = App.ProxyMgr.BorderFortressProxy.GetFortressDataFromCache(coord.x, coord.y);
        ApplyFortressCamp(ff);

        if(ff!=null)
        {
            mLastAskTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        }
        else
        {
            mLastAskTime = 0;
        }
    }

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.Stronghold; }
    }

    public override void OnRecycle()
    {
        base.OnRecycle();

        mReleased = true;

        App.EventMgr.Remove(EventId.FortressWarInfoRecv, this);
        App.EventMgr.Remove(EventId.HeartBeat, this);
    }


    public void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.HeartBeat)
        {
            OnHeartBeat();
        }
        else if (eventId == EventId.FortressWarInfoRecv)
        {
            OnFortressInfo(param);
        }
    }


    void OnFortressInfo(object param)
    {
        RpFrontierFortressWarfareInfo rpInfo = param as RpFrontierFortressWarfareInfo;
        // Only replies describing exactly one fortress are used; batches covering several
        // fortresses are ignored by this tile.
        if(rpInfo.frontierFortress.Count == 1)
        {
            FrontierFortress fortress = rpInfo.frontierFortress[0];
            uint nowBlockId = MapBlockData.TileCoord2BlockId(coord.x, coord.y);
            // The reply is matched to this tile by block id, so replies for other fortresses leave
            // this tile unchanged.
            if(fortress.ffPos.blockid == (long)nowBlockId)
            {
                ApplyFortressCamp(fortress);
            }
        }
        
    }

    void ApplyFortressCamp(FrontierFortress fortress)
    {
        if(fortress == null)
        {
            Spr.gameObject.SetActive(false);
            return;
        }

        CampType camp = fortress.takenBy;
        // Neutral fortresses and missing data both hide the sprite.
        if (camp == CampType.CAMP_TYPE_NEUTRAL)
        {
            Spr.gameObject.SetActive(false);
        }
        else
        {
            Spr.gameObject.SetActive(true);
            SpriteRenderer spr = Spr.GetComponent<SpriteRenderer>();
            Sprite2DList spList = Spr.GetComponent<Sprite2DList>();
            // The sprite list is indexed by the camp enum's numeric value, so its order must
            // follow that enum.
            spr.sprite = spList.sprites[(int)camp];
        }
    }


    void OnHeartBeat()
    {
        // Example: last ask 100, interval 10, now 111 gives -1 and triggers a request; at now 110
        // it gives 0 and waits.
        double t = mLastAskTime + mMaxReqTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if (t < 0)
        {
            // The clock is stamped before sending, so heartbeats that come while the reply is
            // pending do not send again.
            mLastAskTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            AskFortressInfo();
        }
    }


    void AskFortressInfo()
    {
        uint blockId = MapBlockData.TileCoord2BlockId(coord.x, coord.y);
        List<uint> cacheDataList = new List<uint>();
        cacheDataList.Add(blockId);
        // Requests war info for this single block; the answer returns through the
        // FortressWarInfoRecv event.
        App.ProxyMgr.BorderFortressProxy.ReqWarInfo(cacheDataList, false, null, null);
    }


    

}
