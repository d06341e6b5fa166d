/*
 * Drives the black market view. It loads the offer list from the item proxy cache, or requests it
 * and shows a loading state, then turns each server item into a BlackMarketItemVO whose position
 * is its index. Player, item, general and fragment events rebuild these VOs from the cached reply.
 * Buys and refreshes are checked against gold or growth points before requests go out, and
 * isSendMessage blocks new actions while a refresh request is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public class BlackMarketShopMediator : Mediator<BlackMarketShopView>
{
    /// <summary>
    /// Indexes here match rpData.items, which lets OnBuySucess look up the bought item by index.
    /// </summary>
    List<BlackMarketItemVO> itemList = new List<BlackMarketItemVO>();
    /// <summary>
    /// Stays null until the first list arrives; heartbeats, refresh clicks and item rebuilds do
    /// nothing before then.
    /// </summary>
    RpBlackMarketList rpData = null;
    /// <summary>
    /// Set only around refresh requests and cleared by either SendProto callback; buying and
    /// refreshing are both ignored while it is set.
    /// </summary>
    bool isSendMessage = false;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.GetBlackMarketItems, OnRecvItemList);
        AddListener(EventId.PlayerUpdate, OnPlayerChange);
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemsChange);
        AddListener(EventId.GeneralsReceived, OnPlayerGeneralChange);
        AddListener(EventId.GeneralFragmentUpdated, OnPlayerGeneralFragmentChange);
        AddListener(EventId.BuyBlackMarketItems, OnBuySucess);

        UIEventListener.Get(View.refreshButton).onClick = OnClickRefresh;
        View.buyHandle = BuyItemHandeler;

        // Players below level 10 get no list, neither cached nor requested. A requested list
        // arrives later through the GetBlackMarketItems event.
        if (App.ProxyMgr.PlayerProxy.player.level >= 10)
        {
            var data = App.ProxyMgr.PlayerItemProxy.GetBlackMarketList();
            if (data != null)
            {
                UpdateItemList(data);
            }
            else
            {
                View.ShowBlackMarketShopLoading();
                App.ProxyMgr.PlayerItemProxy.GetMysteryShopItem();
            }
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    void OnRecvItemList(object param)
    {
        var list = param as RpBlackMarketList;
        UpdateItemList(list);
    }

    void UpdateItemList(RpBlackMarketList list)
    {
        itemList.Clear();
        rpData = list;
        for (int i = 0; i < list.items.Count; i++)
        {
            var itemVO = new BlackMarketItemVO(list.items[i]);
            // The position is the server's index for the item and is what BuyMysteryShopItem sends
            // back.
            itemVO.position = i;
            itemList.Add(itemVO);
        }
        // Unlike UpdateItems, this also passes the refresh time and refresh count to the view.
        View.SetData(itemList, list.lastRefreshTime, (int)list.currentRefreshTimes);
    }

    void OnHeartBeat(object param)
    {
        if(rpData == null)
        {
            return;
        }
        View.SetRefreshTime();
    }

    void OnPlayerChange(object param)
    {
        View.OnPlayerChange();
    }

    void OnPlayerItemsChange(object param)
    {
        UpdateItems();
    }

    void OnPlayerGeneralChange(object param)
    {
        UpdateItems();
    }

    void OnPlayerGeneralFragmentChange(object param)
    {
        UpdateItems();
    }

    /// <summary>
    /// Rebuilds the VOs from the last server reply without a new request, and passes only the items
    /// to the view.
    /// </summary>
    void UpdateItems()
    {
        if(rpData != null)
        {
            itemList.Clear();
            for (int i = 0; i < rpData.items.Count; i++)
            {
                var itemVO = new BlackMarketItemVO(rpData.items[i]);
                itemVO.position = i;
                itemList.Add(itemVO);
            }
            View.UpdateItems(itemList);
        }
    }

    void OnBuySucess(object param)
    {
        // Item1 is the index into itemList and Item2 the quantity bought; an out-of-range index
        // shows no toaster.
        var tup = param as Tupple<int, int>;

        if (tup != null)
        {
            int index = tup.Item1;
            if (itemList.Count > 0 && index >= 0 && index < itemList.Count)
            {
                BlackMarketItemVO vo = itemList[index];
                if (vo == null)
                {
                    return;
                }
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("item_quantity", tup.Item2);
                dict.Add("item_name", vo.shopVo.dropItemVo.name);

                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.item_buy", dict));
            }
        }
    }

    void BuyItemHandeler(BlackMarketItemVO vo)
    {
        if (isSendMessage)
        {
            return;
        }

        // The price is checked in the item's own currency, with type 2 meaning gold as in
        // CheckCoin.
        if (!CheckCoin(vo.itemShopGDS.coin_price_type, (int)vo.price))
        {
            if (vo.itemShopGDS.coin_price_type == 2)
            {
                App.GUIMgr.OpenGoldNotEnough();
            }
            else
            {
                App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, new Tupple<string, string, Action>(DI18n.T("errors.blackmarket.lack"), DI18n.T("button.go_to"), delegate ()
                {
                    App.GUIMgr.MainChrome.CloseCityInfoView();

                    Tupple<string, string, string> tup = new Tupple<string, string, string>();
                    tup.Item1 = "fragment";

                    App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, tup);

                    App.GUIMgr.OpenDialog(GUIDialogId.FragmentDecompose, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                }), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
            return;
        }

        if (vo.CanBuy && vo.canBuyCount >= 1)
        {
            // A single available unit is bought at once; more than one opens the quantity dialog.
            if (vo.canBuyCount == 1)
            {
                App.ProxyMgr.PlayerItemProxy.BuyMysteryShopItem(vo.position, 1);
            }
            else
            {
                ItemOperationVO itemOP = new ItemOperationVO();
                itemOP.opType = ItemOperationType.Advance;
                itemOP.ItemName = vo.itemShopGDS.ware_content.ware_name;
                itemOP.ItemType = (int)vo.shopVo.dropItemVo.itemType;
                itemOP.Price = (int)vo.price;
                itemOP.DiscountPrice = (int)vo.price;
                if (vo.itemShopGDS.coin_price_type == 2)
                {
                    itemOP.PriceType = ItemPriceType.Gold;
                    // MaxCount is the smaller of what the player can afford and what remains: 250
                    // gold at price 100 gives 2, and with 5 left the cap is 2.
                    int maxBuy = (int)(App.ProxyMgr.PlayerProxy.player.gold / vo.price);
                    itemOP.MaxCount = Mathf.Min(maxBuy, vo.canBuyCount);
                }
                else
                {
                    itemOP.PriceType = ItemPriceType.GrowthPoint;
                    int maxBuy = (int)(App.ProxyMgr.PlayerProxy.player.growthPoint / (long)vo.price);
                    itemOP.MaxCount = Mathf.Min(maxBuy, vo.canBuyCount);
                }
                
                itemOP.OwnCount = vo.shopVo.dropItemVo.GetOwnCount();
                itemOP.Name = vo.shopVo.dropItemVo.name;
                itemOP.Desc = vo.shopVo.dropItemVo.desc;

                // The dialog reports the chosen count, which is bought at the VO's server
                // position.
                itemOP.OperationHandler = delegate (ItemOperationType opType, GDSKit.item item, int count, int needCount)
                {
                    App.ProxyMgr.PlayerItemProxy.BuyMysteryShopItem(vo.position, count);
                };

                App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation, itemOP, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            }
        }
    }

    void RefreshItemsHandle(bool isFree)
    {
        if (isSendMessage)
        {
            return;
        }
        RqRefreshBlackMarketItems rq = RequestVO.Create <RqRefreshBlackMarketItems>();
        //isFree表示是否免费
        rq.type = isFree;

        // A paid refresh first checks the gold cost of the next refresh and then asks for double
        // confirmation; the flag is set only once the player confirms.
        if (!isFree)
        {
            if (!CheckRefreshCoin())
            {
                App.GUIMgr.OpenGoldNotEnough();
                return;
            }
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("dialog.blackmarket.confirm_spend"), delegate () {
                isSendMessage = true;
                App.SocketMgr.SendProto(common.RequestId.H_PUT_BLACKMARKET_REFRESH_ITEMS, rq.rqData.seqNum, rq, true, delegate () {
                    isSendMessage = false;
                }, delegate () {
                    isSendMessage = false;
                });
            }));
        }
        else
        {
            isSendMessage = true;
            App.SocketMgr.SendProto(common.RequestId.H_PUT_BLACKMARKET_REFRESH_ITEMS, rq.rqData.seqNum, rq, true, delegate () {
                isSendMessage = false;
            }, delegate () {
                isSendMessage = false;
            });
        }
    }

    void OnClickRefresh(GameObject go)
    {
        if (rpData == null)
        {
            return;
        }

        // The refresh is free or paid depending on the time since the last refresh.
        RefreshItemsHandle(CheckIsFree());
    }

    bool CheckIsFree()
    {
        ulong lastTime = (ulong) rpData.lastRefreshTime;
        // Free once the server time runs more than 21600 past lastRefreshTime: last 1000 and
        // current 22601 give 21601, which is free, while 22600 gives exactly 21600, which is paid.
        if ((App.ProxyMgr.ApplicationProxy.CurrentServerTime - lastTime) > 21600)
        {
            return true;
        }
        
        return false;
    }

    bool CheckCoin(int coin_type, int num)
    {
        if (coin_type == 2)
        {
            // The int is cast to ulong to match the unsigned gold value.
            return App.ProxyMgr.PlayerProxy.player.gold >= (ulong)num;
        }
        else
        {
            long growthValue = App.ProxyMgr.PlayerProxy.player.growthPoint;
            return growthValue >= (long)num;
        }
    }

    bool CheckRefreshCoin()
    {
        if (rpData == null)
        {
            return false;
        }
        // The price row is keyed by the next refresh number: after 2 refreshes row 3 is used. A
        // missing row counts as unaffordable, so the gold-not-enough dialog opens.
        var instance = GDSKit.mystery_shop_refresh.GetInstance((int) rpData.currentRefreshTimes + 1);
        if (instance != null)
        {
            return App.ProxyMgr.PlayerProxy.player.gold >= (ulong)instance.refresh_price;
        }

        return false;
    }
}
