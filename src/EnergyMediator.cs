/*
 * Drives the stamina purchase dialog. It wires the view's buttons and count input, listens for
 * player, buy-count, new-day, heartbeat and building events, and redraws the view from player and
 * VIP data as each one arrives. Opening hides every group and requests the day's buy count, so the
 * groups appear only after a data event runs UpdateInfos. The chosen purchase count lives in
 * mSelectBuyTimes: UpdateSelectBuyCount clamps it, and the cost, add/reduce and buy paths read it.
 * The heartbeat redraws a countdown to the cached energy-full time.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyMediator : Mediator<EnergyDialog> {
    /// <summary>
    /// Number of purchases currently chosen. UpdateSelectBuyCount keeps it at least 1 and caps it
    /// at the purchases left today.
    /// </summary>
    private int mSelectBuyTimes;
    /// <summary>
    /// Server time in milliseconds when energy is full, cached from PlayerProxy so each heartbeat
    /// only recomputes the seconds remaining.
    /// </summary>
    private ulong mEnergySpawnFullTimeMS;

    public EnergyMediator() {

    }

    public override void OnRegister() {
        base.OnRegister();

        View.Init();

        UIEventListener.Get(View.btnAddCount.gameObject).onClick += OnBtnAddCountClicked;
        UIEventListener.Get(View.btnReduceCount.gameObject).onClick += OnBtnReduceCountClicked;
        UIEventListener.Get(View.btnBuy.gameObject).onClick += OnBtnBuyClicked;
        UIEventListener.Get(View.btnIncreaseVip.gameObject).onClick += OnBtnIncreaseVipClicked;

        EventDelegate.Add(View.inputBuyCount.onSubmit, OnBuyCountChange);

        AddListener(EventId.PlayerUpdate, OnPlayerInfoUpdate);
        AddListener(EventId.EnergyBuyTimesUpdate, OnEnergyBuyTimesUpdate);
        AddListener(EventId.OnEnterNewDay, OnEnterNewDay);
        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.BuildingListReceived, OnBuildingUpdate);
    }

    public override void OnOpen(object param) {
        base.OnOpen(param);

        // Passing 4 takes the same branch as the new-day event, so the buy count is requested from
        // the server every time the dialog opens.
        OnEnterNewDay(4);

        // Groups stay hidden until a data event fills them through UpdateInfos.
        UpdateToEmpty();
        UpdateSelectBuyCount(1);
    }

    private void UpdateToEmpty() {
        Utils.SetActive(View.objBuyGroup, false);
        Utils.SetActive(View.objVipGroup, false);
        Utils.SetActive(View.objPromotionGroup, false);
        Utils.SetActive(View.objTitleInfo, false);
    }

    private void UpdateInfos() {
        GDSKit.vip vipGDS = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);

        Utils.SetActive(View.objPromotionGroup, true);
        Utils.SetActive(View.objTitleInfo, true);

        // The VIP row comes from the player's vipExperience. With purchases left the buy controls
        // show; otherwise the VIP group replaces them.
        bool hasForBuyTimes = App.ProxyMgr.PlayerProxy.eneryBuyTimes < vipGDS.buy_stamina_times;
        if (hasForBuyTimes) {
            Utils.SetActive(View.objBuyGroup, true);
            Utils.SetActive(View.objVipGroup, false);

            UpdateBuyGroup();
        } else {
            Utils.SetActive(View.objVipGroup, true);
            Utils.SetActive(View.objBuyGroup, false);
        }

        View.lblCanBuyTimes.text = (DI18n.T("dialog.stamina.daily_buy_times") + " [c4b596]" + App.ProxyMgr.PlayerProxy.eneryBuyTimes + "[f0c067]/" + vipGDS.buy_stamina_times);
        // At the top VIP level the VIP prompt is hidden. Otherwise it shows how many extra daily
        // purchases the next level adds, e.g. 8 allowed next against 5 now gives 3.
        if (vipGDS.vip_level == App.ProxyMgr.VIPProxy.MaxVIPLevel) {
            Utils.SetActive(View.objVipIncrease, false);
            View.lblIncreaseDesc.text = DI18n.T("dialog.stamina.no_stamina_tips.max_vip");
            Utils.SetActive(View.btnIncreaseVip.gameObject, false);
        } else {
            Utils.SetActive(View.objVipIncrease, true);
            View.lblIncreaseDesc.text = DI18n.T("dialog.stamina.no_stamina_tips");
            Utils.SetActive(View.btnIncreaseVip.gameObject, true);

            int nextLevel = vipGDS.vip_level + 1;
            GDSKit.vip vipGDSNext = App.ProxyMgr.VIPProxy.GetGds(nextLevel);
            View.lblVipIncreaseFront.text = "(";
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("extra_times", (vipGDSNext.buy_stamina_times - vipGDS.buy_stamina_times).ToString());
            View.lblVipIncreaseLevel.text = nextLevel.ToString();
            View.lblVipIncreaseEnd.text = DI18n.T("dialog.stamina.vip_extra_times", paras) + ")";
        }

        SetEnergySpawnTime();
    }

    private void UpdateBuyGroup() {
        GDSKit.vip vipGDS = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);

        View.lblGold.text = GetBuyCostGold().ToString();

        // Each purchase is shown as 50 energy, so 3 selected purchases display 150.
        View.lblResumeCount.text = (50 * mSelectBuyTimes).ToString();
        // Re-runs the parent anchor's layout after the count label's text changes.
        View.lblResumeFront.GetComponent<GUIAnchor>().ParentAnchor.ForceUpdateLayouts(true);

        // Add stays enabled only while the selection is below the purchases left; with a limit of
        // 5 and 2 bought it allows up to 3.
        View.btnAddCount.isEnabled = (mSelectBuyTimes < vipGDS.buy_stamina_times - App.ProxyMgr.PlayerProxy.eneryBuyTimes);
        View.btnReduceCount.isEnabled = (mSelectBuyTimes > 1);
    }

    private void UpdateSelectBuyCount(int selectBuyTimes) {
        // Input is first raised to at least 1, then capped at the purchases left: with a limit of
        // 5 and 2 bought, 9 becomes 3 and 0 becomes 1.
        selectBuyTimes = selectBuyTimes < 1 ? 1 : selectBuyTimes;
        mSelectBuyTimes = selectBuyTimes;
        GDSKit.vip vipGDS = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
        int energyHasBought = (int)App.ProxyMgr.PlayerProxy.eneryBuyTimes;
        mSelectBuyTimes = System.Math.Min(mSelectBuyTimes, vipGDS.buy_stamina_times - energyHasBought);

        // Writes the clamped value back so the input field shows the count actually used.
        View.inputBuyCount.value = mSelectBuyTimes.ToString();

        UpdateBuyGroup();
    }

    private void OnHeartBeat(object param) {
        UpdateSpawnTime();
    }

    private void SetEnergySpawnTime() {
        mEnergySpawnFullTimeMS = App.ProxyMgr.PlayerProxy.GetEnergyFullTime();

        UpdateSpawnTime();
    }

    private void UpdateSpawnTime() {
        // Once the full time has passed the label shows zero rather than computing a negative
        // span.
        if (mEnergySpawnFullTimeMS <= App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS) {
            View.lblResumeTime.text = TimeFormatter.FormatH2M2S2Trim(0, -1);
            return;
        }

        // Remaining milliseconds are rounded up to whole seconds, so 1500 ms left shows as 2 s.
        View.lblResumeTime.text = TimeFormatter.FormatH2M2S2Trim(
            UnityEngine.Mathf.CeilToInt((float)(mEnergySpawnFullTimeMS - App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS) / 1000f),
            -1);
    }

    /// <summary>
    /// Sums need_gold from the buy_stamina_times table for each upcoming purchase number. With 2
    /// already bought and 3 selected it adds rows 3, 4 and 5, so each purchase can be priced
    /// differently.
    /// </summary>
    private ulong GetBuyCostGold() {
        ulong result = 0;
        uint hadBoughtTimes = App.ProxyMgr.PlayerProxy.eneryBuyTimes;
        for (int i = 1; i <= mSelectBuyTimes; ++i) {
            GDSKit.buy_stamina_times timeGDS = GDSKit.buy_stamina_times.GetInstance(i + (int)hadBoughtTimes);
            result += (ulong)timeGDS.need_gold;
        }
        return result;
    }

    private void OnBtnAddCountClicked(GameObject obj) {
        UpdateSelectBuyCount(mSelectBuyTimes + 1);
    }

    private void OnBtnReduceCountClicked(GameObject obj) {
        UpdateSelectBuyCount(mSelectBuyTimes - 1);
    }

    private void OnBtnBuyClicked(GameObject obj) {
        ulong needGold = GetBuyCostGold();
        // Gold is checked locally before sending; a shortfall opens the not-enough-gold dialog and
        // sends no request.
        if (App.ProxyMgr.PlayerProxy.player.gold < needGold) {
            App.GUIMgr.OpenGoldNotEnough();
            return;
        }

        // The toaster appears only when the server reports success.
        SocketMgr.SuccessCallback successCallback = delegate {
            Dictionary<string, object> paras = new Dictionary<string, object>();
            paras.Add("buy_stamina", (mSelectBuyTimes * 50).ToString());
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.buy_stamina_successfully", paras));
        };
        App.ProxyMgr.PlayerProxy.RequestBuyEnergy((uint)mSelectBuyTimes, successCallback);
    }

    private void OnBtnIncreaseVipClicked(GameObject obj) {
        // The dialog closes itself before the payment dialog opens.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    private void OnEnterNewDay(object param) {
        // The event parameter must be a boxed int; only the value 4 triggers a new request for the
        // buy count.
        int dayHour = (int)param;
        if (dayHour == 4) {
            App.ProxyMgr.PlayerProxy.RequestEnergyBuyTimes();
        }
    }

    private void OnBuildingUpdate(object param) {
        UpdateInfos();
        SetEnergySpawnTime();
    }

    private void OnEnergyBuyTimesUpdate(object param) {
        UpdateInfos();
        // After the buy count changes, the selection resets to 1, which also redraws the cost and
        // the add/reduce buttons.
        UpdateSelectBuyCount(1);
    }

    private void OnPlayerInfoUpdate(object param) {
        UpdateInfos();
        SetEnergySpawnTime();
    }

    private void OnBuyCountChange() {
        int buyCount;
        // A parse failure leaves buyCount at 0, which UpdateSelectBuyCount raises to 1.
        int.TryParse(View.inputBuyCount.value, out buyCount);
        UpdateSelectBuyCount(buyCount);
    }
}
