/*
 * Keeps the player's item counts and the latest black market and alliance shop data received from
 * the server, and sends the item, shop and chest requests. Responses arrive through socket
 * listeners added in DoInit and removed in DoDestroy. Each handler caches its payload and posts an
 * EventMgr event, so views can redraw from the getters. At the noon day rollover it re-requests
 * both shops without a loading mask. Option chest lists from the server become item, drop list and
 * chest table rows at runtime, so those chests can be shown and used like table-defined items.
 */
using common;
using System.Collections.Generic;
using System.IO;
using proto_structs;
using GDSKit;

public class PlayerItemProxy : global::Proxy, EventKit.IEventListener
{
    public const string SKILL_BOOK_ID = "skill_book";
    public const uint SweepReelCostOneTimes = 1;
    public const string SweepReelItemName = "sweep_ticket";

    /// <summary>
    /// Maps item name to quantity and is rebuilt from each full item list response.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<string, int> _items_dict;
    private RpBlackMarketList blackMarketList;
    private RpAllianceWareBuyTimes allianceWareBuyTimes;
    /// <summary>
    /// Length of the black market free refresh period; BlackMarketShopView compares it with the
    /// difference between two server times.
    /// </summary>
    public ulong BlackMarketRefreshInterval = 21600;
	
    /// <summary>
    /// Starts true and is cleared by any black market response; the setter lets other code mark the
    /// cached list as stale again.
    /// </summary>
    private bool newest_mistery_shop_info = true;

    public PlayerItemProxy()
    {
    }

    public override void DoInit()
    {
        this._items_dict = new global::System.Collections.Generic.Dictionary<string, int>();
        RegisterNetworkHandlers();
        // Needed for the daily refresh in OnEvent; DoDestroy removes it together with the socket
        // listeners.
        App.EventMgr.Register(EventId.OnEnterNewDay, this);
    }

    public override void DoDestroy()
    {
        UnRegisterNetworkHandlers();
        App.EventMgr.Remove(EventId.OnEnterNewDay, this);
    }

