/*
 * Hosts two scrolling lists: current alliance raids (AllianceBattleReportPvpItem rows) and raid
 * history (AllianceBattleReportItem rows). initList wires each ListView's callbacks and starts the
 * asynchronous load of both row templates. A list reloads only once both its template and its data
 * exist, so data set before the template finishes loading is shown when the load completes. Rows
 * are recycled through per-list queues, and scrolling past the bottom asks AllianceProxy for
 * another page.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class AllianceBattleReportView : GUIView
{
    public ListView listPvpReport;
    public ListView listReportHistroy;

    public UILabel lblRaidButtonText;
    public UILabel lblRaidHistroyText;
    public UILabel lblRaidButtonTextUnCheck;
    public UILabel lblRaidHistroyTextUnCheck;
    public UIToggle togRaidButton;
    public UIToggle togRaidHistroy;
    public UILabel lblTips;

    private GameObject _pvpReportItemTemplate;
    private GameObject _reportHistroyItemTemplate;
    /// <summary>
    /// Hidden history rows waiting for reuse. The list's return handler fills this queue and its
    /// get handler drains it.
    /// </summary>
    private Queue<GameObject> _itemPool = new Queue<GameObject>();
    /// <summary>
    /// Hidden raid rows waiting for reuse, separate from the history pool because the two lists use
    /// different templates.
    /// </summary>
    private Queue<GameObject> _pvpItemPool = new Queue<GameObject>();
    public enum PAGE_TYPE
    {
        NONE,
        RAID,
        RAID_HISTROY
    }

    public UIEventListener.VoidDelegate leftPositionClickHandle;
    public UIEventListener.VoidDelegate rightPositionClickHandle;

    private List<AllianceRaid> raidDataList;
    private List<proto_structs.AllianceRaidHistory> raidHistroyDataList;

    public PAGE_TYPE pageType { get; set; }
    /// <summary>
    /// Must run before either Set method can show data, because it assigns the handlers that
    /// ReloadData calls.
    /// </summary>
    public void initList()
    {
        this.pageType = PAGE_TYPE.NONE;

        this.listPvpReport.getItemHandler = (index) =>
        {
            GameObject item = null;
            if (_pvpItemPool.Count > 0)
            {
                item = _pvpItemPool.Dequeue();
            }
            else
            {
                // Instantiation from the template only happens once the pool is empty.
                item = UnityEngine.Object.Instantiate(this._pvpReportItemTemplate) as GameObject;
            }
            item.SetActive(true);
            AllianceBattleReportPvpItem reportItem = item.GetComponent<AllianceBattleReportPvpItem>();
            // Click handlers are assigned with = on each fetch, so a reused row gets the same
            // handlers again instead of stacking extra ones.
            UIEventListener.Get(reportItem.btnLeftPosition.gameObject).onClick = reportItem.onClickLeftPosition;
            UIEventListener.Get(reportItem.btnRightPosition.gameObject).onClick = reportItem.onClickRightPosition;
            UIEventListener.Get(reportItem.texLeftHeadIcon.gameObject).onClick = reportItem.onClickLeftPlayer;
            UIEventListener.Get(reportItem.texRightHeadIcon.gameObject).onClick = reportItem.onClickRightPlayer;
            return item;
        };

        // Requests the next page, clamped to totalRaidPage. On the last page the current page
        // number is requested again.
        this.listPvpReport.dragEndFromBottom = () =>
        {
            uint pageNum = App.ProxyMgr.AllianceProxy.nowRaidPage;

            if (pageNum < App.ProxyMgr.AllianceProxy.totalRaidPage)
            {
                pageNum += 1;
            }

            App.ProxyMgr.AllianceProxy.GetRaidList(pageNum);

        };

        this.listPvpReport.returnItemHandler = (item, index) =>
        {
            item.SetActive(false);
            _pvpItemPool.Enqueue(item);
        };

        this.listPvpReport.getItemCountHandler = () =>
        {
            return raidDataList.Count;
        };

        this.listPvpReport.getItemHeightHandler = (i) =>
        {
            // Every raid row has the same fixed height.
            return 174f;
        };

        this.listPvpReport.updateItemDataHandler = (item, index) =>
        {
            AllianceBattleReportPvpItem listItem = item.GetComponent<AllianceBattleReportPvpItem>();

            var tmpItem = raidDataList[index];
            listItem.SetData(tmpItem);
        };

        // When the template arrives, the list is shown at once if SetPvpReportList already
        // supplied data. A failed load only logs an error, and the list stays empty.
        App.ResMgr.LoadAsync<GameObject>(this, "AllianceBattleReportPvpItem", (obj) =>
        {
            this._pvpReportItemTemplate = obj;
            this.UpdatePvpReportList();
        }, (err) =>
        {
            UnityEngine.Debug.LogError("###Load AllianceBattleReportPvpItem failed: " + err);
        }
        );

        this.listReportHistroy.getItemHandler = (index) =>
        {
            GameObject item = null;
            if (_itemPool.Count > 0)
            {
                item = _itemPool.Dequeue();
            }
            else
            {
                item = UnityEngine.Object.Instantiate(this._reportHistroyItemTemplate) as GameObject;
            }
            item.SetActive(true);
            return item;
        };

        // Same paging rule as the raid list, using the history page counters.
        this.listReportHistroy.dragEndFromBottom = () =>
        {
            uint pageNum = App.ProxyMgr.AllianceProxy.nowRaidHistroyPage;

            if (pageNum < App.ProxyMgr.AllianceProxy.totalRaidHistroyPage)
            {
                pageNum += 1;
            }

            App.ProxyMgr.AllianceProxy.GetRaidHistroy(pageNum);

        };

        this.listReportHistroy.returnItemHandler = (item, index) =>
        {
            item.SetActive(false);
            _itemPool.Enqueue(item);
        };

        this.listReportHistroy.getItemCountHandler = () =>
        {
            return raidHistroyDataList.Count;
        };

        this.listReportHistroy.getItemHeightHandler = (i) =>
        {
            return 113f;
        };

        this.listReportHistroy.updateItemDataHandler = (item, index) =>
        {
            AllianceBattleReportItem listItem = item.GetComponent<AllianceBattleReportItem>();

            var tmpItem = raidHistroyDataList[index];
            listItem.SetData(tmpItem);
        };

        App.ResMgr.LoadAsync<GameObject>(this, "AllianceBattleReportItem", (obj) =>
        {
            this._reportHistroyItemTemplate = obj;
            this.UpdateHistroyReportList();
        }, (err) =>
        {
            UnityEngine.Debug.LogError("###Load AllianceBattleReportItem failed: " + err);
        }
        );
    }

    /// <summary>
    /// Replaces the raid list. Nothing is shown until the row template has loaded.
    /// </summary>
    public void SetPvpReportList(List<proto_structs.AllianceRaid> raidList)
    {
        this.raidDataList = raidList;
        this.UpdatePvpReportList();
    }

    private void UpdatePvpReportList()
    {
        // Skips the reload until both the template and the data are present. The missing one
        // triggers the reload later.
        if (this._pvpReportItemTemplate == null || this.raidDataList == null)
        {
            return;
        }

        this.listPvpReport.ReloadData();
    }

    public void SetHistroyReportList(List<proto_structs.AllianceRaidHistory> histroyList)
    {
        this.raidHistroyDataList = histroyList;
        this.UpdateHistroyReportList();
    }

    private void UpdateHistroyReportList()
    {
        if (this._reportHistroyItemTemplate == null || this.raidHistroyDataList == null)
        {
            return;
        }

        this.listReportHistroy.ReloadData();
    }

    /// <summary>
    /// Unloads only the templates that finished loading.
    /// </summary>
    private void OnDestroy()
    {
        if (this._pvpReportItemTemplate != null)
        {
            App.ResMgr.Unload("AllianceBattleReportPvpItem", typeof(GameObject));
        }

        if (this._reportHistroyItemTemplate != null)
        {
            App.ResMgr.Unload("AllianceBattleReportItem", typeof(GameObject));
        }
    }
}
