/*
 * Drives the dialog for buying extra super PVE attack times at one level. OnOpen receives that
 * level and calls UpdateInfos. UpdateInfos reads the VIP allowance and the number already bought,
 * shows either the buy controls or a VIP promotion, and resets the selected count. Button clicks
 * and typed input all go through UpdateSelectBuyCount, which clamps the count and redraws the
 * price. When the bought-times event fires, the whole view is rebuilt.
 */
using UnityEngine;
using GDSKit;
using System.Collections.Generic;
using System;

public class SuperPveTimesMediator : Mediator<SuperPveTimesDialog>
{
	/// <summary>
	/// The selected count is kept between 1 and canBuyTimes minus boughtTimes whenever at least one
	/// purchase remains.
	/// </summary>
	private int mSelectBuyTimes;
	private int superPveLevel;
	private int canBuyTimes;
	private int boughtTimes;

	public SuperPveTimesMediator() { }

	public override void OnRegister()
	{
		base.OnRegister();

		View.Init();

		UIEventListener.Get(View.btnAddCount.gameObject).onClick += OnBtnAddCountClicked;
		UIEventListener.Get(View.btnReduceCount.gameObject).onClick += OnBtnReduceCountClicked;
		UIEventListener.Get(View.btnBuy.gameObject).onClick += OnBtnBuyClicked;
		UIEventListener.Get(View.btnBtnBuyVip).onClick += OnBtnBuyVipClicked;

		EventDelegate.Add(View.inputBuyCount.onSubmit, OnBuyCountChange);

		AddListener(EventId.SuperPveBoughtTImesUpdated, OnSuperPveBoughtTImesUpdated);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		// The param must be a boxed int: a null throws NullReferenceException and any other type
		// throws InvalidCastException.
		superPveLevel = (int)param;
		UpdateInfos();
	}

	void UpdateInfos()
	{
		vip vipInfo = App.ProxyMgr.VIPProxy.GetGds(App.ProxyMgr.PlayerProxy.player.vipExperience);
		canBuyTimes = vipInfo.attack_super_pve_buy_times;
		boughtTimes = App.ProxyMgr.PveProxy.GetBoughtSuperPveTimesByLv(superPveLevel);

		bool couldBuy = (boughtTimes < canBuyTimes);
		if (couldBuy)
		{
			Utils.SetActive(View.objBuyGroup, true);
			Utils.SetActive(View.objPromotionGroup, false);
		}
		else
		{
			Utils.SetActive(View.objBuyGroup, false);
			Utils.SetActive(View.objPromotionGroup, true);

			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("level", superPveLevel);
			if (vipInfo.vip_level == App.ProxyMgr.VIPProxy.MaxVIPLevel)
			{
				View.lblBuyVipTip.text = DI18n.T("dialog.super_pve_atk_num.buy_vip_max", data);
			}
			else
			{
				View.lblBuyVipTip.text = DI18n.T("dialog.super_pve_atk_num.buy_max", data);
			}
		}

		// Shows the number bought against the allowance with color tags, for example 3/5.
		View.lblCanBuyTimes.text = DI18n.T("dialog.stamina.daily_buy_times") + " [c4b596]" + boughtTimes + "[f0c067]/" + canBuyTimes;

		if (vipInfo.vip_level == App.ProxyMgr.VIPProxy.MaxVIPLevel)
		{
			Utils.SetActive(View.objVipIncrease, false);
			Utils.SetActive(View.btnBtnBuyVip, false);
		}
		else
		{
			Utils.SetActive(View.objVipIncrease, true);
			Utils.SetActive(View.btnBtnBuyVip, true);

			int nextLv = vipInfo.vip_level + 1;
			vip nextVipInfo = App.ProxyMgr.VIPProxy.GetGds(nextLv);
			View.lblVipIncreaseFront.text = "(";
			var param = new Dictionary<string, object>();
			// The extra amount is the allowance gap between the two levels, for example 8 minus 5
			// gives "3".
			param.Add("extra_times", (nextVipInfo.attack_super_pve_buy_times - vipInfo.attack_super_pve_buy_times).ToString());
			View.lblVipIncreaseLevel.text = nextLv.ToString();
			View.lblVipIncreaseEnd.text = DI18n.T("dialog.stamina.vip_extra_times", param) + ")";
			View.sprVipIcon.MakePixelPerfect();
		}

		// Every refresh starts the selection back at one purchase.
		UpdateSelectBuyCount(1);
	}

