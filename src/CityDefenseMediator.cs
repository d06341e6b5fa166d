/*
 * Drives the city defense dialog by wiring the view's repair, use and buy-and-use buttons to
 * request handlers and refreshing the view on game events. Handlers are set and listeners added on
 * open. Item use either goes straight to the shared helper for one unit or opens the item
 * operation dialog. That dialog gets a suggested count from the city's missing defense and a tip
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using common;
using GDSKit;

public class CityDefenseMediator : Mediator<CityDefenseDialog>
{
    private static SocketMgr.SuccessCallback suc_cb;
    private static SocketMgr.FailCallbak fail_cb;
    private static SocketMgr.SuccessCallback use_suc_cb;
    private static SocketMgr.FailCallbak use_fail_cb;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.InitView();
        View.hdlRepairCallBack = OnBtnRepairClicked;
        View.hdlBtnUseClicked = OnBtnUseClicked;
        View.hdlBtnBuyAndUseClicked = OnBtnBuyAndUseClicked;

        // Heartbeats redraw the defense value, item updates rebuild the repair item list, and city
        // updates refresh the status display.
        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemsUpdated);
        AddListener(EventId.CityReceived, OnCityReceived);
    }

    public void OnHeartBeat(object parm)
    {
        View.UpdateCityDefense(false);
    }

    public void OnPlayerItemsUpdated(object parm)
    {
        View.InitRepairItems();
    }

    public void OnCityReceived(object parm)
    {
        View.UpdateViewSatus();
    }

    //Request
    private void OnBtnRepairClicked()
    {
        // On success, only the defense display is refreshed. No failure callback is passed.
        SocketMgr.SuccessCallback suc_cb = () =>
        {
            View.UpdateCityDefense(false);
        };
        RqData rq_data = RequestVO.CreateEmpty();
        App.SocketMgr.SendProto(common.RequestId.H_REPAIRE_CITY, rq_data.seqNum, rq_data, true, suc_cb);
    }

    private void OnBtnBuyAndUseClicked(ItemVO itemVO)
    {
        // Same path as a single use, but it passes true where the plain use path passes false.
        CityEnduranceItemArgs args = new CityEnduranceItemArgs();;
        use_suc_cb = () =>
        {
        };

        use_fail_cb = () =>
        {
        };

        args.cityId = App.ProxyMgr.CityProxy.city.id;
        ItemUseFunc.DoUseCityDefenseItem(itemVO.item.item_name, 1, true, args, use_suc_cb, use_fail_cb);
    }

    private void OnBtnUseClicked(ItemVO itemVO)
    {
        // With more than one owned, the player picks a quantity in the item operation dialog.
        // Otherwise exactly one unit is used at once.
        if (itemVO.ownCnt > 1)
        {
            ItemOperationVO op_vo = new ItemOperationVO();
            op_vo.opType = ItemOperationType.Use;
            op_vo.Item = itemVO;
            op_vo.NeedCount = GetNeedCount(itemVO);
            op_vo.UseTipHandler = GetUseTip;
            App.GUIMgr.OpenDialog(GUIDialogId.ItemOperation, op_vo);
        }
        else
        {
            CityEnduranceItemArgs args = new CityEnduranceItemArgs();;
            use_suc_cb = () =>
            {
            };

            use_fail_cb = () =>
            {
            };

            args.cityId = App.ProxyMgr.CityProxy.city.id;
            ItemUseFunc.DoUseCityDefenseItem(itemVO.item.item_name, 1, false, args, use_suc_cb, use_fail_cb);
        }
    }

    /// <summary>
    /// Count of items that fills the missing defense, rounded up and clamped to what is owned. It
    /// returns 0 when defense is already full. For example, now 300, max 1000 and parameter_1 200
    /// give 700/200 = 3.5, which becomes 4. Owning 3 clamps it to 3.
    /// </summary>
    private int GetNeedCount(ItemVO itemVO)
    {
        int nowdefense = App.ProxyMgr.CityProxy.GetCityNowDefense();
        int maxdefense = App.ProxyMgr.CityProxy.GetCityMaxDefense();
        if (nowdefense >= maxdefense)
        {
            return 0;
        }
        int repair_cnt = itemVO.item.parameter_1;
        int need_cnt = Mathf.CeilToInt((maxdefense - nowdefense) * 1.0f / repair_cnt);
        need_cnt = Mathf.Clamp(need_cnt, 1, itemVO.ownCnt);
        return need_cnt;
    }

    private string GetUseTip(string itemName, int itemCount, int needCount)
    {
        string use_tip = string.Empty;
        // At or below the needed count, it shows the total repaired (parameter_1 times count)
        // inside color markup. A larger count shows the over-maximum warning instead.
        if (itemCount <= needCount)
        {
            int repair_cnt = GDSKit.item.GetInstance(itemName).parameter_1;
            Dictionary<string, object> repaired_hp = new Dictionary<string, object>();
            repaired_hp.Add("num", "[00FF00]" + (repair_cnt * itemCount).ToString());
            use_tip = "[F0C067]" + DI18n.T("dialog.city_defence.use_item", repaired_hp) + "[-]";
        }
        else
        {
            use_tip = "[FF6000]" + DI18n.T("dialog.city_defence.use_item_max") + "[-]";

        }
        return use_tip;
    }
}
