/*
 * Tracks the player power ranking activity for the activity list, registered with
 * ActivityDataManager as PlayerPowerRank. It listens for two responses. RK_ACTIVITY_SHOW sets
 * EndTime, which IsOpen and GetRemainingTime compare with the server clock. The rank info response
 * is stored in RankInfo before ActivityPlayerPowerRankUpdate is posted for the mediator to read.
 * RequestData asks for this activity's data. mHasNotify starts true and is cleared only by
 * CancelNotify.
 */
using proto_structs;
using System;

public class ActivityPlayerPowerRankProxy : Proxy, IActivityProxy
{
    private bool mHasNotify = true;

    public ActivityPlayerPowerRankProxy()
    {
    }

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.PlayerPowerRank, this);
        RegistNetWorkHandle();
    }

    public override void DoDestroy()
    {
        UnregisterNetWorkHandle();
    }

    private void RegistNetWorkHandle()
    {
        App.SocketMgr.AddListener(common.ResponseId.PLAYER_POWER_RK_ACTIVITY_INFO, new Action<object>(this.OnPlayerPowerRankInfo));
        App.SocketMgr.AddListener(common.ResponseId.RK_ACTIVITY_SHOW, new Action<object>(this.OnActivityOpenInfo));
    }

    private void UnregisterNetWorkHandle()
    {
        App.SocketMgr.RmListener(common.ResponseId.PLAYER_POWER_RK_ACTIVITY_INFO, new Action<object>(this.OnPlayerPowerRankInfo));
        App.SocketMgr.RmListener(common.ResponseId.RK_ACTIVITY_SHOW, new Action<object>(this.OnActivityOpenInfo));
    }

    /// <summary>
    /// Zero until a PlayerPower entry arrives, so the activity is closed until then.
    /// </summary>
    public ulong EndTime { get; private set; }

    public bool IsOpen()
    {
        return this.EndTime > App.ProxyMgr.ApplicationProxy.CurrentServerTime;
    }

    public bool HasNotify()
    {
        return this.mHasNotify;
    }

    public void CancelNotify()
    {
        this.mHasNotify = false;
    }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.PlayerPowerRank)
        {
            icon = "icon_activity_playerpower",
            name = DI18n.T("button.new_tournament.player_power"),
            subViewID = GUIViewId.ActivityPlayerPowerRankView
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
        // Past EndTime the remaining time is 0.
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // For example, with EndTime 3600 and now 3000 the result is 600; once now reaches 3600 it
        // is 0.
        return this.EndTime > now ? Convert.ToInt32(this.EndTime - now) : 0;
    }

    /// <summary>
    /// Null until the first rank info response. A payload of another type also sets it to null.
    /// </summary>
    public RpPlayerPowerRkAcInfo RankInfo { get; private set; }

    public void RequestData()
    {
        RqRankActivityInfo o = RequestVO.Create<RqRankActivityInfo>();
        o.actyp = RankActivityType.PlayerPower;
        App.SocketMgr.SendProto(common.RequestId.H_GET_RANK_ACTIVITY_INFO, o.rqData.seqNum, o, true, null, null);
    }

    private void OnPlayerPowerRankInfo(object param)
    {
        this.RankInfo = param as RpPlayerPowerRkAcInfo;
        // The event carries no payload: listeners read RankInfo, so it must be assigned before
        // posting.
        App.EventMgr.Post(EventId.ActivityPlayerPowerRankUpdate, null);
    }

    private void OnActivityOpenInfo(object param)
    {
        RpRkActivityShow show = param as RpRkActivityShow;
        // Only the first PlayerPower entry is used. If there is none, EndTime keeps its previous
        // value.
        for (int i = 0; i < show.info.Count; i++)
        {
            if (show.info[i].typ.Equals(RankActivityType.PlayerPower))
            {
                this.EndTime = (ulong) show.info[i].endat;
                break;
            }
        }
    }
}
