/*
 * Connects the alliance boss screen to server data. On register it subscribes to boss index,
 * history, boss list, alliance info, player update and heartbeat events. On open it initializes
 * the view, gives it four click handlers, and records whether the player has an alliance and what
 * their title is. Each show requests both the index page and the history, and each response is
 * passed to the view's matching SetData overload. Heartbeats redraw the countdown, and clicks open
 * dialogs with parameters packed in an ArrayList whose order the receiving dialog reads.
 */
using UnityEngine;
using System.Collections;
using EventKit;
using proto_structs;
using GDSKit;

/// <summary>
/// 联盟召唤界面
/// </summary>
public class AllianceBossViewMediator : ShowHideMediator<AllianceBossView>
{
    //是否有本联盟
    private bool mcurrHaveAlliance;
    //联盟职位
    private proto_structs.AllianceTitle mcurrAllianceTile;
    public AllianceBossViewMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.AllianceBossHistoryRecv, OnRecvHistory);
        AddListener(EventId.AllianceBossIndexPageRecv, OnRecvIndexPage);
        AddListener(EventId.PlayerUpdate, OnPlayerUpdate);
        AddListener(EventId.AllianceInfoReceived, OnAllianceInfoRecv);
        AddListener(EventId.AllianceBossRevBossList, OnRecvAllianceBossList);
        AddListener(EventId.HeartBeat, OnHeartBeat);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.InitUIBase();
        View.viewBossHandler = ViewBossHandler;
        View.summonBossHanler = SumonBossHandler;
        View.viewRankHandler = ViewHurtRankHandler;
        View.viewAwardHnadler = ViewAwardHandler;
        // These snapshots are compared in OnPlayerUpdate to notice joining or leaving an alliance.
        mcurrHaveAlliance = App.ProxyMgr.AllianceProxy.HasAlliance();
        mcurrAllianceTile = App.ProxyMgr.PlayerProxy.player.allianceTitle;
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override void OnShow()
    {
        base.OnShow();
        AskForData();
    }

    /// <summary>
    /// 接受到主页数据的回调
    /// </summary>
    private void OnRecvIndexPage(object param)
    {
        RpBossSummonIndexPage page = param as RpBossSummonIndexPage;
        if (page != null)
        {
            View.SetData(page);
        }
    }

    /// <summary>
    /// 接受到历史数据的回调
    /// </summary>
    private void OnRecvHistory(object param)
    {
        RpBossSummonHistory history = param as RpBossSummonHistory;
        if (history != null)
        {
            View.SetData(history);
        }
    }
    /// <summary>
    /// 联盟列表刷新的时候
    /// </summary>
    private void OnAllianceListRecv(object param)
    {
        View.CheckRefreshPageData();
    }

    private void OnAllianceInfoRecv(object param)
    {
        View.CheckRefreshPageData();
    }

    private void OnPlayerUpdate(object param)
    {
        // Nothing happens while the title is unchanged; the snapshots are updated only when the
        // title differs and alliance membership has also flipped.
        if (mcurrAllianceTile == App.ProxyMgr.PlayerProxy.player.allianceTitle)
        {
            return;
        }
        if (mcurrHaveAlliance != App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            // A player who had no alliance and now has one gets fresh requests without the loading
            // mask, while leaving only updates the stored state.
            if (mcurrHaveAlliance == false)
            {
                AskForData(false);
            }
            mcurrHaveAlliance = !mcurrHaveAlliance;
            mcurrAllianceTile = App.ProxyMgr.PlayerProxy.player.allianceTitle;
        }

    }

    private void OnRecvAllianceBossList(object param)
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            // The index page is re-requested, with the mask, only when the player's alliance has
            // at least one entry in its open boss list.
            RpBossSummonStrongHoldList list = App.ProxyMgr.AllianceBossProxy.GetMyOpenBoss();
            if (list!=null&&list.strongHoldList.Count > 0)
            {
                App.ProxyMgr.AllianceBossProxy.ReqAllianceBossIndexPage(null, null, true);
            }
        }
    }


    private void OnHeartBeat(object param)
    {
        View.DoUpdate();
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    private void AskForData(bool showMask = true)
    {
        // showMask is passed to both requests; OnShow uses the default of true.
        App.ProxyMgr.AllianceBossProxy.ReqAllianceBossIndexPage(null, null, showMask);
        App.ProxyMgr.AllianceBossProxy.ReqAllianceBossHistory(null, null, showMask);
    }

    /// <summary>
    /// 查看BOSS
    /// </summary>
    private void ViewBossHandler(AllianceBossPageItem pageItem,int goldCallTimes, int allianceCallTimes)
    {
        // The order is item, alliance call count, gold call count, which is the reverse of the
        // handler's two count parameters.
        ArrayList paramList = new ArrayList(3);
        paramList.Add(pageItem);
        paramList.Add(allianceCallTimes);
        paramList.Add(goldCallTimes);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBossCall, paramList, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    /// <summary>
    /// 召唤BOSS
    /// </summary>
    private void SumonBossHandler(AllianceBossPageItem pageItem, int goldCallTimes, int allianceCallTimes)
    {
        // Summoning opens the same dialog with the same parameters as viewing.
        ArrayList paramList = new ArrayList(3);
        paramList.Add(pageItem);
        paramList.Add(allianceCallTimes);
        paramList.Add(goldCallTimes);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBossCall, paramList, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    /// <summary>
    /// 查看物品掉落
    /// </summary>
    private void ViewAwardHandler(string rankId)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBossDropItem, rankId, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    /// <summary>
    /// 查看伤害排行
    /// </summary>
    private void ViewHurtRankHandler(string rankId, string bossId)
    {
        ArrayList paramList = new ArrayList(3);
        paramList.Add(rankId);
        paramList.Add(bossId);
        // The third entry selects the rank tab of the rank dialog.
        paramList.Add(AllianceBossRankDialog.ToggleType.Rank);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBossRank, paramList, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
}
