/*
 * Drives the item shop screen: it fills the view's filter bar and item list from player inventory
 * or shop table data, and routes buy and use clicks to operation dialogs or item-use helpers.
 * OnOpen registers event listeners and view callbacks, reads the starting tab from the open
 * parameter, then builds that tab's filters. mFilterType holds the active tab and mCurFilter the
 * clicked filter. Every refresh rebuilds the item list through GetItemsList. Inventory and
 * alliance events refresh the list and alliance grid in place, and alliance shop data requested on
 * demand arrives through OnAllianceItemsUpdated.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class ItemShopMediator : Mediator<ItemShopView>
{
    /// <summary>
    /// Active tab; OnFilterTypeSelected assigns it before calling SetFilterAndRefresh, so the view
    /// callbacks compare against the new tab.
    /// </summary>
    private ItemFilterType mFilterType;
    private List<ItemFilterVO> mFilters;
    /// <summary>
    /// Set only by OnFilterClicked, so after a tab switch it can still hold a filter from the other
    /// tab until the user clicks one.
    /// </summary>
    private ItemFilterVO mCurFilter;

    private List<ItemVO> mItems;

    /// <summary>
    /// Filter lists are built lazily on first use and cached for the mediator's lifetime.
    /// </summary>
    private List<ItemFilterVO> mStoreFilters;
    private List<ItemFilterVO> mIntentoryFilters;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        AddListener(EventId.PlayerItemsUpdated,OnPlayerItemsUpdated);
        AddListener(EventId.AllianceShopItemUpdated,OnAllianceItemsUpdated);
        AddListener(EventId.PlayerUpdate,OnPlayerInfoChange);
        AddListener(EventId.AllianceInfoReceived,OnAllianceInfoChange);
        AddListener(EventId.ItemShopViewSwitchFilter,SwitchFilter);
        AddListener(EventId.GeneralFragmentUpdated,OnPlayerGeneralFragmentChange);
        AddListener(EventId.EquipmentFragmentListUpdated, OnFragmentListUpdated);
        AddListener(EventId.EventMenuEndAnimation,AddFteTrigger);
        AddListener(EventId.FTEInited, AddFteTrigger);

        View.hdlBtnFilterTypeSelected = OnFilterTypeSelected;
        View.itemFilterView.hdlFilterClicked = OnFilterClicked;
        View.itemListView.hdlBtnBuyClicked = OnBtnBuyClicked;
        View.itemListView.hdlBtnUseClicked = OnBtnUseClicked;

        // The parameter is expected to be an object array; the tab index sits at position 1 for
        // arrays of 2 or 3 entries, at position 3 for longer ones, and defaults to Store otherwise
        // or when that slot is null.
        object[] arr = param as object[];
        ItemFilterType filter = ItemFilterType.Store;
        if (arr.Length >= 2 && arr.Length <= 3)
        {
            if(arr[1] != null)
                filter = (ItemFilterType)(int)arr[1];
        }
        else if (arr.Length > 3)
        {
            if (arr[3] != null)
                filter = (ItemFilterType)(int)arr[3];
        }

        // Sub-views must exist before SetFilterAndRefresh pushes filter data into itemFilterView.
        View.InitSubView();

        SetFilterAndRefresh(filter);
        View.SetSelectFilter(filter);

        // The first-pay dialog is closed only while the inventory tutorial has not yet been
        // recorded as triggered.
        if (App.GUIMgr.GetDialog(GUIDialogId.FirstPayDialog) != null && !App.ProxyMgr.ApplicationProxy.CheckTriggerFTERecord(TriggerFTE.Inventory.ToString()))
        {
            App.GUIMgr.CloseDialog(GUIDialogId.FirstPayDialog, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        }

        if (!AppEnv.IsTriggerFTE)
        {
            FTETriggerCondition.CheckForTriggerFTE(TriggerFTE.Inventory); 
        }
    }

    void RefreshItemList(bool resetPosition = false)
    {
        // The type check keeps a stale filter from the other tab from filling the list.
        if (mCurFilter != null && mCurFilter.filterType == mFilterType)
        {
            mItems = GetItemsList(mCurFilter);
            View.itemListView.SetData(mItems,mFilterType);
            if (resetPosition) View.itemListView.listView.ResetPosition();
        }
    }

    List<ItemFilterVO> GetCommonFilters(ItemFilterType filterType)
    {
        List<ItemFilterVO> filters = new List<ItemFilterVO>();
        // One filter per ItemSort value, in enum declaration order.
        foreach(ItemSort sort in System.Enum.GetValues(typeof(ItemSort)))
        {
            filters.Add(new ItemFilterVO(filterType,sort));
        }
        return filters;
    }

    List<ItemFilterVO> GetStoreFilters()
    {
        if (mStoreFilters == null)
        {
            mStoreFilters = new List<ItemFilterVO>();
            // The hot filter comes first in the store bar; its ItemSort value is a placeholder,
            // since GetItemsList ignores item_sort when isHot is set.
            ItemFilterVO hotFilter = new ItemFilterVO(ItemFilterType.Store,ItemSort.general);//hot filter!
            hotFilter.isHot = true;
            mStoreFilters.Add(hotFilter);
            mStoreFilters.AddRange(GetCommonFilters(ItemFilterType.Store));
        }      
        return mStoreFilters;
    }

    List<ItemFilterVO> GetInventoryFilters()
    {
        if (mIntentoryFilters == null)
        {
            mIntentoryFilters = new List<ItemFilterVO>();
            List<ItemFilterVO> commonFilters = GetCommonFilters(ItemFilterType.Inventory);
            //交换下位置
            ItemFilterVO tempFilter = commonFilters[1];
            commonFilters.RemoveAt(1);
            commonFilters.Insert(0,tempFilter);
            mIntentoryFilters.AddRange(commonFilters);
        }
        return mIntentoryFilters;
    }

    List<ItemFilterVO> GetFilters(ItemFilterType filterType)
    {
        // Any type other than Inventory, including the shop tabs, gets the store filter list.
        if (filterType == ItemFilterType.Inventory)
            return GetInventoryFilters();

        return GetStoreFilters();
    }

    List<ItemVO> GetInventoryItems(ItemSort itemSort)
    {
        List<ItemVO> list = new List<ItemVO>();
        var playerItems = App.ProxyMgr.PlayerItemProxy.itemsDict;
        foreach (var itemEntry in playerItems)
        {
            string itemName = itemEntry.Key;
            // Only items with a positive count and a matching item_sort become rows; shop is null
            // because inventory rows are not for sale.
            int itemCnt = (int)itemEntry.Value;

            item vItem = App.GDSMgr.Getitem(itemName);
            if (vItem.item_sort == (int)itemSort && itemCnt > 0)
            {
                ItemVO vo = new ItemVO();
                vo.item = vItem;
                vo.shop = null;
                vo.ownCnt = itemCnt;
                list.Add(vo);
            }
        }
        return list;
    }

    List<ItemVO> GetStoreItems(ItemSort itemSort)
    {
        List<ItemVO> re = new List<ItemVO>();

        // The delegate adds each matching shop row to re as a side effect, with ownCnt taken from
        // the player's current inventory; which rows are visited depends on shop.Find.
        shop.Find(delegate(shop obj)
                {
                    item dat = App.GDSMgr.Getitem(obj.item_name);
                    if (dat.item_sort == (int)itemSort)                    
                    {
                        ItemVO vo = new ItemVO();
                        vo.item = dat;
                        vo.shop = obj;
                        vo.ownCnt = App.ProxyMgr.PlayerItemProxy.GetItemCount(dat.item_name);
                        re.Add(vo);
                        return true;
                    }
                    return false;
                });

        return re;
    }

    List<ItemVO> GetStoreHotItems()
    {
        List<ItemVO> re = new List<ItemVO>();

        shop.Find(delegate(shop obj)
        {
            // A row counts as hot when is_hot is nonzero, whatever its sort.
            if (obj.is_hot != 0)
            {
                ItemVO vo = new ItemVO();
                vo.item = App.GDSMgr.Getitem(obj.item_name);
                vo.shop = obj;
                vo.ownCnt = App.ProxyMgr.PlayerItemProxy.GetItemCount(obj.item_name);
                re.Add(vo);
                return true;
            }
            return false;
        });

        return re;
    }

    List<ItemVO> GetItemsList(ItemFilterVO filter)
    {
        // Stays null for filter types other than Inventory and Store, and that null is returned to
        // the caller.
        List<ItemVO> items = null;

        if(filter == null)
            return new List<ItemVO>();

        if (filter.filterType == ItemFilterType.Inventory)
            items = GetInventoryItems(filter.item_sort);
        else if (filter.filterType == ItemFilterType.Store)
        {
            if (filter.isHot)
                items = GetStoreHotItems();
            else
                items = GetStoreItems(filter.item_sort);
        }
            
        // Sorts ascending by item_order, so an item with order 2 lists before one with order 5;
        // lists of zero or one item skip the sort.
        if (items != null && items.Count > 1)
        {
            items.Sort(delegate(ItemVO x, ItemVO y)
                {
                    return x.item.item_order.CompareTo(y.item.item_order);
                });
        }
            
        return items;
    }

    void SetFilterAndRefresh(ItemFilterType filterType)
    {
        // Only Inventory and Store have filter bars; other types leave mFilterType and the filters
        // unchanged here.
        if (filterType == ItemFilterType.Inventory || filterType == ItemFilterType.Store)
        {
            mFilterType = filterType;
            mFilters = GetFilters(filterType);
            View.itemFilterView.SetData(mFilters);
            // Selects the first filter, which is the hot filter on the Store tab and the moved
            // sort on the Inventory tab.
            View.itemFilterView.SetSelectIndex(0);
        }
    }


    void OnFilterTypeSelected(ItemFilterType selectType)
    {
        // Reselecting the current tab does nothing, which avoids rebuilding filters and
        // re-requesting alliance data.
        if (mFilterType == selectType) return;

        mFilterType = selectType;
        if (mFilterType == ItemFilterType.Inventory || mFilterType == ItemFilterType.Store)
        {
            SetFilterAndRefresh(mFilterType);
        }

        foreach (GameObject go in View.subViews)
            go.SetActive(false);
        // The sub-view index is the enum's integer value, so subViews must be ordered to match
        // ItemFilterType.
        View.subViews[(int)mFilterType].SetActive(true);

        if (selectType == ItemFilterType.AllianceShop)
        {
            RpAllianceWareBuyTimes data = App.ProxyMgr.PlayerItemProxy.GetAllianceWareBuyTimes();
            // With no cached buy-times data the view shows a loading state and a request is sent;
            // the reply reaches OnAllianceItemsUpdated through AllianceShopItemUpdated.
            if (data == null)
            {
                View.ShowAllianceShopLoading();
                App.ProxyMgr.PlayerItemProxy.RequestAllianceShopItems(true,false);
            }
            else
            {
                View.InitAllianceShoptGridView(data);
            }
        }
        else if (selectType == ItemFilterType.MysteryShop)
        {
        }
    }

    void OnFilterClicked(ItemFilterVO filter)
    {
        mCurFilter = filter;
        // A clicked filter scrolls the list back to its start, unlike the event-driven refreshes.
        RefreshItemList(true);
    }

    void OnBtnBuyClicked(ItemVO itemVO)
    {
        // Affordability is checked against off_price before the dialog opens; otherwise the
        // not-enough-gold prompt is shown instead.
        if (App.ProxyMgr.PlayerProxy.player.gold >= (ulong)itemVO.shop.off_price)
        {
            ItemOperationVO vo = new ItemOperationVO();
            vo.opType = ItemOperationType.Buy;
            vo.PriceType = ItemPriceType.Gold;
            vo.Item = itemVO;
            App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation,vo,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            App.GUIMgr.OpenGoldNotEnough();
        }        
    }

    void OnBtnUseClicked(ItemVO itemVO)
    {
        // The count-choosing dialog opens only for items usable in bulk and owned more than once;
        // an item owned once goes to the single-use switch below.
        if (itemVO.item.is_usable_all > 0 && itemVO.ownCnt > 1)//can choose count
        {
            ItemOperationVO vo = new ItemOperationVO();
            vo.opType = ItemOperationType.Use;
            vo.Item = itemVO;
            if (itemVO.item.item_type == (int)PlayerItemType.ITEM_TYPE_LUCKY_STONE)
            {
                // The dialog tip shows parameter_1 times the chosen count, so a stone with
                // parameter_1 of 50 sold three at a time shows 150.
                vo.UseTipHandler = (string itemName,int itemCount,int needCount) =>
                {
                    string tip = string.Empty;
                    item dat = item.GetInstance(itemName);
                    tip = "[B4B596]" + DI18n.T("dialog.lucky_stone.sell",new Dictionary<string,object>(){{"value","[F0C067]" + (dat.parameter_1 * itemCount).ToString()}}) + "[-]";
                    return tip;
                };
                // Lucky stones reuse the use dialog as a sell dialog, with the button relabelled.
                vo.OperationBtnName = DI18n.T("button.sell");
            }
            App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation,vo,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            // Every branch below uses exactly one item.
            switch (itemVO.item.item_type)
            {
                case (int)PlayerItemType.ITEM_TYPE_RANDOM_RELOCATE:
                    {
                        // After a successful relocation request the event menu is closed.
                        SocketMgr.SuccessCallback scb = () =>
                        {
                            if (this != null)
                                App.GUIMgr.MainChrome.CloseEventMenu();
                        };
                        ItemUseFunc.DoRandomRelocateCity(scb);
                    }
                    break;
                case (int)PlayerItemType.ITEM_TYPE_ALLIANCE_MOVECITY:
                    {
                        SocketMgr.SuccessCallback scb = () =>
                        {
                            if (this != null)
                                App.GUIMgr.MainChrome.CloseEventMenu();
                        };
                        ItemUseFunc.DoBeginAllianceMoveCity(scb);
                    }
                    break;
                case (int)PlayerItemType.ITEM_TYPE_DEFENSE:
                    ItemUseFunc.DoUseDefenseItem(itemVO.item.item_name);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_RESOURCE_BUNDLE:
                    ItemUseFunc.UseResourceItem(itemVO.item, 1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_GENERAL_EXP:
                    ItemUseFunc.UseGeneralExpItem(itemVO.item, 1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_GENERAL_GROWTH_POINT:
                    ItemUseFunc.UseGeneralGrowthPointItem(itemVO.item, 1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_DRAW_CHEST:
                case (int)PlayerItemType.ITEM_TYPE_GIFT_ITEM:
                    ItemUseFunc.UseChestAndGiftItem(itemVO.item, 1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_TREASURE:
                    ItemUseFunc.UseTreasureItem(itemVO.item.item_name,1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_GLORY:
                    ItemUseFunc.UseGloryItem(itemVO.item, 1);
                    break;
                case (int)PlayerItemType.ITEM_TYPE_LUCKY_STONE:
                    {
                        // The toaster reports one stone sold, worth parameter_1.
                        SocketMgr.SuccessCallback scb = () =>
                        {
                            string itemName = itemVO.item.item_name;
                            uint itemCnt = 1;
                            int itemValue = itemVO.item.parameter_1;
                            App.GUIMgr.ShowTextToaster(DI18n.T("popup.lucky_stone.sell.ok",new Dictionary<string, object>(){{"number",itemCnt},{"item_name",DI18n.T("item." + itemName + ".name")},{"value",itemCnt * itemValue}}));
                        };
                        // Stones of quality 4 or above need confirmation before selling; lower
                        // ones are sold at once.
                        if (itemVO.item.item_quality >= 4)
                        {
                            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation,new Tupple<string,string,System.Action>(DI18n.T("popup.lucky_stone.sell.attention"),DI18n.T("button.confirm"),() =>
                            {
                                ItemUseFunc.UseluckyStone(itemVO.item.item_name,1,scb);
                            }),null,null,GUIMgr.GUIDialogWaitOption.Inherited);                    
                        }
                        else
                        {
                            ItemUseFunc.UseluckyStone(itemVO.item.item_name,1,scb);
                        }
                    }
                    break;
                // Unhandled item types only log an error, so adding a new usable type needs a case
                // here.
                default: Debug.LogError("I don't konw how to use this item : " + itemVO.item.item_type); break;
            }
        }
    }

    void OnPlayerItemsUpdated(object param)
    {
        // The list is refreshed without resetting the scroll, so counts update in place.
        RefreshItemList(false);
        if (mFilterType == ItemFilterType.AllianceShop)
            View.RefreshAllianceShopItems();
    }

    void OnPlayerGeneralFragmentChange(object param)
    {
        // General fragments affect only the alliance shop grid, so the item list is not rebuilt.
        if (mFilterType == ItemFilterType.AllianceShop)
            View.RefreshAllianceShopItems();
    }

    void OnFragmentListUpdated(object param)
    {
        RefreshItemList(false);
        if (mFilterType == ItemFilterType.AllianceShop)
            View.RefreshAllianceShopItems();
    }

    void OnAllianceItemsUpdated(object param)
    {
        // The payload is cast with as, so a payload of another type reaches the view as null.
        View.InitAllianceShoptGridView(param as RpAllianceWareBuyTimes);
    }

    void OnPlayerInfoChange(object param)
    {
        // Player and alliance changes only update lock state on the view; the lists are not
        // rebuilt.
        View.SetlockState();
    }

    void OnAllianceInfoChange(object param)
    {
        View.SetlockState();
    }

    void SwitchFilter(object filter)
    {
        // Same tab handling as in OnOpen, but it leaves sub-view activation and alliance loading
        // to the view's own selection.
        if(filter == null) return;
        ItemFilterType ft = (ItemFilterType)(int)filter;

        if (ft == mFilterType) return;

        SetFilterAndRefresh(ft);
        View.SetSelectFilter(ft);
    }

    private void AddFteTrigger(object obj)
    {
        // The -1 argument is passed the same way for both triggers; the fourth type toggle is
        // registered as the mystery shop trigger.
        FTEMask.AddTrigger("InventoryButton",View.btnInventory.gameObject,-1);
        FTEMask.AddTrigger("eventMenuMistoryShop", View.togTypes[3].gameObject, -1);
    }
}
