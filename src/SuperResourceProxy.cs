/*
 * Caches the server's latest super resource list and detail replies and answers gathering
 * questions about one MapSuperResource tile for the local player. DoInit registers socket
 * listeners that store each reply and then post a matching event, and DoDestroy removes them.
 * Replies to the Req methods arrive through those listeners, and consumers read the cache through
 * the Get accessors. The helper methods find the local player's entry in a tile's members by
 * comparing playerId with PlayerProxy.playerId.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class SuperResourceProxy : Proxy
{
    private RpSuperResourceList _resourceList;
    /// <summary>
    /// Holds only the most recent detail reply, whatever tile it was for, so readers must check its
    /// coordinates.
    /// </summary>
    private RpSuperResourceDetail _resourceDetail;

    public SuperResourceProxy() { }

    public override void DoInit()
    {
        App.SocketMgr.AddListener(common.ResponseId.SUPER_RESOURCE_LIST, OnRecvSuperResourceList);
        App.SocketMgr.AddListener(common.ResponseId.SUPER_RESOURCE_DETAIL, OnRecvSuperResourceDetail);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.SUPER_RESOURCE_DETAIL, OnRecvSuperResourceDetail);
        App.SocketMgr.RmListener(common.ResponseId.SUPER_RESOURCE_LIST, OnRecvSuperResourceList);
    }


    void OnRecvSuperResourceList(object param)
    {
        _resourceList = param as proto_structs.RpSuperResourceList;
        // The event is posted after the cache is updated, so its handlers read the new value
        // through GetSuperResourceList.
        App.EventMgr.Post(EventId.RecvSuperResourceList);
    }

    void OnRecvSuperResourceDetail(object param)
    {
        _resourceDetail = param as proto_structs.RpSuperResourceDetail;
        App.EventMgr.Post(EventId.RecvSuperResourceDetail);
    }

    public void ReqSuperResourceDetail(Coord c, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        var data = RequestVO.Create<proto_structs.RqGetSuperResourceDetail>();
        data.x = (uint)c.x;
        data.y = (uint)c.y;
        App.SocketMgr.SendProto(
            common.RequestId.H_GET_SUPER_RESOURCE_DETAIL,
            data.rqData.seqNum, data, true, sc, fc);
    }

    public void ReqSuperResourceList(SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        var data = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(
            common.RequestId.H_GET_SUPER_RESOURCE_LIST,
            data.seqNum, data, true,
            sc, fc);
    }

    /// <summary>
    /// Stops at the first member whose playerId matches the local player; a null tile or an empty
    /// member list gives false.
    /// </summary>
    public bool AlreadyHaveMarchTeamMine(proto_structs.MapSuperResource mapData)
    {
        if (mapData == null) { return false; }
        bool result = false;
        for(int i = 0;i < mapData.members.Count; i++) {
            SuperResourceTileOwner owner = mapData.members[i];
            if(App.ProxyMgr.PlayerProxy.playerId.Equals(owner.playerId)) {
                result = true;
                break;
            }
        }
        return result;
    }

    public string GetMineMarchTeamId(proto_structs.MapSuperResource mapData)
    {
        if (mapData == null) { return string.Empty; }
        for(int i = 0;i < mapData.members.Count; i++) {
            SuperResourceTileOwner owner = mapData.members[i];
            if(App.ProxyMgr.PlayerProxy.playerId.Equals(owner.playerId)) {
                return owner.marchTeamId;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns an empty string when the local player may gather here, otherwise the localized
    /// reason. The checks run in this order: same alliance, player level against need_playerlv,
    /// member count against collect_player_limit, then the remaining amount, and only the first
    /// failing one is reported. For example, with collect_player_limit 3 and three members the
    /// squad limit message is returned even if resources remain.
    /// </summary>
    public string AbleToGather(proto_structs.MapSuperResource mapData)
    {
        string result = string.Empty;
        super_resource_tile tileConf = super_resource_tile.GetInstance((int)mapData.resourceLevel, (int)mapData.resourceType);
        if(!App.ProxyMgr.AllianceProxy.IsSameAlliance(mapData.allianceId)) {
            result = DI18n.T("dialog.super_resource_tile.not_occupied_yet");
            return result;
        }
        if(App.ProxyMgr.PlayerProxy.player.level < tileConf.need_playerlv) {
            var dict = new System.Collections.Generic.Dictionary<string,object>();
            dict.Add("player_level",tileConf.need_playerlv.ToString());
            result = DI18n.T("dialog.resource_tile.level_limit",dict);
        } else if(mapData.members.Count >= tileConf.collect_player_limit) {
            result = DI18n.T("dialog.super_resource_tile.squad_limit");
        } else {
            int resourceCanFetch = GetResourceRemaindNum(mapData);
            if(resourceCanFetch <= 0) {
                result = DI18n.T("dialog.super_resource_tile.no_resource_left");
            }
        }

        return result;
    }

    /// <summary>
    /// With no members the server's resourceRemain is returned unchanged. Otherwise a member entry
    /// for the local player yields its own canCollect plus startTaken, and anyone else gets
    /// resourceRemain minus the sum of every member's canCollect, floored at 0. Example:
    /// resourceRemain 1000 with members at canCollect 300 and 200 gives 500 to a non-member.
    /// </summary>
    public int GetResourceRemaindNum(proto_structs.MapSuperResource mapData)
    {
        if(mapData.members.Count <= 0) {
            return (int)mapData.resourceRemain;
        }
        int result = 0;
        var tileConf = super_resource_tile.GetInstance((int)mapData.resourceLevel, (int)mapData.resourceType);
        // 公式：最大值 - 前面所有team实时采集量
        ulong fullTaken = 0UL;
        SuperResourceTileOwner player = null;
        for(int i = 0; i < mapData.members.Count; ++i) {
            fullTaken += mapData.members[i].canCollect;
            if(App.ProxyMgr.PlayerProxy.playerId.Equals(mapData.members[i].playerId)) {
                player = mapData.members[i];
            }
        }
        result = (int)(System.Math.Ceiling((double)mapData.resourceRemain - (double)fullTaken));
        if(player != null) {
            result = (int)player.canCollect + (int)player.startTaken;
        } else {
            result = (int)mapData.resourceRemain - (int)fullTaken;
        }
        if(result <= 0) {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Rounds up, so a fractional 12.3 becomes 13.
    /// </summary>
    public int CountPlayerGatherNum(SuperResourceTileOwner player, super_resource_tile conf)
    {
        return (int)System.Math.Ceiling(CountPlayerGatherNum_d(player,conf));
    }

    /// <summary>
    /// Gathered amount is gatherSpeedEffect times the time elapsed since takenAt, capped at
    /// canCollect, plus startTaken. Example: speed 2 over 50 elapsed gives 100, cut to a canCollect
    /// of 80, plus a startTaken of 20 gives 100.
    /// </summary>
    public double CountPlayerGatherNum_d(SuperResourceTileOwner player, super_resource_tile conf)
    {
        UInt64 elapsedTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime - player.takenAt;
        // UInt64 subtraction wraps when takenAt is ahead of server time, so elapsed is reset to 0
        // in that case.
        if(player.takenAt > App.ProxyMgr.ApplicationProxy.CurrentServerTime) {
            elapsedTime = 0UL;
        }
        double take = (double)player.gatherSpeedEffect * elapsedTime ;
        if(take > player.canCollect) {
            take = (double)player.canCollect;
        }
        return take + (double)player.startTaken;
    }

    /// <summary>
    /// Finds the local player's member entry and delegates to the per-member overload; returns 0
    /// for a null tile or when the player is not a member.
    /// </summary>
    public int CountPlayerGatherNum(proto_structs.MapSuperResource mapData, super_resource_tile conf)
    {
        if(mapData == null) { return 0; }
        SuperResourceTileOwner player = null;
        for(int i = 0;i < mapData.members.Count; i++) {
            if(App.ProxyMgr.PlayerProxy.playerId.Equals(mapData.members[i].playerId)) {
                player = mapData.members[i];
                break;
            }
        }
        if(player == null) {
            return 0;
        }
        return CountPlayerGatherNum(player, conf);
    }

    public int GetPlayerCanCollect(proto_structs.MapSuperResource mapData)
    {
        SuperResourceTileOwner player = null;
        for(int i = 0;i < mapData.members.Count; i++) {
            if(App.ProxyMgr.PlayerProxy.playerId.Equals(mapData.members[i].playerId)) {
                player = mapData.members[i];
                break;
            }
        }
        return (int)player.canCollect + (int)player.startTaken;
    }

    public proto_structs.SuperResourceTileOwner GetSelfMineTeam(proto_structs.MapSuperResource mapData)
    {
        SuperResourceTileOwner player = null;
        for (int i = 0; i < mapData.members.Count; i++)
        {
            if (App.ProxyMgr.PlayerProxy.playerId.Equals(mapData.members[i].playerId))
            {
                player = mapData.members[i];
                break;
            }
        }
        return player;
    }

    public RpSuperResourceList GetSuperResourceList()
    {
        return _resourceList;
    }

    public RpSuperResourceDetail GetSuperResourceDetail()
    {
        return _resourceDetail;
    }
}
