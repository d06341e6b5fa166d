/*
 * Shows the arena shop: it builds one view object per arena shop table row, works out how many of
 * each ware the player can still buy from the server's purchase records, and draws them with the
 * player's arena score. Init fills mItemList once, and OnDataChange recomputes the buyable counts
 * in place whenever shop info, items, generals, fragments or the arena score change. Refreshes are
 * skipped while the object is inactive, so OnEnable redraws on return. A buy click either sends a
 * one-unit request directly or opens a quantity dialog capped by stock and affordable score.
 */
using System.Collections.Generic;
using proto_structs;

public class ArenaShopMediator : Mediator<ArenaShopView>
{
    /// <summary>
    /// Built once in Init and then updated in place. The view, the buy click and the purchase toast
    /// all read the same entries.
    /// </summary>
    private List<ArenaShopItemVo> mItemList;
    /// <summary>
    /// Set only at the end of Init, so OnEnable redraws only once the item list exists.
    /// </summary>
    private bool mHasInit;

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.OnEnterNewDay, OnEnterNewDay);
        AddListener(EventId.ArenaShopInfo, OnReceiveShopInfo);
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemsUpdate);
        AddListener(EventId.ArenaShopOnFinishBuy, OnFinishBuyShopItem);
        AddListener(EventId.GeneralsReceived, OnPlayerGeneralChange);
        AddListener(EventId.GeneralFragmentUpdated, OnPlayerGeneralFragmentChange);
        AddListener(EventId.ArenaInfoUpdated, OnArenaIntegralChange);
        AddListener(EventId.EquipmentFragmentListUpdated, OnFragmentListUpdated);

        View.hdlOnClickBuyItem = OnClickBuyItem;

        View.Init();
        Init();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        OnShowView();
    }

    private void Init()
    {
        mItemList = new List<ArenaShopItemVo>();

        // The callback returns false for every entry it is handed, so it is used only for its side
        // effect of appending one view object per row.
        GDSKit.arena_shop.Find((shopItem) =>
        {
            ArenaShopItemVo itemVo = new ArenaShopItemVo();
            itemVo.gdsItem = shopItem;
            itemVo.shopItemVo = ShopItemGenerate.CreateShopItemVo(shopItem.ware_content.ware_type, shopItem.ware_content.ware_name);
            itemVo.desc = ShopItemGenerate.GetDesc(shopItem.ware_content.ware_type, shopItem.ware_content.ware_name);
            mItemList.Add(itemVo);

            return false;
        });

        mHasInit = true;
    }

    private void OnShowView()
    {
        View.Clear();
        OnDataChange();
    }

    private void OnDataChange()
    {
        // Events that arrive while the object is inactive are dropped here. OnEnable calls
        // OnShowView to catch up when it becomes active.
        if (!NeedRefresh())
            return;

        if (App.ProxyMgr.ArenaProxy.ArenaInfo == null)
        {
            return;
        }

        List<ArenaShopRecord> hasBuyDataList = App.ProxyMgr.ArenaProxy.ArenaShopTimes;
        if (hasBuyDataList == null)
        {
            return;
        }

        for (int i = 0; i < mItemList.Count; i++)
        {
            ArenaShopItemVo itemVo = mItemList[i];

            // The count is reset to the full quantity on every pass before purchases are
            // subtracted. For example, with a quantity of 5 and a record showing 3 bought, the
            // result is 2.
            itemVo.canBuyCount = itemVo.gdsItem.ware_content.ware_quantity;
            itemVo.shopItemVo = ShopItemGenerate.CreateShopItemVo(itemVo.gdsItem.ware_content.ware_type, itemVo.gdsItem.ware_content.ware_name);

            for (int m = 0; m < hasBuyDataList.Count; m++)
            {
                ArenaShopRecord hasBuyShopItem = hasBuyDataList[m];
                // The loop does not stop at the first match, so if several records share an id,
                // the last one decides the count.
                if (hasBuyShopItem.id == itemVo.gdsItem.ware_id)
                {
                    itemVo.canBuyCount = itemVo.gdsItem.ware_content.ware_quantity - hasBuyShopItem.times;
                }
            }
        }
        View.SetData(mItemList, App.ProxyMgr.ArenaProxy.ArenaInfo.Score);
    }

    private void OnEnterNewDay(object param)
    {
        int dayOfWeek = (int)param;

        // A shop info request goes out only when the value passed is 4. The reply comes back as
        // the ArenaShopInfo event, which refreshes the list.
        if (dayOfWeek == 4)
        {
            App.ProxyMgr.ArenaProxy.RqArenaShopInfo();
        }
    }

    private void OnReceiveShopInfo(object param)
    {
        OnDataChange();
    }

    private void OnPlayerItemsUpdate(object param)
    {
        OnDataChange();
    }

    private void OnPlayerGeneralFragmentChange(object param)
    {
        OnDataChange();
    }

    private void OnPlayerGeneralChange(object param)
    {
        OnDataChange();
    }

    private void OnFinishBuyShopItem(object param)
    {
        // Item1 is matched against ware_id and Item2 is the bought quantity shown in the toast. If
        // ids repeat, the last matching entry is used.
        Tupple<int, int> tupple = param as Tupple<int, int>;
        if (tupple != null)
        {
            ArenaShopItemVo itemVo = null;
            for (int i = 0; i < mItemList.Count; i++)
            {
                if (mItemList[i].gdsItem.ware_id == tupple.Item1)
                {
                    itemVo = mItemList[i];
                }
            }
            if (itemVo != null)
            {
                Dictionary<string, object> paramDict = new Dictionary<string, object>();
                paramDict.Add("item_quantity", tupple.Item2);
                paramDict.Add("item_name", itemVo.shopItemVo.dropItemVo.name);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.item_buy", paramDict));
            }
        }
    }

    private void OnArenaIntegralChange(object param)
    {
        OnDataChange();
    }

    private void OnFragmentListUpdated(object param)
    {
        OnDataChange();
    }

    void OnEnable()
    {
        if (mHasInit)
        {
            OnShowView();
        }
    }

    private bool NeedRefresh()
    {
        if (gameObject.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    private void OnClickBuyItem(ArenaShopItemVo itemVo)
    {
        // With exactly one left, the purchase is sent at once without asking for a quantity.
        if (itemVo.canBuyCount == 1)
        {
            App.ProxyMgr.ArenaProxy.RqBuyArenaShop(itemVo.gdsItem.ware_id, 1);
        }
        else
        {
            ArenaInfo arenaInfo = App.ProxyMgr.ArenaProxy.ArenaInfo;

            ItemOperationVO itemOperationVO = new ItemOperationVO();
            itemOperationVO.opType = ItemOperationType.Advance;
            itemOperationVO.ItemType = (int)itemVo.shopItemVo.dropItemVo.itemType;
            itemOperationVO.ItemName = itemVo.gdsItem.ware_content.ware_name;
            itemOperationVO.PriceType = ItemPriceType.ArenaIntegral;
            itemOperationVO.Price = itemVo.gdsItem.ware_price;
            itemOperationVO.DiscountPrice = itemVo.gdsItem.ware_price;
            // The cap is the smaller of the remaining stock and what the score pays for, using
            // integer division. For example, a score of 250, a price of 100 and 5 left gives
            // Min(5, 2) = 2.
            itemOperationVO.MaxCount = UnityEngine.Mathf.Min(itemVo.canBuyCount, arenaInfo.Score / itemVo.gdsItem.ware_price);
            itemOperationVO.OwnCount = itemVo.shopItemVo.dropItemVo.GetOwnCount();
            itemOperationVO.Name = itemVo.shopItemVo.dropItemVo.name;
            itemOperationVO.Desc = itemVo.desc;
            // Only the chosen count is used. The ware id comes from the clicked item that the
            // lambda captured.
            itemOperationVO.OperationHandler = (ItemOperationType opType, GDSKit.item item, int count, int needCount) =>
            {
                App.ProxyMgr.ArenaProxy.RqBuyArenaShop(itemVo.gdsItem.ware_id, count);
            };

            App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation, itemOperationVO);
        }
    }
}
