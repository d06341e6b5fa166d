/*
 * Shows the cumulative-expense reward tiers in a recycled scrolling list built from the proxy's
 * RewardsInfoList, with a remaining-time label. Init wires the list callbacks, builds the time
 * prefix and sets hasInit. SetData reloads the rows, scrolls to the first tier that can be claimed
 * and updates the time. UpdateTime also runs on heartbeats, but only after Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ActivitySumExpenseView : GUIView
{
    /// <summary>
    /// Copied only onto newly instantiated rows, so it must be set before Init fills the list.
    /// </summary>
    public Action<int> CallbackClaim;

    public UILabel labelRemainingTimeValue;

    public ActivitySumExpenseItem itemTemplate;
    public DropItem rewardItemTemplate;
    public ListView listView;

    private string timeStr;

    private ActivitySumExpenseProxy proxy;

    private bool hasInit;

    public float ITEM_HEIGHT = 100;
    private Queue<ActivitySumExpenseItem> itemPool = new Queue<ActivitySumExpenseItem>();

    public void Init()
    {
        proxy = App.ProxyMgr.ActivitySumExpenseProxy;
        UILocalizer.LocalizeByName(transform);

        // The count is read from the proxy on every reload, so the rows follow the latest list
        // response.
        listView.getItemCountHandler = delegate { return proxy.RewardsInfoList.Count; };

        listView.getItemHandler = index =>
        {
            ActivitySumExpenseItem item = null;
            if (itemPool.Count > 0)
            {
                item = itemPool.Dequeue();
            }
            else
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(itemTemplate.gameObject);
                item = go.GetComponent<ActivitySumExpenseItem>();

                item.CallbackClaim = CallbackClaim;

                item.Init();
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };

        listView.getItemHeightHandler = index =>
        {
            return ITEM_HEIGHT;
        };

        listView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            var item = go.GetComponent<ActivitySumExpenseItem>();
            itemPool.Enqueue(item);

        };

        listView.updateItemDataHandler = (go, index) =>
        {
            var item = go.GetComponent<ActivitySumExpenseItem>();
            var info = proxy.RewardsInfoList[index];
            // HasClaimed returns true before the proxy's data is ready, so rows built then show as
            // claimed.
            bool hasClaimed = proxy.HasClaimed(index);
            item.SetData(index, info, hasClaimed, proxy.CurrentAmount, rewardItemTemplate);
        };

        // The coloured prefix is built once here; UpdateTime appends the formatted time to it.
        timeStr = "[C4B596]" + DI18n.T("dialog.timeleft") + ": [F0C067]";

        hasInit = true;
    }

    public void SetData()
    {
        MoveToReward();
        UpdateTime();
    }

    public void Dispose()
    {
        rewardItemTemplate = null;
        itemPool.Clear();
    }

    public void UpdateTime()
    {
        if (!hasInit) return;
        int leftTime = proxy.GetRemainingTime();
        leftTime = Mathf.Max(leftTime, 0);
        labelRemainingTimeValue.text = timeStr + TimeFormatter.FormatH2M2S2Trim(leftTime, -1);
    }

    /// <summary>
    /// After the reload, scrolls to the first tier that is unclaimed and reached. With amount 350
    /// and thresholds 100 (claimed), 300 and 600, it moves to row 1; if no tier qualifies, it does
    /// not scroll.
    /// </summary>
    private void MoveToReward()
    {
        listView.ReloadData();
        for (int i = 0; i < proxy.RewardsInfoList.Count; ++i)
        {
            var info = proxy.RewardsInfoList[i];
            if (!proxy.HasClaimed(i) && proxy.CurrentAmount >= info.amount)
            {
                listView.MoveToItemPos(i);
                break;
            }
        }
    }

}