    public virtual void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.OnEnterNewDay)
        {
            // Only the Noon refresh type triggers the shop checks; other day events are ignored.
            RefreshType refreshType = (RefreshType)param;
            if (refreshType == RefreshType.Noon)
            {
                CheckBlackMarkUpdate();
                CheckAllianceShopUpdate();
            }
        }
    }

    #region NetworkProcess

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(ResponseId.PLAYER_ITEM_LIST, this.OnRpPlayerItemlList);

        //mystery shop
       App.SocketMgr.AddListener(ResponseId.BLACKMARKET_GET_ITEMS, this.OnRpBlackMarketItems);
       // Get, buy and refresh responses share one handler, so each of them replaces the whole
       // cached list.
       App.SocketMgr.AddListener(ResponseId.BLACKMARKET_BUY_ITEMS, this.OnRpBlackMarketItems);
       App.SocketMgr.AddListener(ResponseId.BLACKMARKET_REFRESH_ITEMS, this.OnRpBlackMarketItems);

       App.SocketMgr.AddListener(ResponseId.ALLIANCE_WARE_BUY_TIMES, this.OnRpAllianceShopItems);

       App.SocketMgr.AddListener(ResponseId.USE_ITEM_DRAW_CHEST, OnRpUseChestItem);
       App.SocketMgr.AddListener(ResponseId.USE_ITEM_GIFT_ITEM, OnRpUseGiftItem);
       App.SocketMgr.AddListener(ResponseId.OPT_CHEST_LIST, OnRpOptChestList);
    }

    public void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(ResponseId.PLAYER_ITEM_LIST, this.OnRpPlayerItemlList);

        App.SocketMgr.RmListener(ResponseId.BLACKMARKET_GET_ITEMS, this.OnRpBlackMarketItems);
        App.SocketMgr.RmListener(ResponseId.BLACKMARKET_BUY_ITEMS, this.OnRpBlackMarketItems);
        App.SocketMgr.RmListener(ResponseId.BLACKMARKET_REFRESH_ITEMS, this.OnRpBlackMarketItems);

        App.SocketMgr.RmListener(ResponseId.ALLIANCE_WARE_BUY_TIMES, this.OnRpAllianceShopItems);
        App.SocketMgr.RmListener(ResponseId.USE_ITEM_DRAW_CHEST, OnRpUseChestItem);
        App.SocketMgr.RmListener(ResponseId.USE_ITEM_GIFT_ITEM, OnRpUseGiftItem);
        App.SocketMgr.RmListener(ResponseId.OPT_CHEST_LIST, OnRpOptChestList);
    }
    #endregion

    #region GamePlayProcess
    public Dictionary<string, int> itemsDict
    {
        get
        {
            return this._items_dict;
        }
    }

    public int GetItemCount(string itemName)
    {
        // Items missing from the dictionary count as zero.
        if (itemsDict.ContainsKey(itemName))
        {
            return itemsDict[itemName];
        }
        return 0;
    }

    public int GetSkillBookCount()
    {
        return GetItemCount(SKILL_BOOK_ID);
    }

    public void UseItem(string name, uint qty, byte[] args, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        RqUseItem rq = RequestVO.Create<RqUseItem>();
        rq.name = name;
        rq.args = args;
        rq.qty = qty;
        App.SocketMgr.SendProto(RequestId.H_USE_ITEM, rq.rqData.seqNum, rq, true, sc, fc);
    }

    public void BuyAndUseItem(string name, int qty, byte[] args, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
    {
        // qty must be positive here because it is cast to uint below.
        Utils.Assert(qty > 0, string.Empty);
        RqUseItem rq = RequestVO.Create<RqUseItem>();
        rq.name = name;
        rq.args = args;
        rq.qty = (uint)qty;
        App.SocketMgr.SendProto(RequestId.H_BUY_AND_USE_ITEM, rq.rqData.seqNum, rq, true, sc, fc);
    }

    public void BuyItem(string name, int qty)
    {
        RqBuyItem rq = RequestVO.Create<RqBuyItem>();
        rq.name = name;
        rq.quantity = qty;
        // The toaster is shown only from the success callback, with the localized item name and
        // the requested quantity.
        App.SocketMgr.SendProto(RequestId.H_BUY_ITEM, rq.rqData.seqNum, rq, true, () =>
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("item_name", DI18n.T("item." + name + ".name"));
            param.Add("item_quantity", qty);
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.item_buy", param));
        }); 
    }
    private void OnRpPlayerItemlList(object vo)
    {
        // Cleared first so the response replaces the old counts; Dictionary.Add throws if the list
        // names an item twice.
        this._items_dict.Clear();
        RpPlayerItemList rp = vo as RpPlayerItemList;
        foreach (PlayerItem item in rp.itemList)
        {
            this._items_dict.Add(item.name, item.quantity);
        }
		
        // Refreshes the general upgrade flags from the new counts before PlayerItemsUpdated is
        // posted.
        if (App.ProxyMgr.GeneralProxy != null)
        {
            App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
        }

        App.EventMgr.Post(EventId.PlayerItemsUpdated);
    }


    public RpBlackMarketList GetBlackMarketList()
    {
        return blackMarketList;
    }

    public bool NewestMisteryShopInfo
    {
        get { return newest_mistery_shop_info; }
        set { newest_mistery_shop_info = value; }
    }

    private void OnRpBlackMarketItems(object vo)
    {
        blackMarketList = vo as RpBlackMarketList;
        App.EventMgr.Post(EventId.GetBlackMarketItems, vo);
        newest_mistery_shop_info = false;
    }

    public void GetMysteryShopItem(bool showmask = true)
    {
        uint playerLv = App.ProxyMgr.PlayerProxy.player.level;
        function_unlock functionLv = App.GDSMgr.Getfunction_unlock("mystery_shop");
        // Below the unlock level no request is sent and nothing is cached.
        if (playerLv < functionLv.player_level)
        {
            return;
        }
        RqData rq = RequestVO.CreateEmpty();
        // showmask is passed through to SendProto; CheckBlackMarkUpdate sends false for its
        // background refresh.
        App.SocketMgr.SendProto(RequestId.H_GET_BLACKMARKET_ITEMS, rq.seqNum, rq, showmask);

    }

    public void BuyMysteryShopItem(int id, int quantity)
    {
        RqBuyBlackMarketItems rq = RequestVO.Create<RqBuyBlackMarketItems>();
        rq.quantity = (uint)quantity;
        rq.key = id.ToString();
        // On success the id and quantity are posted so listeners can update the row; the failure
        // callback does nothing.
        App.SocketMgr.SendProto(RequestId.H_PUT_BLACKMARKET_BUY_ITEMS, rq.rqData.seqNum, rq,true, () => 
        {
            App.EventMgr.Post(EventId.BuyBlackMarketItems, new Tupple<int, int>(id,quantity));
        }, () => 
        {

        }); 
    }

    public void CheckBlackMarkUpdate()
    {
        // Skipped when no player is loaded or the player level is below 10; GetMysteryShopItem
        // then applies the table unlock level as well.
        if (App.ProxyMgr.PlayerProxy.player == null || App.ProxyMgr.PlayerProxy.player.level < 10)
        {
            return;
        }

        GetMysteryShopItem(false);
    }

    public RpAllianceWareBuyTimes GetAllianceWareBuyTimes()
    {
        return allianceWareBuyTimes;
    }

    /// <summary>
    /// The reply is handled by OnRpAllianceShopItems, which caches it and posts
    /// AllianceShopItemUpdated.
    /// </summary>
    public void RequestAllianceShopItems(bool forceGet = false, bool showMask = true)
    {
        RqData rq = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(RequestId.H_GET_ALLIANCE_WARE_BUY_TIMES, rq.seqNum, rq, showMask);
    }

    void OnRpAllianceShopItems(object vo)
    {
        allianceWareBuyTimes = vo as RpAllianceWareBuyTimes;
        App.EventMgr.Post(EventId.AllianceShopItemUpdated, allianceWareBuyTimes);
    }

    public void BuyAllianceShopItem(int id, int quantity)
    {
        RqBuyAllianceWare  rq = RequestVO.Create<RqBuyAllianceWare>();
        rq.id = id;
        rq.quantity = quantity;
        // Sent without callbacks, so this method does not itself update the cache or the UI.
        App.SocketMgr.SendProto(RequestId.H_PUT_BUY_ALLIANCE_WARE, rq.rqData.seqNum, rq);
    }
    public void CheckAllianceShopUpdate()
    {
        // Players without an alliance have no alliance shop to refresh.
        if (!App.ProxyMgr.AllianceProxy.HasAlliance())
            return;
        RequestAllianceShopItems(true, false);
    }

    void OnRpUseChestItem(object vo)
    {
        OnGetRewardList(vo as RpRewardList);
    }
    void OnRpUseGiftItem(object vo)
    {
        OnGetRewardList(vo as RpRewardList);
    }
    /// <summary>
    /// Chest and gift responses share this path: a chest effect toaster first, then one toaster
    /// listing every reward with its count under the icon.
    /// </summary>
    void OnGetRewardList(RpRewardList rewardList)
    {
        // effect
        EffectToaster.EffectToasterInfo effectItem = new EffectToaster.EffectToasterInfo();
        effectItem.effectType = EffectToaster.EffectToasterType.UseChestItem;
        App.GUIMgr.ShowToaster(effectItem);

        // toast
        MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
        info.title = DI18n.T("toaster.chest_reward_collected");
        info.dropVOs = new List<DropItemVO>();

        for (int i = 0; i < rewardList.rewards.Count; i++)
        {
            DropItemVO dropVo = DropItemVO.CreatDropItemVO(rewardList.rewards[i], DropItemVO.DropStyle.CountBelowIcon, true);
            info.dropVOs.Add(dropVo);
        }

        App.GUIMgr.ShowToaster(info);
    }

    void OnRpOptChestList(object vo)
    {
        RpOptChestList rpOptChestList = vo as RpOptChestList;
        for (int i = 0; i < rpOptChestList.list.Count; i++)
        {
            OptChest optChest = rpOptChestList.list[i];
            ParseOptChest(optChest);
        }
    }

    void ParseOptChest(OptChest optChest)
    {
        // The chest becomes a runtime item row with fixed order 999, usable both singly and in
        // bulk; parameter_1 is assigned further down, after AddInstance.
        GDSKit.item item = new GDSKit.item();

        item.item_name = optChest.name;
        item.item_icon = optChest.icon;
        item.item_quality = optChest.quality;
        item.item_order = 999;
        item.item_sort = optChest.itemSort;
        item.item_type = (int)optChest.itemType;
        item.is_usable = 1;
        item.is_usable_all = 1;

        GDSKit.item.AddInstance(item);

        // Draw chests get a new drop list and gift items a new chest row, each holding the
        // server's contents; other item types get only the item row.
        if (optChest.itemType == PlayerItemType.ITEM_TYPE_DRAW_CHEST) 
        {
            GDSKit.item_droplist itemDroplist = new GDSKit.item_droplist();
            int newID = 0;
            // The predicate never matches and only records the highest drop_id seen; the new list
            // takes the next id. Example: existing ids 3 and 7 give 8.
            GDSKit.item_droplist.Find(obj =>
            {
                if (obj.drop_id > newID)
                    newID = obj.drop_id;
                return false;
            });
            itemDroplist.drop_id = newID + 1;
            item.parameter_1 = itemDroplist.drop_id;
            // The drop probability of the list is set to 10000, and each entry below carries the
            // weight sent by the server.
            itemDroplist.drop_probability = 10000;

            itemDroplist.drop_content = new GDSKit.item_droplist.composed_drop_content[optChest.itemList.Count];

            for (int i = 0; i < itemDroplist.drop_content.Length; i++)
            {
                GDSKit.item_droplist.composed_drop_content newContent = new GDSKit.item_droplist.composed_drop_content();

                OptChestItem optContent = optChest.itemList[i];

                newContent.drop_name = optContent.name;
                newContent.drop_type = (int)optContent.itemType;
                newContent.drop_quantity = optContent.num;
                newContent.drop_weight = optContent.weight;

                itemDroplist.drop_content[i] = newContent;
            }

            GDSKit.item_droplist.AddInstance(itemDroplist);
        } 
        else if (optChest.itemType == PlayerItemType.ITEM_TYPE_GIFT_ITEM) 
        {
            GDSKit.chest chest = new chest ();
            int newID = 0;
            // Same highest-id-plus-one scheme as the drop list, applied to chest_content_id.
            GDSKit.chest.Find(obj =>
            {
                if (obj.chest_content_id > newID)
                    newID = obj.chest_content_id;
                return false;
            });
            chest.chest_content_id = newID + 1;
            item.parameter_1 = chest.chest_content_id;

            chest.chest_content = new GDSKit.chest.composed_chest_content[optChest.itemList.Count];

            for (int i = 0; i < chest.chest_content.Length; i++)
            {
                GDSKit.chest.composed_chest_content newContent = new GDSKit.chest.composed_chest_content();

                OptChestItem optContent = optChest.itemList[i];

                newContent.content_name = optContent.name;
                newContent.content_type = (int)optContent.itemType;
                // Gift contents carry no weight, unlike the draw chest entries.
                newContent.content_quantity = optContent.num;
				
                chest.chest_content[i] = newContent;
            }
			
            GDSKit.chest.AddInstance(chest);	
        }
    }
    #endregion
}
