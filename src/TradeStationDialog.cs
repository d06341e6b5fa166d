/*
 * Shows the trade station, where the player spends a free trade or gold to receive a listed amount
 * of food, silver or wood. SetData builds one TradeGood per resource from the server index, sorts
 * them silver, food, wood, fills the count, VIP and refresh-time labels and reloads the grid.
 * RefreshView later updates counts, amounts and cost in place. The grid pulls its cells through
 * the handlers set in InitGridView, plus one trailing placeholder cell. Clicks go out through
 * onTrade, and ShowGetResource and HideGetResource move each good's result display through
 * Waitting, Showing and Ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TradeStationDialog : GUIDialog
{
    public GameObject nodata_bg;
    public UILabel nodata_desc;
    public UILabel title_label;
    public UILabel desc_label;

    public UILabel free_count;
    public UILabel next_free_time;
    public UILabel buy_count_label;
    public UILabel vip_count_label;


    public GridView grid_view;
    public UILabel become_vip_label;

    public UISprite next_vip_icon;
    public UILabel next_vip_level;
    public UILabel vip_max_label;

    public GameObject item_prefab;

    /// <summary>
    /// True while free trades remain; it switches every cell, and the click check, between free and
    /// gold trades.
    /// </summary>
    private bool is_free;
    /// <summary>
    /// Gold price of the next paid trade, taken from the price table row vipTimes + 1. It keeps its
    /// previous value, starting at 0, when that row is missing.
    /// </summary>
    private int gold_cost;
    private int free_times;

    public OnTrade onTrade;

    private List<TradeGood> goods_list = new List<TradeGood>();
    /// <summary>
    /// Cells handed back by the grid are deactivated and kept here, then reused before any new cell
    /// is instantiated.
    /// </summary>
    private Queue<GameObject> _pool = new Queue<GameObject>();


    /// <summary>
    /// Rebuilds goods_list from scratch and fills every label. The mediator calls it for the first
    /// index and RefreshView for every later one.
    /// </summary>
    public void SetData(proto_structs.RpTradePortIndex _index)
    {
        goods_list.Clear();

        free_times = App.ProxyMgr.PlayerProxy.GetCurrentFreeTradeCount();
        is_free = free_times > 0 ? true : false;
        int vip = App.ProxyMgr.VIPProxy.VIPLevel();
        // Daily allowance of gold trades: from the VIP table for levels above 0, or from the
        // parameter table for level 0, whose value is parsed with Convert.ToInt32.
        int vip_tap_time = 0;
        if (vip > 0)
        {
            vip_tap_time = GDSKit.vip.GetInstance(vip).tap_time_increase;
        }
        else
        {
            vip_tap_time = Convert.ToInt32(GDSKit.parameter.GetInstance("vip0_player_tap_resource_times").parameter_value);
        }

        title_label.text = DI18n.T("dialog.tap_resource.title");
        desc_label.text = DI18n.T("dialog.tap_resource.desc");
        become_vip_label.text = DI18n.T("button.buy_vip");
        
        if (free_times <= 0)
        {
            free_count.text = string.Format("[c4b596]{0}[-][fa7800]{1}[-]", DI18n.T("dialog.tap_resource.free_times"), free_times);
        }
        else
        {
            free_count.text = string.Format("[c4b596]{0}[-][f0c067]{1}[-]", DI18n.T("dialog.tap_resource.free_times"), free_times);
        }

        // Gold trades left today; for example, an allowance of 5 with vipTimes 3 gives 2. Zero or
        // below is drawn in the other colour.
        int free_buy_times = vip_tap_time - (int)_index.vipTimes;
        if (free_buy_times <= 0)
        {
            buy_count_label.text = string.Format("[c4b596]{0}[-][fa7800]{1}[-]", DI18n.T("dialog.tap_resource.daily_gold_times"), free_buy_times.ToString());
        }
        else
        {
            buy_count_label.text = string.Format("[c4b596]{0}[-][f0c067]{1}[-]", DI18n.T("dialog.tap_resource.daily_gold_times"), free_buy_times.ToString());
        }


        // A level equal to the VIP table's row count counts as the top level, so the next-level
        // hint is replaced by the max-level label.
        if (vip == GDSKit.vip.GetCount())
        {
            Utils.SetActive(vip_max_label.gameObject, true);
            Utils.SetActive(next_vip_icon.gameObject, false);
            Utils.SetActive(vip_count_label.gameObject, false);
            vip_max_label.text = DI18n.T("dialog.VIP.max_level");
        }
        else
        {
            Utils.SetActive(vip_max_label.gameObject, false);
            Utils.SetActive(next_vip_icon.gameObject, true);
            Utils.SetActive(vip_count_label.gameObject, true);

            // Extra trades the next level adds, found as its tap_time_increase minus the current
            // level's; for example, 8 - 5 = 3. At level 0 nothing is subtracted, so the next
            // level's full value is shown.
            int next_vip_tap_time = 0;
            next_vip_tap_time = GDSKit.vip.GetInstance(vip + 1).tap_time_increase;
            if (vip > 0)
            {
                next_vip_tap_time -= GDSKit.vip.GetInstance(vip).tap_time_increase;
            }

            Dictionary<string, object> text_param = new Dictionary<string, object>();
            text_param.Add("vip_extra_times", next_vip_tap_time.ToString());

            vip_count_label.text = DI18n.T("dialog.tap_resource.next_vip_extra_times", text_param);
            next_vip_level.text = (vip + 1).ToString();
        }

        ulong ms = App.ProxyMgr.PlayerProxy.NextTradeStationUpdateTimeMS();
        if (ms > 0)
        {
            Utils.SetActive(next_free_time.gameObject, true);
            // Milliseconds become whole seconds for the timer text; when no time remains the label
            // is hidden instead.
            ms = ms / 1000;
            next_free_time.text = string.Format("[c4b596]{0}[-][fff8ca]{1}[-]", DI18n.T("dialog.tap_resource.free_times_refresh_time"), TimeFormatter.FormatH2M2S2Trim((int)ms));
        }
        else
        {
            Utils.SetActive(next_free_time.gameObject, false);
        }

        // vipTimes + 1 is the ordinal of the next paid trade, so each purchase can move the price
        // to a later row.
        if (GDSKit.tap_resource_price.HasInstance((int)_index.vipTimes + 1))
        {
            gold_cost = GDSKit.tap_resource_price.GetInstance((int)_index.vipTimes + 1).need_gold;
        }
        
        for (int i = 0; i < _index.baseValue.Count; i++)
        {
            proto_structs.TradePortBaseValue _data = _index.baseValue[i];
            TradeGood _good = new TradeGood();
            _good.res_type = _data.resType;
            _good.showtimes = 0;
            _good.resultShowStatus = TradeGood.ResultShowStatus.Ended;
            _good.multiple = 1;
            // Only food, silver and wood get a title, icon, amount and cost; any other type is
            // still added, with those fields left at their defaults.
            switch (_data.resType)
            {
                case proto_structs.ResourceType.RES_FOOD:
                    _good.title = DI18n.T("common.food");
                    _good.icon_name = "resource_food";
                    _good.amount = _data.value;
                    _good.cost = gold_cost;
                    break;
                case proto_structs.ResourceType.RES_SILVER:
                    _good.title = DI18n.T("common.silver");
                    _good.icon_name = "resource_silver";
                    _good.amount = _data.value;
                    _good.cost = gold_cost;
                    break;
                case proto_structs.ResourceType.RES_WOOD:
                    _good.title = DI18n.T("common.wood");
                    _good.icon_name = "resource_wood";
                    _good.amount = _data.value;
                    _good.cost = gold_cost;
                    break;
                default:
                    break;
            }
            goods_list.Add(_good);
        }

        // The weights order silver, food, wood, and unknown types (weight 0) come before all of
        // them.
        goods_list.Sort((TradeGood a, TradeGood b) => 
        {
            return GetSortWeight(a.res_type) - GetSortWeight(b.res_type);
        });


        // The empty page shows only when free trades are exactly 0 and the paid allowance is used
        // up. Otherwise the grid is reloaded and scrolled back to its start.
        if (free_times == 0 && _index.vipTimes >= vip_tap_time)
        {
            Utils.SetActive(grid_view.gameObject, false);
            Utils.SetActive(nodata_bg, true);
            nodata_desc.text = DI18n.T("dialog.tap_resource.no_times_left");
        }
        else
        {
            Utils.SetActive(grid_view.gameObject, true);
            Utils.SetActive(nodata_bg, false);
            grid_view.ReloadData();
            grid_view.ResetPosition();
        }
    }

    /// <summary>
    /// Updates the view without rebuilding goods_list: only goods whose res_type is already listed
    /// get a new amount and cost. The VIP labels and the refresh timer are left as they are, and
    /// unlike SetData the grid keeps its scroll position.
    /// </summary>
    public void RefreshView(proto_structs.RpTradePortIndex _index)
    {
        int vip = App.ProxyMgr.VIPProxy.VIPLevel();
        free_times = App.ProxyMgr.PlayerProxy.GetCurrentFreeTradeCount();
        is_free = free_times > 0 ? true : false;

        if (free_times <= 0)
        {
            free_count.text = string.Format("[c4b596]{0}[-][fa7800]{1}[-]", DI18n.T("dialog.tap_resource.free_times"), free_times);
        }
        else
        {
            free_count.text = string.Format("[c4b596]{0}[-][f0c067]{1}[-]", DI18n.T("dialog.tap_resource.free_times"), free_times);
        }


        int vip_tap_time = 0;
        if (vip > 0)
        {
            vip_tap_time = GDSKit.vip.GetInstance(vip).tap_time_increase;
        }
        else
        {
            vip_tap_time = Convert.ToInt32(GDSKit.parameter.GetInstance("vip0_player_tap_resource_times").parameter_value);
        }

        int free_buy_times = vip_tap_time - (int)_index.vipTimes;
        if (free_buy_times <= 0)
        {
            buy_count_label.text = string.Format("[c4b596]{0}[-][fa7800]{1}[-]", DI18n.T("dialog.tap_resource.daily_gold_times"), free_buy_times.ToString());
        }
        else
        {
            buy_count_label.text = string.Format("[c4b596]{0}[-][f0c067]{1}[-]", DI18n.T("dialog.tap_resource.daily_gold_times"), free_buy_times.ToString());
        }

        if (free_times == 0 && _index.vipTimes >= vip_tap_time)
        {
            Utils.SetActive(grid_view.gameObject, false);
            Utils.SetActive(nodata_bg, true);
            nodata_desc.text = DI18n.T("dialog.tap_resource.no_times_left");
        }
        else
        {
            if (GDSKit.tap_resource_price.HasInstance((int)_index.vipTimes + 1))
            {
                gold_cost = GDSKit.tap_resource_price.GetInstance((int)_index.vipTimes + 1).need_gold;
            }
            
            for (int i = 0; i < _index.baseValue.Count; i++)
            {
                proto_structs.TradePortBaseValue _data = _index.baseValue[i];
                for (int j = 0; j < goods_list.Count; j++)
                {
                    if (goods_list[j].res_type == _data.resType)
                    {
                        goods_list[j].amount = _data.value;
                        goods_list[j].cost = gold_cost;
                    }
                }

            }
            Utils.SetActive(grid_view.gameObject, true);
            Utils.SetActive(nodata_bg, false);
            grid_view.ReloadData();
        }
    }


    private int GetSortWeight(proto_structs.ResourceType _type)
    {
        switch (_type)
        {
            case proto_structs.ResourceType.RES_SILVER:
                return 1;
            case proto_structs.ResourceType.RES_FOOD:
                return 2;
            case proto_structs.ResourceType.RES_WOOD:
                return 3;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Runs on each heartbeat. It refreshes the countdown, and when the server's free count has
    /// grown past the cached free_times, it reloads the view from the proxy's stored index.
    /// </summary>
    public void UpadeNextFreetradeTime()
    {
        ulong ms = App.ProxyMgr.PlayerProxy.NextTradeStationUpdateTimeMS();
        if (ms > 0)
        {
            Utils.SetActive(next_free_time.gameObject, true);
            ms = ms / 1000;
            next_free_time.text = string.Format("[c4b596]{0}[-][fff8ca]{1}[-]", DI18n.T("dialog.tap_resource.free_times_refresh_time"), TimeFormatter.FormatH2M2S2Trim((int)ms));
        }
        else
        {
            Utils.SetActive(next_free_time.gameObject, false);
        }

        int currentFreetimes = App.ProxyMgr.PlayerProxy.GetCurrentFreeTradeCount();
        if (free_times < currentFreetimes)
        {
            UpdateAllDate();
        }
    }

    public void UpdateAllDate()
    {
        var _index = App.ProxyMgr.TradeStationProxy.tradeportIndex;
        RefreshView(_index);
    }

    /// <summary>
    /// The grid asks for the cell count, the cells and their data through these handlers; the
    /// mediator sets them at registration, before any index arrives.
    /// </summary>
    public void InitGridView()
    {
        grid_view.getItemHandler = GetItem;
        grid_view.getItemCountHandler = GetItemCount;
        grid_view.returnItemHandler = ReturnItem;
        grid_view.updateItemDataHandler = UpdateItemData;
        grid_view.afterAddItemHandler = AfterAddItem;
    }

    int GetItemCount()
    {
        // One cell more than there are goods; the last cell gets a null good and shows the
        // coming-soon text.
        return goods_list.Count + 1;
    }

    /// <summary>
    /// Takes the oldest pooled cell if there is one, or else instantiates item_prefab; either way
    /// the cell is activated before it is returned.
    /// </summary>
    GameObject GetItem(int row, int col)
    {
        GameObject _item;
        if (_pool.Count > 0)
        {
            _item = _pool.Dequeue();
        }
        else
        {
            _item = (GameObject)Instantiate(item_prefab);
        }
        Utils.SetActive(_item, true);
        return _item;
    }

    void ReturnItem(GameObject item, int row, int col)
    {
        Utils.SetActive(item, false);
        _pool.Enqueue(item);
    }

    void UpdateItemData(GameObject item, int row, int col)
    {
        // Index goods_list.Count is the trailing placeholder, so it maps to a null good rather
        // than reading past the list.
        int index = grid_view.RowColToIndex(row, col);
        TradeGood _good = null;
        
        if (index == goods_list.Count)
        {
            _good = null;
        }
        else
        {
            _good = goods_list[index];
        }
        TradeStationItem _item = item.GetComponent<TradeStationItem>();

        _item.UpdateItem(_good, is_free);
        // The click handler is set again on each fill because cells are reused across rows.
        _item.btnTradeClicked = OnItemClicked;

        // Once a cell has been filled for a Waitting good, and has played its effect, the good
        // moves to Showing. Later reloads then show the result without replaying the effect.
        if (_good != null && _good.resultShowStatus == TradeGood.ResultShowStatus.Waitting)
        {
            goods_list[index].resultShowStatus = TradeGood.ResultShowStatus.Showing;
        }
    }

    void AfterAddItem(GameObject item, int row, int col)
    {
        
    }

    /// <summary>
    /// Payment opens only from afterClosed, so it starts after this dialog has finished closing.
    /// </summary>
    public void OnBtnBecomeVipClicled()
    {
        GUIMgr.GUIDialogCloseRequest close_req = new GUIMgr.GUIDialogCloseRequest();
        close_req.dialogId = dialogId;
        close_req.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
        close_req.afterClosed = delegate
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        };
        App.GUIMgr.CloseDialog(close_req);
    }

    /// <summary>
    /// A paid trade with too little gold returns silently; a free trade skips the gold check.
    /// </summary>
    public void OnItemClicked(proto_structs.ResourceType res_type)
    {
        if (!is_free && !App.ProxyMgr.PlayerProxy.IsEnoughGold(gold_cost))
        {
            return;
        }

        if (onTrade != null)
        {
            onTrade(res_type, is_free);
        }
    }

    public void OnBtnTipClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, DI18n.T("hints.tap_resource"));
    }

    public void ShowGetResource(proto_structs.ResourceType res_type, int multiple)
    {
        for (int i = 0; i < goods_list.Count; i++)
        {
            if (goods_list[i].res_type == res_type)
            {
                Dictionary<string, object> kParam = new Dictionary<string, object>();
                // The toast shows the base amount times the multiple; for example, 1000 with
                // multiple 2 reads 2000.
                kParam.Add("resource_quantity", (goods_list[i].amount * multiple).ToString());
                kParam.Add("resource_type", goods_list[i].title);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.tap_resource", kParam));
                    
                // 连点会导致Grid跳回第一格，因此这里不用start，统一播动画，睡眠，2秒之内如果有发生连点，那重计时，保证不会抖动
                goods_list[i].multiple = multiple;
                goods_list[i].resultShowStatus = TradeGood.ResultShowStatus.Waitting;
                // showtimes counts the hide tasks still pending. Each draw schedules one 2-second
                // hide, and only the last one ends the display: draws at 0s and 1s raise it to 2,
                // the hide at 2s lowers it to 1 and the display stays, and the hide at 3s reaches
                // 0 and ends it.
                goods_list[i].showtimes++;
                grid_view.ReloadData();

                DelayTask task = new DelayTask(HideGetResource(res_type), 2.0f);
                App.TaskMgr.Exec(task);
                break;
            }
        }
    }
    
    /// <summary>
    /// Runs when the delay task executes it; Unity's bool test on the component skips the work once
    /// the dialog has been destroyed.
    /// </summary>
    private IEnumerator HideGetResource(proto_structs.ResourceType res_type)
    {
        if (this)
        {
            for (int i = 0; i < goods_list.Count; i++)
            {
                if (goods_list[i].res_type == res_type)
                {
                    goods_list[i].showtimes--;
                    if (goods_list[i].showtimes == 0)
                    {
                        goods_list[i].multiple = 1;
                        goods_list[i].resultShowStatus = TradeGood.ResultShowStatus.Ended;
                        grid_view.ReloadData();
                    }
                    break;
                }
            }
        }

        yield return null;
    }

    #region 内部类
    /// <summary>
    /// Data for one grid cell. amount is the base amount before multiple; multiple and showtimes
    /// serve only the result display.
    /// </summary>
    public class TradeGood
    {
        public string title;
        public string icon_name;
        public uint amount;
        public int cost;
        public proto_structs.ResourceType res_type;

        public int multiple;
        public ResultShowStatus resultShowStatus;
        public int showtimes;
        public enum ResultShowStatus
        {
            Waitting = 0,
            Showing,
            Ended
        }
    }
    #endregion


    /// <summary>
    /// Receives the chosen resource and whether the trade is free, as given by is_free at click
    /// time.
    /// </summary>
    public delegate void OnTrade(proto_structs.ResourceType res_type, bool is_free);
}