	void UpdateSelectBuyCount(int selectBuyTimes)
	{
		// Values below 1 become 1, then the remaining allowance caps them. With allowance 5,
		// bought 3 and input 9, the result is 2. When nothing remains, the Min step yields 0.
		selectBuyTimes = selectBuyTimes < 1 ? 1 : selectBuyTimes;
		mSelectBuyTimes = selectBuyTimes;
		mSelectBuyTimes = Math.Min(mSelectBuyTimes, canBuyTimes - boughtTimes);
		View.inputBuyCount.value = mSelectBuyTimes.ToString();

		UpdateBuyGroup();
	}

	void UpdateBuyGroup()
	{
		View.lblGold.text = GetBuyCostGold().ToString();

		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("number", "[f0c067]" + mSelectBuyTimes + "[c4b596]");
		View.lblBuyCount.text = "[c4b596]" + DI18n.T("dialog.super_pve_atk_num.buy_num", data);

		// Add works only below the remaining allowance, and reduce works only above 1.
		View.btnAddCount.isEnabled = mSelectBuyTimes < (canBuyTimes - boughtTimes);
		View.btnReduceCount.isEnabled = mSelectBuyTimes > 1;

	}

	private int GetBuyCostGold()
	{
		int gold = 0;
		// Each purchase is priced by its running number: with 3 bought and 2 selected, the table
		// entries 4 and 5 are summed.
		for (int times = 1; times <= mSelectBuyTimes; times++)
		{
			// Purchases past the allowance add no gold.
			if (boughtTimes + times <= canBuyTimes)
			{
				gold += GDSKit.buy_attack_super_pve_times.GetInstance(boughtTimes + times).need_gold;
			}
		}
		return gold;
	}

	#region

	void OnSuperPveBoughtTImesUpdated(object param)
	{
		UpdateInfos();
	}

	void OnBtnAddCountClicked(GameObject obj)
	{
		UpdateSelectBuyCount(mSelectBuyTimes + 1);
	}

	void OnBtnReduceCountClicked(GameObject obj)
	{
		UpdateSelectBuyCount(mSelectBuyTimes - 1);
	}

	void OnBtnIncreaseVipClicked(GameObject obj)
	{
		View.CloseSelf();
		App.GUIMgr.OpenDialog(GUIDialogId.Payment);
	}

	void OnBuyCountChange()
	{
		int inputTimes;
		// A failed parse leaves 0, which UpdateSelectBuyCount raises to 1.
		int.TryParse(View.inputBuyCount.value, out inputTimes);
		UpdateSelectBuyCount(inputTimes);
	}

	void OnBtnBuyClicked(GameObject obj)
	{
		int costGold = GetBuyCostGold();
		if (App.ProxyMgr.PlayerProxy.player.gold < (ulong)costGold)
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("errors.gold_not_satisfied"));
			return;
		}

		// The count is copied so the success toast reports the amount sent, even if the selection
		// changes before the reply.
		int count = mSelectBuyTimes;
		SocketMgr.SuccessCallback callback = () =>
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("number", count);
			App.GUIMgr.ShowTextToaster(DI18n.T("dialog.super_pve_atk_num.buy_num", data));
		};
		App.ProxyMgr.PveProxy.BuySuperPveAttackTimes(superPveLevel, mSelectBuyTimes, callback);

	}

	void OnBtnBuyVipClicked(GameObject obj)
	{
		// The dialog closes before the payment dialog opens.
		View.CloseSelf();
		App.GUIMgr.OpenDialog(GUIDialogId.Payment);
		return;
	}
	#endregion
}
