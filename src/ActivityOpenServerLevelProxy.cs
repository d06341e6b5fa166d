/*
 * Tracks the player-level ranking activity for the activity list. It registers itself with
 * ActivityDataManager under PlayerLevelRank, listens for two server responses and answers the
 * IActivityProxy queries from a stored end time. The RK_ACTIVITY_SHOW response sets endAt, which
 * IsOpen, GetRemainingTime and GetRemainTimeText compare with the server clock. Rank info
 * responses are not stored but are rebroadcast as an event. DoInit adds the listeners that
 * DoDestroy later removes.
 */
using proto_structs;
using System;

public class ActivityOpenServerLevelProxy : Proxy, IActivityProxy
{
    /// <summary>
    /// End time sent by the server, in server-time units. It stays 0 until an RK_ACTIVITY_SHOW
    /// entry for PlayerLevel arrives, so the activity reads as closed until then.
    /// </summary>
    private ulong endAt;
    /// <summary>
    /// Starts true, so the notify marker shows until changShowBool sets it otherwise.
    /// </summary>
    private bool showPoint = true;

    public ActivityOpenServerLevelProxy()
    {
    }

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.PlayerLevelRank, this);
        RegistNetWorkHandle();
    }

    public override void DoDestroy()
    {
        UnregisterNetWorkHandle();
    }

    private void RegistNetWorkHandle()
    {
        App.SocketMgr.AddListener(common.ResponseId.PLAYER_LV_RK_ACTIVITY_INFO, new Action<object>(this.OnLevelRankInfoReceived));
        App.SocketMgr.AddListener(common.ResponseId.RK_ACTIVITY_SHOW, new Action<object>(this.OnActInfoReceived));
    }

    private void UnregisterNetWorkHandle()
    {
        App.SocketMgr.RmListener(common.ResponseId.PLAYER_LV_RK_ACTIVITY_INFO, new Action<object>(this.OnLevelRankInfoReceived));
        App.SocketMgr.RmListener(common.ResponseId.RK_ACTIVITY_SHOW, new Action<object>(this.OnActInfoReceived));
    }

    public bool IsOpen()
    {
        // The comparison is strict, so when the server time equals endAt the activity is already
        // closed.
        return endAt > App.ProxyMgr.ApplicationProxy.CurrentServerTime;
    }

    public bool HasNotify()
    {
        return showPoint;
    }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.PlayerLevelRank)
        {
            icon = "icon_activity_playerlevel",
            name = DI18n.T("button.new_tournament.player_level"),
            subViewID = GUIViewId.ActivityPlayerLevelRankView
        };
    }

    public ulong GetStartTime()
    {
        return 0;
    }

    public bool IsShowCountDown()
    {
        return true;
    }

    public int GetRemainingTime()
    {
        // Past endAt the remaining time is 0.
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // For example, with endAt 1000 and now 940 the result is 60; with now 1200 it is 0.
        return this.endAt > now ? Convert.ToInt32(this.endAt - now) : 0;
    }

    private void OnLevelRankInfoReceived(object param)
    {
        RpPlayerLvRkAcInfo info = param as RpPlayerLvRkAcInfo;
        // The payload is forwarded unchanged as the event argument; a payload of another type
        // arrives as null.
        App.EventMgr.Post(EventId.ActivityPlayerLevelRankUpdate, info);
    }

    private void OnActInfoReceived(object param)
    {
        RpRkActivityShow info = param as RpRkActivityShow;
        // Only the first PlayerLevel entry is used. If there is none, endAt keeps its previous
        // value.
        for (int i = 0; i < info.info.Count; i++)
        {
            if (info.info[i].typ.Equals(RankActivityType.PlayerLevel))
            {
                this.endAt = (ulong)info.info[i].endat;
                break;
            }
        }
    }

    public string GetRemainTimeText()
    {
        ulong currentServerTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = this.endAt;
        int remaining = (int)(endTime - currentServerTime);
        remaining = UnityEngine.Mathf.Max(remaining, 0);
        return TimeFormatter.FormatH2M2S2Trim(remaining, -1);
    }

    public void changShowBool(bool show)
    {
        this.showPoint = show;
    }

    public void RequestData()
    {
        RqRankActivityInfo o = RequestVO.Create<RqRankActivityInfo>();
        o.actyp = RankActivityType.PlayerLevel;
        // Both callback arguments are null, so this method does nothing with the reply itself.
        App.SocketMgr.SendProto(common.RequestId.H_GET_RANK_ACTIVITY_INFO, o.rqData.seqNum, o, true, null, null);
    }
}
