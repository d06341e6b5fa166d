/*
 * Shows the growth-fund panel: a grid of per-level fund quests and a button that activates the
 * fund. SetData copies the quest list, sets the button state and text from the active flag,
 * reloads the grid and scrolls to the first claimable quest. The first SetData call also wires the
 * grid callbacks, which take items from a pool of inactive clones of listItemTemp and fill each
 * one from the copied list. Claim and activate clicks go out through handleClaimQuest and
 * handleActiveFund, which the owner sets.
 */
using proto_structs;
using System.Collections.Generic;
using UnityEngine;

public class ActivityGrowthFundView : GUIView
{
    public UILabel lbNeedVip;                       //激活成长基金需要VIP等级
    public UILabel lbvip;                           //vip等级数值
    public UIButton activeBtn;                      //激活成长基金按钮
    public UILabel lbactiveBtn;                     //激活按钮文字
    public GridView gridView;                       //物品表
    public GameObject listItemTemp;                 //物品表子Item

    /// <summary>
    /// Private copy of the quests shown. The grid's count and update callbacks read it, so it is
    /// cleared and refilled rather than replaced.
    /// </summary>
    private List<GrowthFundQuest> quests = new List<GrowthFundQuest>();
    /// <summary>
    /// Hidden item views that the grid has handed back, kept for reuse.
    /// </summary>
    private Queue<GameObject> listItemPool = new Queue<GameObject>();

    /// <summary>
    /// Guards the one-time wiring of grid callbacks and labels inside SetData.
    /// </summary>
    private bool isInit = false;
    private bool isActive;

    public System.Action<GrowthFundQuest> handleClaimQuest;        // （进度奖励用到）领取奖励处理
    public System.Action handleActiveFund;                          // （激活基金用到）激活成长基金

    /// <summary>
    /// 更新成长基金界面
    /// </summary>
    public void SetData(List<GrowthFundQuest> growthQuest, bool isActive)
    {
        if (isInit == false)
        {
            InitListView();
            InitLabels();
            isInit = true;
        }

        quests.Clear();
        // A null list leaves the grid empty instead of throwing.
        if (growthQuest != null)
        {
            quests.AddRange(growthQuest);
        }

        this.isActive = isActive;

        // Once the fund is active the button is disabled. Assigning onClick replaces any earlier
        // handler, so repeated SetData calls do not stack clicks.
        activeBtn.isEnabled = !isActive;
        UIEventListener.Get(activeBtn.gameObject).onClick = OnActiveBtnClick;
        if (isActive == true)
        {   
            lbactiveBtn.text = DI18n.T("button.bought");
        }
        else
        {
            lbactiveBtn.text = DI18n.T("button.buy");
        }
        // Reloads before scrolling so that MoveToReward's index matches the rows just built.
        gridView.ReloadData();
        MoveToReward();
    }

    /// <summary>
    /// 初始化ListView
    /// </summary>
    private void InitListView()
    {
        // Takes a pooled item if there is one, otherwise clones the template. returnItemHandler
        // hides items and queues them back here.
        gridView.getItemHandler = (row, col) =>
        {
            GameObject item = null;
            if (listItemPool.Count > 0)
            {
                item = listItemPool.Dequeue();
            }
            else
            {
                item = Instantiate(listItemTemp);
            }
            item.SetActive(true);
            return item;
        };

        gridView.returnItemHandler = (item, row, col) =>
        {
            item.SetActive(false);
            listItemPool.Enqueue(item);
        };

        gridView.getItemCountHandler = () =>
        {
            return quests.Count;
        };

        // Turns row and column into a flat quest index. It passes the current claim handler and
        // active flag, so each recycled item shows the latest SetData state.
        gridView.updateItemDataHandler = (item, row, col) =>
        {
            int index = gridView.RowColToIndex(row, col);
            GrowthFundListItem itemView = item.GetComponent<GrowthFundListItem>();
            itemView.claimQuestHandle = handleClaimQuest;
            itemView.SetData(quests[index], isActive);
        };
    }

    /// <summary>
    /// 初始化UILabel
    /// </summary>
    private void InitLabels()
    {
        lbNeedVip.text = DI18n.T("dialog.growth_fund.vip_level");
        // Falls back to VIP 2 when the parameter table has no growth_fund_need_vip entry.
        int needVipNum = 2;
        if (GDSKit.parameter.HasInstance("growth_fund_need_vip"))
        {
            needVipNum = System.Convert.ToInt32(GDSKit.parameter.GetInstance("growth_fund_need_vip").parameter_value);
        }
        int fundPriceNum = 500;
        if (GDSKit.parameter.HasInstance("growth_fund_price"))
        {
            fundPriceNum = System.Convert.ToInt32(GDSKit.parameter.GetInstance("growth_fund_price").parameter_value);
        }
        lbvip.text = "" + needVipNum;

        int totalAwardGold = App.ProxyMgr.ActivityLevelGiftProxy.GetFundTotalAwardGold();//--根据已达到的级别奖励计算黄金数量    
        var vipBaseGold = GDSKit.vip.GetInstance(needVipNum);
    }

    /// <summary>
    /// 激活成长基金按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    void OnActiveBtnClick(GameObject go)
    {
        // Does nothing if no activation handler has been set.
        if (handleActiveFund != null)
        {
            handleActiveFund();
        }
    }

    /// <summary>
    /// Scrolls to the first quest whose status is completed, meaning ready to claim. For statuses
    /// [claimed, claimed, completed, completed] it moves to index 2. If nothing is completed, the
    /// scroll position is left as it is.
    /// </summary>
    private void MoveToReward()
    {
        for (int i = 0; i < quests.Count; ++i)
        {
            var q = quests[i];
            if (q.status == GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED)
            {
                gridView.MoveToItemPos(i);
                break;
            }
        }
    }
}
