/*
 * Dialog for buying extra points under limits supplied by a BuyPointInfo. InitData finds today's
 * maximum purchases from an explicit value or a VIP table field named by VipField. It then shows
 * either the buy section or the raise-VIP section and finds the next VIP level that raises the
 * limit. Buying checks gold against the callback cost, then hands off to CallbackBuyPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using EventKit;
using proto_structs;

public class SkillPointMediator : Mediator<SkillPointDialog>
{
    private BuyPointInfo buyPointInfo;
    public override void OnRegister()
    {
        base.OnRegister();
        UIEventListener.Get(View.btnBuy.gameObject).onClick += OnBtnBuyClicked;
        UIEventListener.Get(View.btnIncreaseVip.gameObject).onClick += OnBtnIncreaseVipClicked;
        AddListener(EventId.OnEnterNewDay, OnEnterNewDay);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        Utils.Assert(param is BuyPointInfo);
        InitData(param as BuyPointInfo);
    }

    void InitData(BuyPointInfo info)
    {
        buyPointInfo = info;
        GDSKit.vip v = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);

        //初始化静态数值
        int maxBuyTime = info.maxBuyTimes > 0 ? info.maxBuyTimes : GetVipTimes(v, info.VipField);
        bool canBuy = buyPointInfo.buyTimesToday < maxBuyTime; //是否能合买
        View.InitStatic(info);

        //买点部分
        Utils.SetActive(View.objBuyRoot, canBuy);
        Utils.SetActive(View.objIncVipRoot, !canBuy);

        // At the highest VIP level the raise-VIP button is hidden.
        bool isReachMaxVipLevel = App.ProxyMgr.VIPProxy.VIPLevel() == App.ProxyMgr.VIPProxy.MaxVIPLevel; //是否达到最高VIP等级

        Utils.SetActive(View.btnIncreaseVip.gameObject, !isReachMaxVipLevel);

        if (canBuy)
        {
            View.lblGold.text = GetBuyCostGold(buyPointInfo.buyTimesToday).ToString();
        }

        //显示次数
        View.lblBuyTimes.text = info.strBuyTimes + " " + (maxBuyTime - buyPointInfo.buyTimesToday) + "/" + maxBuyTime;
        GUIAnchor guiAnchor = View.lblBuyTimes.GetComponent<GUIAnchor>();
        guiAnchor.Width = View.lblBuyTimes.width;
        //下个Vip等级
        GDSKit.vip v2 = null;
        // Scans higher levels in order for the first whose field beats the current one. For
        // example, counts of 5 at the current level, 5 at the next and 7 after that select the
        // third level.
        if (v.vip_level < App.ProxyMgr.VIPProxy.MaxVIPLevel)
        {
            for (var n = 1; n <= App.ProxyMgr.VIPProxy.MaxVIPLevel - v.vip_level; n++)
            {
                GDSKit.vip tv = GDSKit.vip.GetInstance(v.vip_level + n);
                int tv_times = GetVipTimes(tv, info.VipField);
                int v_times = GetVipTimes(v, info.VipField);
                if (tv_times > v_times)
                {
                    v2 = tv;
                    break;
                }
            }
        }
        //显示下个等级VIP才能增加
        if (v2 != null)
        {
            int v2_times = GetVipTimes(v2, info.VipField);
            Utils.SetActive(View.objNextVipRoot, true);
            View.lblNextVipFront.text = "[c4b596]([-]";
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Extra purchases are counted against maxBuyTime, which may be the override value, not
            // the current VIP count: 7 - 5 gives 2.
            dict.Add("extra_times", (v2_times - maxBuyTime).ToString());
            View.lblNextVipLevel.text = v2.vip_level.ToString();
            View.lblNextVipEnd.text = DI18n.ReplaceString(info.strNextVip, dict) + ")";
        }
        else
        {
            Utils.SetActive(View.objNextVipRoot, false);
        }
    }

    //获得VIPField值
    int GetVipTimes(GDSKit.vip vip, string field)
    {
        // field must name a public int field of the vip type, read by reflection.
        int times = (int)vip.GetType().GetField(field).GetValue(vip);
        return times;
    }

    //获得cost值
    int GetBuyCostGold(int buyTime)
    {
        // The cost comes from the number of purchases already made today, so the first purchase
        // passes 0.
        int gold = buyPointInfo.CallbackGetCost(buyTime);
        return gold;
    }

    void OnBtnBuyClicked(GameObject obj)
    {
        // When gold is short the handler does nothing more and the dialog stays open.
        if (App.ProxyMgr.PlayerProxy.IsEnoughGold(GetBuyCostGold(buyPointInfo.buyTimesToday)))
        {
            buyPointInfo.CallbackBuyPoint();
            View.CloseSelf();
        }
    }

    void OnBtnIncreaseVipClicked(GameObject obj)
    {
        View.CloseSelf();
        App.GUIMgr.OpenDialog(GUIDialogId.Payment);
    }

    void OnEnterNewDay(object param)
    {
        // The param must be a boxed int. The dialog closes only when it equals 4.
        int day = (int)param;
        if (day == 4)
            View.CloseSelf();
    }
}
