/*
 * Shows the alliance boss screen with two tabs, summon and history, sharing one recycled list
 * view. The two SetData overloads store the summon-page or history response, run the one-time list
 * and label setup if needed, and convert the response into page items through the boss proxy. They
 * redraw only when that data's tab is selected. RefreshData points the list at the selected tab's
 * items and reloads it, and OnToggleChange switches tabs. DoUpdate redraws the refresh countdown
 * from the stored summon data each time it is called, and item clicks are forwarded to handler
 * delegates together with the current summon counts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using proto_structs;
using GDSKit;

public class AllianceBossView : GUIView
{
    public UILabel lbsummonTimes;
    public UILabel lbneedMoney;
    public UILabel lbupdateTime;
    public ListView listview;
    public GameObject bossListItemTemp;
    public UILabel lbtip;
    public UIToggle tglSummon;
    public UIToggle tglHistory;
    public UILabel lbTglSummon;
    public UILabel lbTglSummonUnCheck;
    public UILabel lbTglHistory;
    public UILabel lbTglHistoryUnCheck;
    public UILabel lbUpdateTimeValue;
    public UILabel lbNoHistory;
    public TooltipBtn toolTipBtn;
    public Color normalTexColor;//提示文字看时间能不能召唤
    public Color notFullColor;//不够最大次数时剩余次数颜色
    public Color fullColor;//达到次数限制后次数颜色
    public Color notFullMaxColor;//不够最大次数时最大次数颜色

    /// <summary>
    /// Guards the one-time setup; every data entry point checks it, so data arriving before
    /// InitUIBase still wires the list first.
    /// </summary>
    private bool isInitBase = false;
    private RpBossSummonIndexPage dataSummon;
    private RpBossSummonHistory dataHistory;
    public System.Action<AllianceBossPageItem, int, int> viewBossHandler;//查看boss
    public System.Action<AllianceBossPageItem, int, int> summonBossHanler;//召唤boss
    public System.Action<string> viewAwardHnadler;//查看奖励
    public System.Action<string, string> viewRankHandler;//查看伤害排行
    public float listItemHeight = 240;
    private List<UILabel> needConditionLabels = new List<UILabel>();
    /// <summary>
    /// Pool of hidden item objects handed back by the list view, reused before new copies of the
    /// template are instantiated.
    /// </summary>
    private Queue<GameObject> objectPoll = new Queue<GameObject>();
    /// <summary>
    /// Holds one of the two page lists below rather than a copy, so the list view's count and row
    /// callbacks read whichever tab was last selected.
    /// </summary>
    private List<AllianceBossPageItem> listData = new List<AllianceBossPageItem>();//当前显示的数据
    private List<AllianceBossPageItem> summonPagedata = new List<AllianceBossPageItem>();///召唤界面的数据
    private List<AllianceBossPageItem> historyPagedata = new List<AllianceBossPageItem>();///历史页面的数据


    /// <summary>
    /// Defaults to summon, so history data alone does not redraw the list until the history tab is
    /// chosen.
    /// </summary>
    private pageType currPageType = pageType.summon;//当前的页签类别


    #region Built-in Functions
    /// <summary>
    /// 初始化界面头
    /// </summary>
    public void InitUIBase()
    {
        if (isInitBase == false)
        {
            InitListView();
            InitLabels();
            isInitBase = true;
        }
    }

    /// <summary>
    /// 传入数据、刷新数据
    /// </summary>
    public void SetData(RpBossSummonIndexPage param)
    {
        if (param == null)
        {
            return;
        }
        // Stored before setup so that SetCallTimes, SetUpdateTime and the click forwarders can
        // read counts from it.
        dataSummon = param;
        if (isInitBase == false)
        {
            InitListView();
            InitLabels();
            isInitBase = true;
        }

        SetCallTimes();
        UpdateSummonPageData();

        // Counts and page items are refreshed even while the history tab is showing, so switching
        // back displays current data.
        if (currPageType == pageType.summon)
        {
            RefreshData();
        }
    }

    /// <summary>
    /// 传入数据、刷新数据
    /// </summary>
    public void SetData(RpBossSummonHistory param)
    {
        if (param == null)
        {
            return;
        }
        dataHistory = param;
        if (isInitBase == false)
        {
            InitListView();
            InitLabels();
            isInitBase = true;
        }

        UpdateHistoryPageData();

        if (currPageType == pageType.history)
        {
            RefreshData();
        }
    }

    /// <summary>
    /// Rebuilds the summon items from the stored response without new server data, and does nothing
    /// until a summon response has arrived.
    /// </summary>
    public void CheckRefreshPageData()
    {
        if (dataSummon == null)
        {
            return;
        }
        UpdateSummonPageData();
        if (isInitBase == false)
        {
            InitListView();
            InitLabels();
            isInitBase = true;
        }
        if (currPageType == pageType.summon)
        {
            RefreshData();
        }
    }
    #endregion

    /// <summary>
    /// 初始化列表
    /// </summary>
    private void InitListView()
    {
        // Wires the list view's callbacks: rows come from the pool or the template, the count and
        // row data come from listData, and every row has the same height.
        listview.getItemHandler = (index) =>
        {
            GameObject item = null;
            if (objectPoll.Count > 0)
            {
                item = objectPoll.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(bossListItemTemp) as GameObject;
            }
            // Pooled objects were deactivated when returned, so each item handed out is activated
            // again.
            item.SetActive(true);
            return item;
        };

        listview.getItemCountHandler = () =>
        {
            return listData.Count;
        };

        listview.getItemHeightHandler = (index) =>
        {
            return listItemHeight;
        };

        listview.updateItemDataHandler = (item, index) =>
        {
            AllianceBossListItem listItem = item.GetComponent<AllianceBossListItem>();
            // Handlers are set on every bind because a pooled row may be rebound to a different
            // index.
            listItem.callHandler = OnBossSummon;
            listItem.awardHandler = OnViewAward;
            listItem.viewHandler = OnViewBoss;
            listItem.hurtRankHandler = OnViewRank;
            listItem.SetData(listData[index]);
        };

        listview.returnItemHandler = (item, index) =>
        {
            item.SetActive(false);
            objectPoll.Enqueue(item);
        };
    }

    /// <summary>
    /// 初始化label
    /// </summary>
    private void InitLabels()
    {
        toolTipBtn.msg = DI18n.T("hints.alliance_boss");
        lbTglSummon.text = DI18n.T("button.alliance_boss_summon");
        lbTglSummonUnCheck.text = DI18n.T("button.alliance_boss_summon");
        lbTglHistory.text = DI18n.T("button.alliance_boss_summon_history");
        lbTglHistoryUnCheck.text = DI18n.T("button.alliance_boss_summon_history");
        lbtip.text = DI18n.T("dialog.alliance_gold_boss_summon_time_refresh");
        lbNoHistory.text = DI18n.T("dialog.alliance_boss_history_null");
        lbupdateTime.text = DI18n.T("popup.alliance.boss_refresh_time");
        // The label text has changed, so their anchors are marked for relayout.
        lbupdateTime.GetComponent<GUIAnchor>().SetDirty();
        lbUpdateTimeValue.GetComponent<GUIAnchor>().SetDirty();
    }

    /// <summary>
    /// 设置刷新时间
    /// </summary>
    private void SetUpdateTime()
    {
        if (dataSummon == null)
        {
            lbUpdateTimeValue.text = string.Empty;
        }
        else
        {
            long serverResetTime = dataSummon.nextRefreshTime;
            ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            // Remaining seconds clamp at zero once server time passes the refresh time; e.g.
            // refresh at 1000 and now 940 gives 60, while now 1010 gives 0.
            int leftSec = (int)((ulong)serverResetTime > now ? serverResetTime - (long)now : 0L);
            lbUpdateTimeValue.text = TimeFormatter.FormatH2M2S2Trim(leftSec);
        }
    }
    /// <summary>
    /// 刷新剩余时间
    /// </summary>
    public void DoUpdate()
    {
        SetUpdateTime();
    }

    /// <summary>
    /// toggle切换事件
    /// </summary>
    public void OnToggleChange()
    {
        // If neither toggle is on, the previous page type is kept and the list still reloads.
        if (tglSummon.value == true)
        {
            currPageType = pageType.summon;
        }
        else if (tglHistory.value == true)
        {
            currPageType = pageType.history;
        }
        RefreshData();
    }

    /// <summary>
    /// 更新召唤页面数据
    /// </summary>
    private void UpdateSummonPageData()
    {
        summonPagedata = App.ProxyMgr.AllianceBossProxy.GetAllianceBossPageList(dataSummon);
    }

    /// <summary>
    /// 更新历史页面数据
    /// </summary>
    private void UpdateHistoryPageData()
    {
        historyPagedata = App.ProxyMgr.AllianceBossProxy.GetAllianceBossPageList(dataHistory);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshData()
    {
        // Until setup has wired the list callbacks, a reload would have nothing to draw.
        if (!isInitBase)
        {
            return;
        }
        if (currPageType == pageType.summon)
        {
            lbtip.gameObject.SetActive(true);
            lbNoHistory.gameObject.SetActive(false);
            this.listData = summonPagedata;
        }
        else
        {
            lbtip.gameObject.SetActive(false);
            // The empty-history label shows when the history list is null or empty.
            if (this.historyPagedata != null && this.historyPagedata.Count > 0)
            {
                lbNoHistory.gameObject.SetActive(false);
            }
            else
            {
                lbNoHistory.gameObject.SetActive(true);
            }
            this.listData = historyPagedata;
        }
        listview.ReloadData();
        // The scroll position returns to the start after every reload.
        listview.ResetPosition();
    }

    /// <summary>
    /// 设置召唤次数
    /// </summary>
    private void SetCallTimes()
    {
        if (dataSummon == null)
        {
            lbsummonTimes.text = string.Empty;
            lbneedMoney.text = string.Empty;
        }
        else
        {
  
			// The maxima come from the proxy, while the used counts come from the response.
			int allianceCount = App.ProxyMgr.AllianceBossProxy.GetMaxAllianceCallTimes();
			int goldCount = App.ProxyMgr.AllianceBossProxy.GetMaxGoldCallTimes();
		

            int allianceCount2 = (int)dataSummon.allianceGoldSummonTimes;
            int goldCount2 = (int)dataSummon.goldSummonTimes;

            string content1 ;
            string content2;
            // Below the maximum, the used count and the "/max" part get separate colors; at or
            // above it, the whole "used/max" string takes fullColor. E.g. 2 of 5 renders 2 in
            // notFullColor and /5 in notFullMaxColor.
            if (allianceCount2 < allianceCount)
            {
                content1 = Utils.Color2NGUIPrefix(notFullColor) + allianceCount2 + "[-]" 
                    + Utils.Color2NGUIPrefix(notFullMaxColor) + "/" + allianceCount + "[-]";
            }
            else
            {
                content1 = Utils.Color2NGUIPrefix(fullColor) + allianceCount2 + "/" + allianceCount + "[-]";
            }
            if (goldCount2 < goldCount)
            {
                
                content2 = Utils.Color2NGUIPrefix(notFullColor) + goldCount2 + "[-]" 
                    + Utils.Color2NGUIPrefix(notFullMaxColor) + "/" + goldCount + "[-]";
            }
            else
            {
                content2 = Utils.Color2NGUIPrefix(fullColor) + goldCount2 + "/" + goldCount + "[-]";
            }
            // Each colored count is substituted into its localized sentence, and the sentence is
            // wrapped in the normal text color; "[-]" closes an NGUI color tag.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("alliance_gold_summon_time", content1);
            lbsummonTimes.text = Utils.Color2NGUIPrefix(this.normalTexColor) + DI18n.T("dialog.alliance_gold_boss_summon_time", dic) + "[-]";
            // Cleared so the second lookup gets only its own key.
            dic.Clear();
            dic.Add("gold_summon_time", content2);
            lbneedMoney.text = Utils.Color2NGUIPrefix(this.normalTexColor) + DI18n.T("dialog.gold_boss_summon_time", dic) + "[-]";
            this.lbneedMoney.GetComponent<GUIAnchor>().SetDirty();
            this.lbsummonTimes.GetComponent<GUIAnchor>().SetDirty();
        }
    }

    /// <summary>
    /// 查看Boss
    /// </summary>
    public void OnViewBoss(AllianceBossPageItem page)
    {
        // The click forwarders need dataSummon for the counts passed on, so they do nothing before
        // a summon response arrives.
        if (page == null || dataSummon == null)
        {
            return;
        }
        if (viewBossHandler != null)
        {
            viewBossHandler(page, (int)dataSummon.goldSummonTimes, (int)dataSummon.allianceGoldSummonTimes);
        }
    }

    /// <summary>
    /// 召唤Boss
    /// </summary>
    public void OnBossSummon(AllianceBossPageItem page)
    {
        if (page == null || dataSummon == null)
        {
            return;
        }
        if (viewBossHandler != null)
        {
            summonBossHanler(page, (int)dataSummon.goldSummonTimes, (int)dataSummon.allianceGoldSummonTimes);
        }
    }

    /// <summary>
    /// 查看Boss掉落
    /// </summary>
    public void OnViewAward(AllianceBossPageItem page)
    {
        if (page == null || dataSummon == null)
        {
            return;
        }
        if (viewAwardHnadler != null)
        {
            // The award and rank views are keyed by the item's rankId, and the rank view also gets
            // the bossId.
            viewAwardHnadler(page.rankId);
        }
    }

    /// <summary>
    /// 查看排行
    /// </summary>
    public void OnViewRank(AllianceBossPageItem page)
    {
        if (page == null || dataSummon == null)
        {
            return;
        }
        if (viewRankHandler != null)
        {
            viewRankHandler(page.rankId, page.bossId);
        }
    }

    #region 内部类型
    /// <summary>
    /// 页签类别
    /// </summary>
    public enum pageType
    {
        summon,
        history,
    }
    #endregion

}
