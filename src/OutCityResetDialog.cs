/*
 * Shows the dialog that switches a secondary city between economy and military type, with the
 * reset item or its gold price and the resources and speedups handed back. OutCityResetMediator
 * calls Init and then SetData with the city index passed as the open parameter, and item or
 * research events call SetData again. SetData works out isBuyAndUse from the held item count.
 * OnUseClick passes that flag through useHandler to the mediator, which checks gold, asks for a
 * second confirmation, and rebuilds the city as the opposite type, behind a cloud mask when the
 * outer-city scene is showing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OutCityResetDialog : GUIDialog
{
    public UILabel lbTitle;

    public UILabel lbItemCount;
    public UILabel lbBtnUse;

    public UILabel lbBuyAndUseCost;

    /// <summary>
    /// Colours for the held/required count label: the gain colour when the count meets the
    /// requirement, the lose colour otherwise.
    /// </summary>
    public UnityEngine.Color countResGainCol = new Color(21.0f/255, 215.0f/255, 64.0f/255);
    public UnityEngine.Color countResLoseCol = new Color(250.0f/255, 187.0f/255, 48.0f/255);

    public LoadTexture itemTex;
    public UISprite sprItemQuatity;
    public GameObject costRoot;

    public UILabel lbCity1Name;
    public UILabel lbCity2Nmae;

    public UISprite sprOuterCity1;
    public UISprite sprOuterCity2;

    public UILabel lbTips;

    public UILabel lbFixReturn;
    public GameObject returnItemRoot;
    public DropItem returnItemtemplate;
    public GameObject itemReturnGroup;
    public Transform itemBuyTrans;

    public Color DefaultColorWhenOff;
    public Color OffPriceColor;

    /// <summary>
    /// Horizontal spacing between returned items, and the two local X positions for the buy group,
    /// chosen by whether any return items exist.
    /// </summary>
    public float itemWidth;
    public float buyGroupCenterX;
    public float buyGroupRightX;

    public void Init()
    {
		var tokens = new Dictionary<string, object>();
		double rate = App.ProxyMgr.OuterCityProxy.GetOutCityResetReturnRate();
		// The rate is a fraction, so 0.5 becomes "50%" in the tips text.
		string rateStr = (rate*100.0).ToString() + "%";
		tokens.Add("secondary_city_reborn_return_proportion", rateStr);
		lbTips.text = DI18n.T("dialog.rebuild_secondary_city.desc", tokens);
        lbTitle.text = DI18n.T("dialog.rebuild_secondary_city.title");
        lbFixReturn.text = DI18n.T("dialog.rebuild_secondary_city.return");
    }

    public void SetData(int outerCityIndex)
    {
        var ocType = App.ProxyMgr.OuterCityProxy.GetCityType(outerCityIndex);
        var ecoName = DI18n.T("building.economy_secondary_city.name");
        var milName = DI18n.T("building.military_secondary_city.name");
        // The first label and sprite show the current type and the second show the type it will
        // become; any type other than economy is shown as military.
        lbCity1Name.text = ocType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY ? ecoName : milName;
        lbCity2Nmae.text = ocType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY ? milName : ecoName;

        var ecoBk = "icon_economy";
        var milBk = "icon_military";
        sprOuterCity1.spriteName = ocType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY ? ecoBk : milBk;
        sprOuterCity2.spriteName = ocType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY ? milBk : ecoBk;

        var itemCount = App.ProxyMgr.PlayerItemProxy.GetItemCount("rebuild_secondary_city");
        // With no item held, the button reads buy-and-use and the gold cost block is shown.
        lbBtnUse.text = itemCount > 0 ? DI18n.T("button.use") : DI18n.T("button.buy_and_use");
        costRoot.SetActive(itemCount <= 0);

        var item = GDSKit.item.GetInstance("rebuild_secondary_city");
        var shop = GDSKit.shop.GetInstance("rebuild_secondary_city");
        // Stored so that OnUseClick can later tell the mediator whether gold must be spent.
        isBuyAndUse = itemCount <= 0;
        int reqItemCount = 1;

        if (itemCount <= 0)
        {
            // On discount, the default price is struck through in one colour and followed by the
            // off price in another, e.g. default 500 and off 300 show a struck 500 and then 300.
            if (shop.off_price < shop.default_price)
            {
                lbBuyAndUseCost.text =
                    Utils.ToHtmlColor(DefaultColorWhenOff) + "[s]" + shop.default_price + "[/s] " +
                    Utils.ToHtmlColor(OffPriceColor) + shop.off_price;
            }
            else
            {
                lbBuyAndUseCost.text = shop.default_price.ToString();
            }
        }

        sprItemQuatity.color = Utils.getQualityColor(item.item_quality);

        itemTex.spriteName = item.item_icon;
        // One item is always required, so a player holding none sees "0/1" in the lose colour.
        lbItemCount.text = itemCount + "/" + reqItemCount;
        lbItemCount.color = itemCount >= reqItemCount ? countResGainCol : countResLoseCol;

        SetReturnItems(outerCityIndex);
    }

    void SetReturnItems(int outerCityIndex)
    {
        var returnResCount = new Dictionary<int, long>();
        long returnBuildingTime = 0;
        // Fills returnResCount keyed by resource type and sets the total building time, which is
        // divided by 3600 further down to count one-hour speedups.
        App.ProxyMgr.OuterCityProxy.CountOutCitySpentTimeAndRes(outerCityIndex, returnResCount, out returnBuildingTime);

        var returnDropItemVOs = new List<DropItemVO>();

        // Resource keys from the proxy; items are added in the order silver, wood, food, then
        // speedup, and that is the order they are laid out.
        var woodType = 2;
        var foodType = 1;
        var silverType = 3;
        double rate = App.ProxyMgr.OuterCityProxy.GetOutCityResetReturnRate();

        if (returnResCount.ContainsKey(silverType))
        {
            var itemId = "silver10000";
            // Each 10000-unit item is rounded up, so any part amount shows at least one item:
            // 25000 silver at rate 0.5 gives 12500, then 1.25, then 2 items.
            double returnCount = returnResCount[silverType] * rate;
            double itemCount = returnCount / 10000.0;
            int count = (int)Math.Ceiling(itemCount);
            DropItemVO vo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, itemId, count,
                DropItemVO.DropStyle.CountBelowIcon, true);
            returnDropItemVOs.Add(vo);
        }
        if (returnResCount.ContainsKey(woodType))
        {
            var itemId = "wood10000";
            double returnCount = returnResCount[woodType] * rate;
            double itemCount = returnCount / 10000.0;
            int count = (int)Math.Ceiling(itemCount);
            DropItemVO vo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, itemId, count,
                DropItemVO.DropStyle.CountBelowIcon, true);
            returnDropItemVOs.Add(vo);
        }
        if (returnResCount.ContainsKey(foodType))
        {
            var itemId = "food10000";
            double returnCount = returnResCount[foodType] * rate;
            double itemCount = returnCount / 10000.0;
            int count = (int)Math.Ceiling(itemCount);
            DropItemVO vo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, itemId, count,
                DropItemVO.DropStyle.CountBelowIcon, true);
            returnDropItemVOs.Add(vo);
        }
        if (returnBuildingTime > 0)
        {
            // Time is scaled by the same rate: 5400 at rate 0.5 gives 2700 / 3600 = 0.75, which
            // rounds up to 1 speedup.
            int count = (int)Math.Ceiling((double)returnBuildingTime * rate / 3600.0);
            var itemId = "1hourspeedup";
            DropItemVO vo = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, itemId, count,
                DropItemVO.DropStyle.CountBelowIcon, true);
            returnDropItemVOs.Add(vo);
        }

        // When nothing is returned, the return group is hidden and the buy group moves to the
        // centre position.
        Utils.SetActive(itemReturnGroup, returnDropItemVOs.Count > 0);
        var buyGroupX = returnDropItemVOs.Count > 0 ? buyGroupRightX : buyGroupCenterX;
        itemBuyTrans.SetLocalX(buyGroupX);

        AddReturnItems(returnDropItemVOs, returnItemRoot);
    }

    void AddReturnItems(List<DropItemVO> items, GameObject itemsRoot)
    {
        // Clears items from an earlier SetData call, so a refresh replaces the row instead of
        // adding to it.
        Utils.DestroyAllChildren(returnItemRoot);
        var beginX = 0.0f;
        for (int i = 0; i < items.Count; i++)
        {
            var vo = items[i];
            // Each item is a clone of the template, placed left to right at multiples of itemWidth
            // starting from X 0.
            var obj = Instantiate(returnItemtemplate) as DropItem;
            Utils.AddChildAndReset(itemsRoot, obj.gameObject, false, true);
            Utils.SetActive(obj.gameObject, true);
            obj.transform.localPosition = new Vector3(beginX + i*itemWidth, 0, 0);
            obj.SetData(vo);
        }
    }

    /// <summary>
    /// Set by the mediator in OnRegister; while it is null, clicks do nothing.
    /// </summary>
    public Action<bool> useHandler = null;
    bool isBuyAndUse;
    public void OnUseClick()
    {
        if (useHandler != null)
        {
            useHandler(isBuyAndUse);
        }
    }
}

public class OutCityResetMediator : Mediator<OutCityResetDialog>
{
    /// <summary>
    /// Stays -1 until OnOpen, so event handlers and OnClickUse do nothing before the dialog has a
    /// city.
    /// </summary>
    int outerCityIndex = -1;
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemUpdate);
        AddListener(EventId.ResearchDataReceived, OnResearchUpdate);
        View.useHandler = OnClickUse;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();
        // The open parameter must be a boxed int, otherwise this cast throws.
        outerCityIndex = (int)param;
        View.SetData(outerCityIndex);
    }

    public override void OnOpened()
    {
        base.OnOpened();
        App.GUIMgr.MainChrome.CloseCityInfoView();
    }

    public override void OnRemove()
    {
        base.OnRemove();

    }

    /// <summary>
    /// A change in held items can switch the dialog between use and buy-and-use, so the whole view
    /// is redrawn.
    /// </summary>
    void OnPlayerItemUpdate(object param)
    {
        if (outerCityIndex >= 0)
        {
            View.SetData(outerCityIndex);
        }
    }

    void OnResearchUpdate(object param)
    {
        if (outerCityIndex >= 0)
        {
            View.SetData(outerCityIndex);
        }
    }

    public void OnClickUse(bool isBuyAndUse)
    {
        if (outerCityIndex < 0)
            return;

        if (isBuyAndUse)
        {
            var shop = GDSKit.shop.GetInstance("rebuild_secondary_city");
            // The cheaper of the two prices is checked against the player's gold, which is cast to
            // int for the comparison.
            var buyCost = shop.off_price < shop.default_price ? shop.off_price : shop.default_price;
            if ((int)App.ProxyMgr.PlayerProxy.player.gold < buyCost)
            {
                App.GUIMgr.OpenGoldNotEnough();
                return;
            }
        }
        
       	// Nothing is rebuilt until the player confirms this second popup; the lambda below runs
       	// only on confirmation.
       	App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("popup.rebuild_secondary_city.step_2"), () =>
        {
            // The target is always the other type: economy becomes military, and any other current
            // type becomes economy.
            proto_structs.SatelliteCityType targetCityType = proto_structs.SatelliteCityType.CITY_TYPE_NONE;
            var nowCityType = App.ProxyMgr.OuterCityProxy.GetCityType(outerCityIndex);
            if (nowCityType == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY)
            {
                targetCityType = proto_structs.SatelliteCityType.CITY_TYPE_MILITARY;
            }
            else
            {
                targetCityType = proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY;
            }

            // In the outer-city scene, the rebuild waits until the cloud mask covers the view. The
            // second callback posts CityViewUncoverCloud, which is listed in uncoverEventIds, so
            // the mask lifts only while this scene is still active.
            if (App.SceneMgr.IsInOuterCityScene)
            {
                var arg = new CloudMaskArg();
                arg.onFinishCover = () =>
                {
                    ItemUseFunc.DoRebuildOuterCity(outerCityIndex, targetCityType, isBuyAndUse, delegate { }, delegate
                    {
                        App.EventMgr.Post(EventId.CityViewUncoverCloud, null);
                    });
                };

                // Refreshes the building HUD as the cloud starts to lift, so the rebuilt city
                // shows current markers.
                arg.onStartUncover = () =>
                {
                    App.EventMgr.Post(EventId.UpdateOutCityBuildingHUD, null);
                };

                arg.uncoverEventIds.Add(EventId.CityViewUncoverCloud);
                arg.uncoverPredicate = (obj) => App.SceneMgr.IsInOuterCityScene;

                App.EventMgr.Post(EventId.StartGlobalCloudMask, arg);
            }
            else
            {
                // Outside the outer-city scene, there is no mask to drive, so the rebuild is
                // started without callbacks.
                ItemUseFunc.DoRebuildOuterCity(outerCityIndex, targetCityType, isBuyAndUse, null, null);
            }

            // Closes the reset dialog right after starting the rebuild, without waiting for its
            // result.
            App.GUIMgr.CloseDialog(GUIDialogId.OuterCityReset, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        }), null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
}
