/*
 * Shows the black market goods in a pooled grid together with the refresh controls: growth points
 * owned, refreshes left, the countdown to the free refresh and the gold price of a forced refresh.
 * SetData is the entry point. It stores the goods, the last refresh time and the refresh count,
 * then wires the grid handlers, after which UpdateItems can swap the goods and reload.
 * ShowBlackMarketShopLoading hides the content until the next SetData. Refresh availability comes
 * from VIP and table data read through App.ProxyMgr and GDSKit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class BlackMarketShopView : GUIView
{
    //显示内容的根结点
    public GameObject contentRoot;
    //显示loading的根结点
    public GameObject loadingRoot;
    public GridView gridView;

    public GameObject refreshButton;
    public UIButton refreshBtn;
    public UILabel refrehLb;
    public UILabel refreshTimeLb;
    public UILabel refreshNeedNumLb;
    public UISprite refreshNeedIcon;
    public UISprite haveIcon;
    public UILabel haveNumLb;
    public UILabel tipLabel;
    public UILabel tipRefreTimesLb;
    public UILabel refreshTipLb;
    public GameObject tipBtn;
    public TooltipBtn toolTipBtn;

    public GameObject shopMenueItemTem;

    /// <summary>
    /// Copy of the goods the grid reads by index; SetData and UpdateItems replace it wholesale.
    /// </summary>
    private List<BlackMarketItemVO> listItem = new List<BlackMarketItemVO>();

    /// <summary>
    /// Deactivated grid cells kept for reuse, so scrolling does not instantiate a new cell for
    /// every row.
    /// </summary>
    private Queue<GameObject> objectPool = new Queue<GameObject>();

    private long lasteRefreshTime;

    /// <summary>
    /// Number of refreshes already used, as passed to SetData; it drives both the count left and
    /// the price of the next refresh.
    /// </summary>
    private int refreshTimes;

    public System.Action<BlackMarketItemVO> buyHandle;

    void Start()
    {
        
    }

    public void SetData(List<BlackMarketItemVO> items, long lastRefreshTime,     int refreshTimes)
    {
        Utils.SetActive(contentRoot, true);
        Utils.SetActive(loadingRoot, false);
        this.listItem.Clear();
        this.listItem.AddRange(items);
        this.lasteRefreshTime = lastRefreshTime;
        this.refreshTimes = refreshTimes;
        // This text is overwritten a few lines below by the colored version of the same count.
        tipRefreTimesLb.text = this.GetRefreshLeftTimes(this.refreshTimes).ToString();
        UIEventListener.Get(tipBtn).onClick = this.OnClickTipBtn;
        UIEventListener.Get(refreshNeedIcon.gameObject).onClick = null;

        // The bracketed hex codes are NGUI color tags, each closed by [-], so the count shows in a
        // different color from its caption.
        string tip = "[fabb30]" + this.GetRefreshLeftTimes(this.refreshTimes).ToString() + "[-]";
        tipRefreTimesLb.text = "[c4b596]" + DI18n.T("dialog.blackmarket.refresh_counts") + "[-]" + tip;
        tipLabel.text = DI18n.T("dialog.blackmarket.force_refresh");

        //设置成长值
        this.haveNumLb.text = App.ProxyMgr.PlayerProxy.player.growthPoint.ToString();
        toolTipBtn.msg = DI18n.T("hints.blackmarket");

        this.SetRefreshTime();
        // Runs after the fields above are set, because the grid handlers read listItem when the
        // grid reloads.
        this.InitGridList();
    }

    public void SetRefreshTime()
    {
        ulong timeCur = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong deltaTime = timeCur - (ulong)lasteRefreshTime;
        // Time left until the free refresh is the interval minus the time since the last refresh.
        // Example: interval 21600, last refresh 1000 and now 7000 give 15600.
        int nextRefreshTime = (int)App.ProxyMgr.PlayerItemProxy.BlackMarketRefreshInterval - (int)deltaTime;
        // Once the interval has passed, the button offers a free refresh and the countdown and
        // cost widgets are hidden.
        if (nextRefreshTime <= 0)
        {
            this.refreshTipLb.gameObject.SetActive(false);
            this.refreshTimeLb.gameObject.SetActive(false);
            this.refreshNeedIcon.gameObject.SetActive(false);
            this.refreshNeedNumLb.gameObject.SetActive(false);

            this.refrehLb.text = DI18n.T("button.free_refresh");
            this.refreshBtn.isEnabled = true;
        }
        else
        {
            this.refrehLb.text = DI18n.T("button.refresh");

            // Before the interval ends, a refresh costs gold. With no refresh left or no price
            // row, the button is disabled and only the countdown shows.
            if (!this.CnaForceRefresh())
            {
                this.refreshNeedIcon.gameObject.SetActive(false);
                this.refreshNeedNumLb.gameObject.SetActive(false);
                this.refreshTipLb.gameObject.SetActive(true);
                this.refreshTimeLb.gameObject.SetActive(true);
                this.refreshBtn.isEnabled = false;
            }
            else
            {
                this.refreshTipLb.gameObject.SetActive(true);
                this.refreshTimeLb.gameObject.SetActive(true);
                this.refreshNeedIcon.gameObject.SetActive(true);
                this.refreshNeedNumLb.gameObject.SetActive(true);
                this.refreshNeedNumLb.text = this.GetRefreshCost(this.refreshTimes).ToString();
                this.refreshBtn.isEnabled = true;
            }
            this.refrehLb.text = DI18n.T("button.refresh");
            // The countdown text is set once per call, so it changes only when SetRefreshTime runs
            // again.
            this.refreshTimeLb.text = TimeFormatter.FormatH2M2S2Trim(nextRefreshTime);
            this.refreshTipLb.text = DI18n.T("dialog.blackmarket.next_time");
        }
    }

    public void OnPlayerChange()
    {
        this.haveNumLb.text = App.ProxyMgr.PlayerProxy.player.growthPoint.ToString();
    }

    /// <summary>
    /// Relies on InitGridList having installed the grid handlers through an earlier SetData.
    /// </summary>
    public void UpdateItems(List<BlackMarketItemVO> items)
    {
        this.listItem.Clear();
        this.listItem.AddRange(items);
        this.gridView.ReloadData();
    }

    public void ShowBlackMarketShopLoading()
    {
        Utils.SetActive(this.contentRoot, false);
        Utils.SetActive(this.loadingRoot, true);
    }

    //<summary>
    //初始化GridView的各项
    //</summary>
    private void InitGridList()
    {
        this.gridView.getItemCountHandler = () =>
        {
            return this.listItem.Count;
        };
        // Cells come from the pool when it holds any, otherwise from the template; the name
        // records the row and column.
        this.gridView.getItemHandler = (int row, int col) =>
        {
            GameObject go = null;
            if (this.objectPool.Count == 0)
            {
                go = GameObject.Instantiate(shopMenueItemTem) as GameObject;
                go.SetActive(true);
                go.transform.localScale = Vector3.one;
            }
            else
            {
                go = this.objectPool.Dequeue();
            }
            go.name = "ShopMenuItem_" + row + "_" + col;
            go.SetActive(true);

            return go;
        };

        this.gridView.updateItemDataHandler = (GameObject item, int row, int col) =>
        {
            BlackMarketShopItem itemScript = item.GetComponent<BlackMarketShopItem>();
            // Maps the grid position to an index into listItem, so this lookup and the item count
            // handler must read the same list.
            BlackMarketItemVO itemVO = listItem[this.gridView.RowColToIndex(row, col)];
            itemScript.buyHandle= this.buyHandle;
            itemScript.SetData(itemVO);
        };

        // Released cells are hidden and queued, to be handed out again by getItemHandler.
        this.gridView.returnItemHandler = (GameObject item, int row, int col) =>
        {
            item.SetActive(false);
            this.objectPool.Enqueue(item);
        };

        this.gridView.ReloadData();
    }

    private void OnClickGrowthValue(GameObject go)
    {
        
    }

    private void OnClickRefreshMoneyIcon(GameObject go)
    {
        if (App.ProxyMgr.PlayerProxy.player.gold < (ulong)this.GetRefreshCost(refreshTimes))
        {
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("errors.gold_not_satisfied"), () => { }));
        }
    }

    private void OnClickTipBtn(GameObject go)
    {
    }

    /// <summary>
    /// Refreshes left are the VIP allowance minus refreshTimes, never below zero. VIP level 0 reads
    /// its allowance from a parameter string, and a missing parameter means 0. Other levels read
    /// mystery_shop_refresh_time from their vip row. Example: allowance 5 with 2 used gives 3; with
    /// 6 used it gives 0.
    /// </summary>
    private int GetRefreshLeftTimes(int refreshTimes)
    {
        int vipLevel = App.ProxyMgr.VIPProxy.VIPLevel(App.ProxyMgr.PlayerProxy.player.vipExperience);
        if (vipLevel == 0)
        {
            if (GDSKit.parameter.HasInstance("vip0_player_mystery_shop_gold_refresh_times"))
            {
                string vipCount = GDSKit.parameter.GetInstance("vip0_player_mystery_shop_gold_refresh_times").parameter_value;

                // Convert.ToInt32 throws FormatException if the parameter value is not a number.
                int vCount = System.Convert.ToInt32(vipCount);
                if (vCount < refreshTimes)
                {
                    return 0;
                }
                else
                {
                    return vCount - refreshTimes;
                }

            }
            else
            {
                return 0;
            }
        }
        else
        {
            GDSKit.vip vipGDS = GDSKit.vip.GetInstance(vipLevel);
            int vipCount = vipGDS.mystery_shop_refresh_time;
            if (vipCount < refreshTimes)
            {
                return 0;
            }
            return vipCount - refreshTimes;
        }
    }

    //刷新商品需要的金币数量
    private int GetRefreshCost(int refreshTimes)
    {
        // Prices are keyed by the ordinal of the coming refresh, so after 2 refreshes the row for
        // 3 is read; a missing row yields 0.
        int count = refreshTimes + 1;
        GDSKit.mystery_shop_refresh gds_refresh = GDSKit.mystery_shop_refresh.GetInstance(count);
        if (gds_refresh != null)
        {
            return gds_refresh.refresh_price;
        }
        return 0;

    }
    //是否可刷新
    private bool CnaForceRefresh()
    {
        // A forced refresh needs at least one refresh left and a price row for the next refresh;
        // both checks must pass.
        int count = this.GetRefreshLeftTimes(refreshTimes);
        if (count <= 0)
        {
            return false;
        }
        int tempCount = refreshTimes + 1;
        if (!GDSKit.mystery_shop_refresh.HasInstance(tempCount))
        {
            return false;
        }

        return true;
    }

    private void OnDestory()
    {
        // Drops the references to the pooled cells held in the queue.
        this.objectPool.Clear();
    }
}
