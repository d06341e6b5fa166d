/*
 * Keeps the state of the cumulative-consumption activity from the server's list response and
 * answers queries from the view, mediator and activity manager. DoInit registers this proxy under
 * ActivityType.SumExpense and subscribes to the list response. The handler stores only the first
 * activity, sets infoReady and posts ActivitySumExpenseUpdate. A successful claim marks the slot
 * claimed locally. HasNotify, HasClaimed and GetRemainingTime check infoReady first.
 */
using System;
using System.Collections.Generic;
using common;
using proto_structs;

public class ActivitySumExpenseProxy : Proxy, IActivityProxy
{
    /// <summary>
    /// False until a non-empty list response arrives, and set false again by a null or empty one.
    /// </summary>
    private bool infoReady = false;

    private string id = null;
    private ulong start;
    private ulong end;

    /// <summary>
    /// Matched by index with rewardsInfoList; 0 means unclaimed, and RequestClaimReward sets 1.
    /// </summary>
    private List<uint> claimStatusList = null;
    private List<RewardsInfo> rewardsInfoList = null;

    private string title = null;
    private string banner = null;

    private int currentAmount;

    #region LifeCycle

    public override void DoInit()
    {
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.SumExpense, this);

        App.SocketMgr.AddListener(ResponseId.SUM_CONSUME_ACTIVITY_LIST, OnRpSumExpenseActivityInfo);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.SUM_CONSUME_ACTIVITY_LIST, OnRpSumExpenseActivityInfo);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// The bounds are strict, and infoReady is not checked; start and end hold 0 before any
    /// response, so the result is false then.
    /// </summary>
    public bool IsOpen()
    {
        var now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        return now > start && now < end;
    }

    /// <summary>
    /// True when some tier is unclaimed and reached. With currentAmount 500, thresholds 100, 300,
    /// 600 and statuses 1, 0, 0, index 1 qualifies.
    /// </summary>
    public bool HasNotify()
    {
        if (!infoReady) return false;

        for (int i = 0; i < claimStatusList.Count; i++)
        {
            if (claimStatusList[i] == 0 && currentAmount >= rewardsInfoList[i].amount)
            {
                return true;
            }
        }

        return false;
    }

    public ActivityData GetActivityData()
    {
        ActivityData data = new ActivityData(ActivityType.SumExpense);
        data.icon = "icon_activity_sumrecharge";
        data.name = DI18n.T("button.addup_consume");
        data.subViewID = GUIViewId.ActivitySumExpenseView;
        data.checkNew = true;
        return data;
    }

    public ulong GetStartTime()
    {
        return start;
    }

    public void RequestSumExpenseList()
    {
        RqData rqData = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(RequestId.H_GET_SUM_CONSUME_ACTIVITY_LIST, rqData.seqNum, rqData, true);
    }

    public void RequestClaimReward(int index, SocketMgr.SuccessCallback sc)
    {
        RqClaimSumConsume vo = RequestVO.Create<RqClaimSumConsume>();
        vo.id = id;
        // The row index goes to the server as a uint position, together with the stored activity
        // id.
        vo.pos = (uint)index;
        App.SocketMgr.SendProto(RequestId.H_PUT_CLAIM_SUMCONSUME, vo.rqData.seqNum, vo, true, () =>
        {
            // Marked claimed locally before the caller's callback, so a refresh inside that
            // callback already sees it.
            claimStatusList[index] = 1;
            sc.Invoke();
        });
    }

    #endregion

    #region Private Methods

    public void OnRpSumExpenseActivityInfo(object param)
    {
        RpSumConsumeActivityInfoList info = param as RpSumConsumeActivityInfoList;
        // A null or empty response only clears infoReady; it keeps the old fields and posts no
        // update event.
        if(info == null || info.sumConsumeActivityInfoList == null || info.sumConsumeActivityInfoList.Count == 0)
        {
            infoReady = false;
            return;
        }
        // Only the first activity in the list is kept.
        SumConsumeActivityInfo activity = info.sumConsumeActivityInfoList[0];
        id = activity.id;
        start = (ulong) activity.start;
        end = (ulong) activity.end;
        claimStatusList = activity.claimStatus;
        rewardsInfoList = activity.rewardsInfoList;
        currentAmount = (int) activity.currentAmount;

        title = activity.title;
        banner = activity.bgImg;

        infoReady = true;

        App.EventMgr.Post(EventId.ActivitySumExpenseUpdate, (object)null);
    }
    #endregion

    #region Exposed Information

    public int CurrentAmount
    {
        get { return currentAmount; }
    }

    public List<RewardsInfo> RewardsInfoList
    {
        get { return rewardsInfoList; }
    }

    public string Title
    {
        get { return title; }
    }

    public string Banner
    {
        get { return banner; }
    }

    /// <summary>
    /// Before the data is ready, every tier counts as claimed, so nothing looks claimable; an index
    /// outside the status list counts as not claimed.
    /// </summary>
    public bool HasClaimed(int index)
    {
        if (!infoReady) return true;
        if (index < 0 || index >= claimStatusList.Count)
        {
            return false;
        }

        return claimStatusList[index] != 0;
    }

    public bool IsShowCountDown()
    {
        return true;
    }

    /// <summary>
    /// Returns 0 before the data is ready. Otherwise it casts end minus the current server time to
    /// int and raises any negative result to 0 with Math.Max.
    /// </summary>
    public int GetRemainingTime()
    {
        if (!infoReady) return 0;
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        return Math.Max((int) (end - now), 0);
    }

    #endregion
}
