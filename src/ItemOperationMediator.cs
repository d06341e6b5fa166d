/*
 * Drives the item dialog for buying or using items and carries out the chosen operation.
 * ItemOperationVO is the request passed to OnOpen; the mediator keeps it, wires the dialog's
 * operation callback and the long-press add and subtract buttons, and hands the request to the
 * view. When the user confirms, ItemOperationHandler either delegates to the request's own handler
 * or runs the built-in buy or use path, picking the use routine by the item's numeric item_type
 * and closing the dialog unless a confirmation popup must keep it open.
 */
using System.Collections.Generic;

public class ItemOperationVO
{
    public ItemOperationType opType;
    public int ItemType;
    /// <summary>
    /// OwnCount and NeedCount start at -1, distinct from a real count of 0.
    /// </summary>
    public int OwnCount = -1;
    public string ItemName;
    public ItemPriceType PriceType;
    public int Price;
    public int DiscountPrice;
    public ItemVO Item;
    public int MaxCount;
    public string Name;
    public string Desc;
    public string OperationBtnName;
    public ItemOperationDialog.ItemUseTipHandler UseTipHandler;
    public ItemOperationDialog.ItemOperationHandler OperationHandler;
    public int NeedCount = -1;
}

public class ItemOperationMediator : Mediator<ItemOperationDialog>
{
    /// <summary>
    /// Request from the latest OnOpen; if param was not an ItemOperationVO it is null and the
    /// handler falls back to the built-in operations.
    /// </summary>
    private ItemOperationVO _opRequest;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        _opRequest = param as ItemOperationVO;

        View.CallbackOperation = ItemOperationHandler;
        // The long-press callbacks step the count only while pressed is true; a false call does
        // nothing.
        View.btnAdd.GetComponent<UILongPressButton>().OnLongPress = (pressed) =>
        {
            if(pressed)
                View.OnAddClick();
        };
        View.btnSubstract.GetComponent<UILongPressButton>().OnLongPress = (pressed) =>
        {
            if (pressed)
                View.OnSubstractClick();
        };

        View.SetData(_opRequest);
    }

    private void ItemOperationHandler(ItemOperationType opType, GDSKit.item item, int itemCount, int needCount = -1)
    {
        // A handler supplied in the request takes over completely: it receives the same arguments,
        // the dialog closes, and no built-in operation runs.
        if (_opRequest != null && _opRequest.OperationHandler != null)
        {
            _opRequest.OperationHandler(opType, item, itemCount, needCount);
            View.CloseSelf();
            return;
        }

        // Cleared only by the lucky-stone branch, when a confirmation dialog needs this dialog to
        // stay open; Buy closes the view itself.
        bool needCloseSelf = true;
        switch (opType)
        {
            //购买
            case ItemOperationType.Buy:
                App.ProxyMgr.PlayerItemProxy.BuyItem(item.item_name, itemCount);
                View.CloseSelf();
                break;
            //使用
            case ItemOperationType.Use:
                // Item types not listed here do nothing, but the dialog still closes below.
                switch (item.item_type)
                {
                    case 1:  //资源道具
                        ItemUseFunc.UseResourceItem(item, itemCount);
                        break;                  
                    case 7:   //角色经验道具
                        ItemUseFunc.UseGeneralExpItem(item, itemCount);
                        break;                  
                    case 8:  //角色成长值道具
                        ItemUseFunc.UseGeneralGrowthPointItem(item, itemCount);
                        break;                  
                    case 13: //宝箱
                    case 14:  //礼包
                        ItemUseFunc.UseChestAndGiftItem(item, itemCount);
                        break;                  
                    case 15: //宝物
                        // Always passes a count of 1, whatever itemCount is.
                        ItemUseFunc.UseTreasureItem(item.item_name, 1);
                        break;                 
                    case 18:   //荣耀道具
                        ItemUseFunc.UseGloryItem(item, (uint)itemCount);
                        break;                   
                    case 19:   //城防上限增加道具
                        // A needCount of 0 or less, including the -1 default, shows the max hint
                        // and sends nothing.
                        if (needCount <= 0)
                        {
							App.GUIMgr.ShowTextToaster(DI18n.T("dialog.city_defence.max_hint"));
                            View.CloseSelf();
                        }
                        else
                        {
                            var cityEnduranceItemArgs = new proto_structs.CityEnduranceItemArgs();
                            cityEnduranceItemArgs.cityId = App.ProxyMgr.CityProxy.city.id;
                            SocketMgr.SuccessCallback successCallback = () =>
                            {
                                View.CloseSelf();
                            };
                            // Asking for more than needed, e.g. needCount 2 with itemCount 5,
                            // sends the request only after a double confirmation. needCloseSelf
                            // stays true here, so the close after the switch also runs.
                            if (needCount < itemCount)
                            {
								App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm,
									new Tupple<string, System.Action>(
										DI18n.T("dialog.city_defence.use_item_max_hint"),
									() =>
									{
										ItemUseFunc.DoUseCityDefenseItem(item.item_name, (uint)itemCount, false, cityEnduranceItemArgs, successCallback);
									}));
                            }
                            else
                            {
                                ItemUseFunc.DoUseCityDefenseItem(item.item_name, (uint)itemCount, false, cityEnduranceItemArgs, successCallback);
                            }
                        }
                        break;
                    case 21:   //幸运石
                        // Runs on success and toasts the total, e.g. 3 stones with parameter_1 of
                        // 50 gives a value of 150.
                        SocketMgr.SuccessCallback success = () =>
                        {
                            var _itemName = item.item_name;
                            var _itemCount = itemCount;
							var _sellItemPrice = item.parameter_1;

							var arg = new Dictionary<string, object>
                            {
                                {"number", _itemCount}, 
                                {"item_name", DI18n.T("item." + _itemName + ".name")},
 		                        {"value", _itemCount * _sellItemPrice}
                            };
                            App.GUIMgr.ShowTextToaster(DI18n.T("popup.lucky_stone.sell.ok", arg));
                        };
                        // Quality 4 and above require confirmation; this dialog stays open until
                        // the user confirms, and the confirm action then sells and closes it
                        // through GUIMgr, waiting only for the animation lock.
                        if (item.item_quality >= 4)//4品阶及其以上
                        {
                            needCloseSelf = false;
                            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation,
                                new Tupple<string, string, System.Action>(
                                    DI18n.T("popup.lucky_stone.sell.attention"),
                                    DI18n.T("button.confirm"),
                                    () =>
                                    {
                                        ItemUseFunc.UseluckyStone(item.item_name, (uint)itemCount, success);
                                        App.GUIMgr.CloseDialog(new GUIMgr.GUIDialogCloseRequest
                                        {
                                            dialogId = GUIDialogId.ItemOperation,
                                            waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly,
                                            afterClosed = null
                                        });
                                    }));
                        }
                        else
                        {
                            ItemUseFunc.UseluckyStone(item.item_name, (uint)itemCount, success);
                        }
                        break;
                    case 22:
                        ItemUseFunc.UseStaminaItem(item, itemCount);
                        break;
                }
                if (needCloseSelf)
                    View.CloseSelf();
                break;
        }
    }
}
