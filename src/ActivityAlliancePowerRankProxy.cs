/*
 * Holds the state and network traffic for the alliance power rank activity. Init registers it with
 * the activity manager and adds its socket listeners. Activity-show responses set endAt, which
 * drives IsOpen and the countdown. Rank-info responses are re-posted as an app event for the
 * mediator. showPoint backs the notification state until the panel clears it.
 */
using UnityEngine;
using proto_structs;

public class ActivityAlliancePowerRankProxy : Proxy, IActivityProxy
{
    /// <summary>
    /// Uses the same units as CurrentServerTime. It stays 0 until a show response names this
    /// activity, so until then IsOpen is false and the remaining time is 0.
    /// </summary>
    private ulong endAt = 0;

    /// <summary>
    /// Starts true, so a notification is reported until the panel is first opened.
    /// </summary>
    private bool showPoint = true;

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.AlliancePowerRank, this);
        RegistNetWorkHandle();
    }

    public override void DoDestroy()
    {
        UnregisterNetWorkHandle();
    }

    private void RegistNetWorkHandle()
    {
        App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_POWER_RK_ACTIVITY_INFO, OnAlliancePowerRankInfoReceived);
        App.SocketMgr.AddListener(common.ResponseId.RK_ACTIVITY_SHOW, OnActInfoReceived);
    }

    private void UnregisterNetWorkHandle()
    {
        App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_POWER_RK_ACTIVITY_INFO, OnAlliancePowerRankInfoReceived);
        App.SocketMgr.RmListener(common.ResponseId.RK_ACTIVITY_SHOW, OnActInfoReceived);
    }

    public bool IsOpen()
    {
        return endAt > App.ProxyMgr.ApplicationProxy.CurrentServerTime;
    }

    public bool HasNotify()
    {
        return showPoint;
    }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.AlliancePowerRank)
        {
            icon = "icon_activity_alliancepower", 
            name = DI18n.T("button.new_tournament.alliance_power"), 
            subViewID = GUIViewId.ActivityAlliancePowerRankView
        };
    }

    public ulong GetStartTime()
    {
        // No start time is tracked, and only endAt decides whether the activity is open.
        return 0;
    }

    public bool IsShowCountDown()
    {
        return true;
    }

    public int GetRemainingTime()
    {
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // Comparing before subtracting keeps the unsigned difference from wrapping. With
        // endAt=1000 and now=1200 the result is 0, and with now=900 it is 100.
        return endAt > now ? System.Convert.ToInt32(endAt - now) : 0;
    }
	
    private void OnAlliancePowerRankInfoReceived(object param)
    {
        RpAllianceRkAcInfo proto = param as RpAllianceRkAcInfo;
        App.EventMgr.Post(EventId.ActivityAlliancePowerRankUpdate, proto);
    }

    private void OnActInfoReceived(object param)
    {
        RpRkActivityShow proto= param as RpRkActivityShow;
        // Only the first AlliancePower entry is used. If there is none, endAt keeps its previous
        // value.
        for (int cnt = 0; cnt < proto.info.Count; cnt++)
        {
            if (proto.info[cnt].typ == RankActivityType.AlliancePower)
            {
                endAt = (ulong)proto.info[cnt].endat;
                break;
            }
        }
    }

    public string GetRemainTimeText()
    {
		ulong unixTimestamp = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		ulong endTime =  endAt ;
        // Once the end has passed, the ulong difference wraps, and the unchecked cast to int gives
        // the negative gap. For example, 1000 - 1200 gives -200, which the next line clamps to 0.
        int timeSpan = (int)(endTime - unixTimestamp);
        timeSpan = Mathf.Max(timeSpan, 0);
        return TimeFormatter.FormatH2M2S2Trim(timeSpan, -1);
    }

    public void changShowBool(bool show)
    {
        showPoint = show;
    }

    public void RequestData()
    {
        proto_structs.RqRankActivityInfo reqProto = RequestVO.Create<proto_structs.RqRankActivityInfo>();
        
        reqProto.actyp = proto_structs.RankActivityType.AlliancePower;
        
        // The request's own sequence number is sent with it.
        App.SocketMgr.SendProto(common.RequestId.H_GET_RANK_ACTIVITY_INFO, reqProto.rqData.seqNum, reqProto);
    }
}
