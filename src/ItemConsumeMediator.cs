/*
 * Runs the item-consume dialog for four item actions, chosen by the runtime type of the open
 * parameter. A Coord selects city relocation. A MarchVO selects recall of a mass march that is
 * still marching, or of any other march. An int selects rebuilding the secondary city at that
 * index. OnOpen stores the parameter in the matching field, points the view's hdlUse at the
 * matching private handler, and fills the view with the owned count, shop entry, item entry and
 * localized texts for that item key. The view later calls hdlUse with a flag saying whether to buy
 * the item with gold first, and each handler reads the field OnOpen stored.
 */
using GDSKit;
using proto_structs;
using UnityEngine;

public class ItemConsumeMediator : Mediator<ItemConsumeDialog>
{  
    /// <summary>
    /// Target tile for relocation; set only when OnOpen receives a Coord.
    /// </summary>
    private Coord mCoord;
    /// <summary>
    /// March to recall; the two recall handlers return at once while it is null.
    /// </summary>
    private MarchVO mMarchvo;
    /// <summary>
    /// Secondary city index, read by RebuildOutCity and by its confirmation callback after that
    /// dialog is answered.
    /// </summary>
    private int mOutCityIndex;
    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        if (param is Coord)
        {
            mCoord = (Coord)param;
            // Clears any march kept from an earlier open of this mediator.
            mMarchvo = null;

            View.hdlUse = relocate;
            int count = App.ProxyMgr.PlayerItemProxy.GetItemCount("advancedmovecity");
            shop shop = shop.GetInstance("advancedmovecity");
            item item = item.GetInstance("advancedmovecity");
            View.Init(count, shop, item, DI18n.T("dialog.confirm_to_move_city"), DI18n.T("button.use"), DI18n.T("button.buy_and_use"));
        }
        else if (param is MarchVO)
        {      
            mMarchvo = (MarchVO)param;
            // Only a mass march in the marching status uses the mass recall item; a mass march in
            // any other status falls through to the ordinary recall item.
            if (mMarchvo.MarchInfo.marchType == MarchType.MASS_MARCH
               && mMarchvo.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING) // mass march recall
            {
                View.hdlUse = RecallMassMarch;
                shop shop = shop.GetInstance("mass_marchcallback");
                item item = item.GetInstance("mass_marchcallback");
                int count = App.ProxyMgr.PlayerItemProxy.GetItemCount("mass_marchcallback");
                View.Init(count, shop, item, DI18n.T("dialog.mass_march_recall.item_use"), DI18n.T("button.recall"), DI18n.T("button.buy_and_recall"));
            }
            else
            {
                View.hdlUse = RecallMarch;
                shop shop = shop.GetInstance("marchcallback");
                item item = item.GetInstance("marchcallback");
                int count = App.ProxyMgr.PlayerItemProxy.GetItemCount("marchcallback");
                View.Init(count, shop, item, DI18n.T("dialog.march_recall.item_use"), DI18n.T("button.recall"), DI18n.T("button.buy_and_recall"));
            }
        }
        else if (param is int)
        {
            mOutCityIndex = (int)param;
            View.hdlUse = RebuildOutCity;
            shop shop = shop.GetInstance("rebuild_secondary_city");
            item item = item.GetInstance("rebuild_secondary_city");
            int count = App.ProxyMgr.PlayerItemProxy.GetItemCount("rebuild_secondary_city");
            View.Init(count, shop, item, DI18n.T("popup.rebuild_secondary_city.step_1"),
                DI18n.T("button.use"), DI18n.T("button.buy_and_use"));
        }
    }

    /// <summary>
    /// Closes the item dialog, checks gold for buy-and-use, then asks for a second confirmation
    /// before switching the city between its economy and military types.
    /// </summary>
    private void RebuildOutCity(bool isBuyAndUse)
    {
        App.GUIMgr.CloseDialog(GUIDialogId.ItemConsumeDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);

        if (isBuyAndUse){
            shop shopItem = shop.GetInstance("rebuild_secondary_city");
            // The price is the lower of the discounted and default prices, so off_price 80 with
            // default_price 100 gives 80.
            int curPrice = (shopItem.off_price < shopItem.default_price) ? (int)shopItem.off_price : (int)shopItem.default_price;

            // Too little gold opens the gold-shortage prompt and stops before the confirmation;
            // the item dialog has already been closed by then.
            if ((int)App.ProxyMgr.PlayerProxy.player.gold < curPrice){
                App.GUIMgr.OpenGoldNotEnough();
                return;
            }
        }       
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.rebuild_secondary_city.step_2"), () => 
        {
            SatelliteCityType targetCityType = SatelliteCityType.CITY_TYPE_NONE;

            // Economy becomes military; any other current type, including none, becomes economy.
            SatelliteCityType currentType = App.ProxyMgr.OuterCityProxy.GetCityType(mOutCityIndex);
            if (currentType == SatelliteCityType.CITY_TYPE_ECONOMY)
            {
                targetCityType = SatelliteCityType.CITY_TYPE_MILITARY;
            }
            else
            {
                targetCityType = SatelliteCityType.CITY_TYPE_ECONOMY;
            }
            // In the outer city scene the rebuild runs behind a cloud mask. The request is sent
            // once the screen is covered, and the mask lifts on CityViewUncoverCloud while the
            // scene is still the outer city.
            if (App.SceneMgr.IsInOuterCityScene){
                CloudMaskArg trans = new CloudMaskArg();
                trans.onFinishCover = () =>
                {
                    ItemUseFunc.DoRebuildOuterCity(mOutCityIndex, targetCityType, isBuyAndUse, () =>
                    {
                        // success
                    }, () =>
                    {
						// On failure the uncover event is posted so the mask can lift.
						App.EventMgr.Post(EventId.CityViewUncoverCloud);
                    });
                };
                trans.onStartUncover = () =>
                {
                    App.EventMgr.Post(EventId.UpdateOutCityBuildingHUD);
                };
                trans.uncoverEventIds.Add(EventId.CityViewUncoverCloud);
                trans.uncoverPredicate = (obj) =>
                {
                    return App.SceneMgr.IsInOuterCityScene;
                };
                App.EventMgr.Post(EventId.StartGlobalCloudMask, trans);               
            }else{
                // Outside that scene the rebuild request is sent straight away with no callbacks.
                ItemUseFunc.DoRebuildOuterCity(mOutCityIndex, targetCityType, isBuyAndUse, null, null);
            }
     
        }), null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    /// <summary>
    /// On a blocked target it shows the localized reason; otherwise it sends the move through the
    /// gold single-click trigger. In both cases the item dialog then closes without its close
    /// callback or animation.
    /// </summary>
    private void relocate(bool isBuyAndUse)
    {
        string errReasonStr = string.Empty;
        if (!GameUtils.CanDoRelocate(mCoord, out errReasonStr))
        { 
            App.GUIMgr.OpenConfirmation(DI18n.T(errReasonStr), null);
        }
        else
        {
            SocketMgr.SuccessCallback hdlDoMoveCitySuccess = () =>
            {
                if (null != MapView.Current)
                {
                               
                    App.TaskMgr.Exec(MapView.Current.RelocateEffectCor(mCoord));
                    MapTileVO mtVO = App.ProxyMgr.MapProxy.GetTile(mCoord);
                    // A level 1 tile triggers the comment prompt at most once, because the
                    // PlayerPrefs key is written before the prompt and checked first.
                    if (mtVO.level == 1)
                    {
                        if(!PlayerPrefs.HasKey("HasMoveCityMiddleArea"))
                        {
                            PlayerPrefs.SetInt("HasMoveCityMiddleArea",1);
                            App.GUIMgr.IsShouldPopComment();
                        }
                    }                                    
                }                                     
            };
            SocketMgr.FailCallbak hdlDoMoveCityFaile = () =>
            {  
            };         

            System.Action hdlBtnOk = () =>            
            {
                // Convert.ToUInt32 throws OverflowException for a negative coordinate.
                ItemUseFunc.DoRelocateCity(System.Convert.ToUInt32(mCoord.x), System.Convert.ToUInt32(mCoord.y), isBuyAndUse, hdlDoMoveCitySuccess, hdlDoMoveCityFaile);          
            };

            App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.SpendGold, hdlBtnOk, -1.0f);                                          
        }
        
        var closeRequest = new GUIMgr.GUIDialogCloseRequest();
        closeRequest.dialogId = GUIDialogId.ItemConsumeDialog;
        closeRequest.ignoreCloseCallback = true;
        closeRequest.playAnim = false;
        App.GUIMgr.CloseDialog(closeRequest);                  
    }

    /// <summary>
    /// Returns with the dialog still open when the march cannot be recalled or its team is not
    /// found.
    /// </summary>
    private void RecallMarch(bool isBuyAndUse)
    {
        if (mMarchvo == null) return;
 
        if (mMarchvo.CanRecallWithBreak())
        {
            MarchTeam marchTeamInfo = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(mMarchvo.MarchInfo.marchTeamId);
            if (marchTeamInfo == null) return;
            System.Action hdlRecallMarchBtnOk = () =>
            {
                ItemUseFunc.DoCallBackMarchTeam(marchTeamInfo.marchTeamId, isBuyAndUse);
            };
            App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.SpendGold, hdlRecallMarchBtnOk, -1.0f);
            // The dialog closes only on the path where a recall was requested.
            App.GUIMgr.CloseDialog(GUIDialogId.ItemConsumeDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }
    }

    /// <summary>
    /// Same flow as RecallMarch, but it sends the mass march recall request.
    /// </summary>
    private void RecallMassMarch(bool isBuyAndUse)
    {
        if (mMarchvo == null) return;

        if (mMarchvo.CanRecallWithBreak())
        {
            MarchTeam marchTeamInfo = App.ProxyMgr.MarchTeamProxy.GetMarchTeamById(mMarchvo.MarchInfo.marchTeamId);

            if (marchTeamInfo == null) return;
            System.Action hdlRecallMarchBtnOk = () =>
            {
                ItemUseFunc.DoCallBackMassMarchTeam(marchTeamInfo.marchTeamId, isBuyAndUse);
            };
            App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.SpendGold, hdlRecallMarchBtnOk, -1.0f);
            App.GUIMgr.CloseDialog(GUIDialogId.ItemConsumeDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        } 
    }
}
