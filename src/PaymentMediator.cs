/*
 * Drives the payment dialog. It wires the buy and VIP benefit clicks, refreshes the VIP progress
 * on player updates and reloads the product grid when the payment status or lock state changes.
 * Buys are passed to PaymentProxy.BuyCommodity by commodity id.
 */
using System;

public class PaymentMediator : Mediator<PaymentDialog>
{
	public override void OnRegister()
	{
		base.OnRegister();
		base.View.gridView.hdlBuyBtnClicked = new Action<string>(this.OnBuyBtnClicked);
		base.View.hdlBtnVipBenefitClicked = new Action(this.OnVipBenefitClicked);
		base.AddListener(EventId.PlayerUpdate, new EventKit.EventHandler(this.OnPlayerUpdate));
		base.AddListener(EventId.PaymentStatusUpdate, new EventKit.EventHandler(this.OnPaymentStatusUpdate));
		base.AddListener(EventId.PaymentLockState, new EventKit.EventHandler(this.OnPaymentLockStateUpdate));
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		base.View.Init();
		this.RefreshVIPLevel();
		// The benefit button stays disabled from open until OnOpened, and again from
		// OnBeforeRemove onward.
		base.View.btnBenefit.isEnabled = false;
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	private void RefreshVIPLevel()
	{
		int num = App.ProxyMgr.VIPProxy.VIPLevel();
		ulong exp = App.ProxyMgr.VIPProxy.CurrentExp(App.ProxyMgr.PlayerProxy.player.vipExperience);
		// Below the max level the target is the next level, with its need_recharge_gold; level 3
		// of 10 targets 4. At the max level the target is the same level, with 0 needed.
		int num2 = (num >= App.ProxyMgr.VIPProxy.MaxVIPLevel) ? num : (num + 1);
		int num3 = (num >= App.ProxyMgr.VIPProxy.MaxVIPLevel) ? 0 : GDSKit.vip.GetInstance(num2).need_recharge_gold;
		base.View.SetVipLevel(num, exp, num2, (ulong)((long)num3));
	}

	public override void OnOpened()
	{
		base.OnOpened();
		base.View.btnBenefit.isEnabled = true;
	}

	public override void OnBeforeRemove()
	{
		base.View.btnBenefit.isEnabled = false;
		base.OnBeforeRemove();
	}

	private void OnPlayerUpdate(object param)
	{
		this.RefreshVIPLevel();
	}

	private void OnPaymentStatusUpdate(object param)
	{
		base.View.gridView.Refresh();
	}

	private void OnPaymentLockStateUpdate(object param)
	{
		// Reloading binds every visible item again, so each one re-reads its lock state.
		base.View.gridView.Refresh();
	}

	private void OnBuyBtnClicked(string commodityId)
	{
		App.ProxyMgr.PaymentProxy.BuyCommodity(commodityId);
	}

	private void OnVipBenefitClicked()
	{
		// All dialogs close first; then the event menu is closed and the VIP detail dialog is
		// opened.
		App.GUIMgr.CloseAllDialogs(delegate
		{
			App.GUIMgr.MainChrome.CloseEventMenu(null);
			App.GUIMgr.OpenDialog(GUIDialogId.VIPDetail, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
		});
	}
}
