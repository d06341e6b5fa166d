/*
 * Shows a scrollable table of troop types with owned and in-team counts, plus total and in-team
 * summaries. Init must run before SetData, because it sets the localized labels and wires the
 * ListView callbacks. SetData replaces the troops list and reloads the list, after which the
 * ListView asks for the row count, row heights and row objects. Row objects are reused:
 * GetItemHandler takes one from mPool or instantiates the prefab, and ReturnItemHandler
 * deactivates it and queues it back. mActiveItems tracks the rows currently handed out.
 */
using System.Collections.Generic;
using UnityEngine;


public class MilitaryOverviewDialog : GUIDialog
{
    public UILabel lblTitle;
    public UILabel lblOverviewTitle;
    public UILabel lblTotal;
    public UILabel lblInTeam;
    public UILabel lblTrainBtn;
    public UILabel lblInTeamCol;
    public UILabel lblOwnCol;

    public ListView troopList;
    public GameObject troopOverviewItem;

    public UILabel totalTroop;
    public UILabel inTeamTroop;
    public UIButton btnTrain;

    public List<TroopVO> troops = new List<TroopVO>();
    private Queue<GameObject> mPool = new Queue<GameObject>();
    /// <summary>
    /// A fixed row height that GetItemHeight returns for every index.
    /// </summary>
    private int mItemHeight = 112;
    private List<TroopOverviewItem> mActiveItems = new List<TroopOverviewItem>();

    public void Init()
    {
        InitStaticLabels();
        InitListView();
    }

    public void SetData(List<TroopVO> list, string totalTroopStr, string inTeamTroopStr)
    {
        // Copies the caller's items, so later adds or removes on that list do not change which
        // rows are shown.
        troops.Clear();
        troops.AddRange(list);
        // Reloading must come after troops is refilled, since the count and row-data callbacks
        // read troops.
        troopList.ReloadData();
        totalTroop.text = totalTroopStr;
        inTeamTroop.text = inTeamTroopStr;
    }

    void InitStaticLabels()
    {
        lblTitle.text = DI18n.T("dialog.troop_stats.title");
        lblOverviewTitle.text = DI18n.T("dialog.troop_stats.overview");
        lblTotal.text = DI18n.T("dialog.troop_stats.total");
        lblInTeam.text = DI18n.T("dialog.troop_stats.in_legion");
        lblTrainBtn.text = DI18n.T("button.training");

        lblInTeamCol.text = DI18n.T("dialog.troop_stats.in_legion");
        lblOwnCol.text = DI18n.T("dialog.troop_own");
    }

    void InitListView()
    {
        troopList.getItemHandler = GetItemHandler;
        troopList.returnItemHandler = ReturnItemHandler;
        troopList.getItemCountHandler = GetItemCountHandler;
        troopList.getItemHeightHandler = GetItemHeight;
        troopList.updateItemDataHandler = UpdateItemData;
    }

    GameObject GetItemHandler(int index)
    {
        var instance = mPool.Count > 0
            ? mPool.Dequeue()
            : GameObject.Instantiate(troopOverviewItem);

        // Pooled objects were deactivated on return, so they must be reactivated here.
        instance.SetActive(true);
        mActiveItems.Add(instance.GetComponent<TroopOverviewItem>());
        return instance;
    }

    void ReturnItemHandler(GameObject item, int index)
    {
        item.SetActive(false);
        mPool.Enqueue(item);

        var troopItem = item.GetComponent<TroopOverviewItem>();
        mActiveItems.Remove(troopItem);
    }

    int GetItemCountHandler()
    {
        return troops != null ? troops.Count : 0;
    }

    float GetItemHeight(int index)
    {
        return mItemHeight;
    }

    void UpdateItemData(GameObject item, int index)
    {
        var comp = item.GetComponent<TroopOverviewItem>();
        // The index comes from the ListView and stays below the count reported by
        // GetItemCountHandler.
        comp.SetData(troops[index]);
    }
}
