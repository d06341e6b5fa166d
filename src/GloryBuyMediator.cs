/*
 * Connects GloryBuyDialog to player data and server requests. On register it initialises the view
 * and wires its callbacks; on open it fills the offers and asks the server for the buy count, and
 * update events reload the grid. Buys go through RequestBuyFeat behind a flag that blocks a second
 * request until the first one answers.
 */
using System;
using proto_structs;
using UnityEngine;

public class GloryBuyMediator : Mediator<GloryBuyDialog>
{
	private bool isBuying;

	public override void OnRegister()
	{
		base.OnRegister();
		base.AddListener(EventId.BuyFeatsTimesUpdate, new EventKit.EventHandler(this.OnBuyFeatsTimesUpdate));
		base.AddListener(EventId.OnEnterNewDay, new EventKit.EventHandler(this.OnEnterNewDay));
		base.AddListener(EventId.CityReceived, new EventKit.EventHandler(this.OnCityRefresh));
		base.View.Init();
		base.View.GotoPayment = new Action(this.GotoPayment);
		base.View.onBuy = new GloryBuyDialog.hdlGloryBug(this.OnGrolyBuy);
	}

	public override void OnOpen(object param)
	{
		// param must be a boxed int holding a GUIDialogId; it becomes the dialog reopened on
		// close.
		base.View.sourceDialog = (GUIDialogId)((int)param);
		base.View.SetData();
		App.ProxyMgr.PlayerProxy.RequestBuyFeatTimes();
	}

	public void OnBuyFeatsTimesUpdate(object param)
	{
		base.View.UpdateAllDate();
	}

	public void OnCityRefresh(object param)
	{
		base.View.UpdateAllDate();
	}

	private void OnEnterNewDay(object param)
	{
		// Only a World new-day result asks the server for the buy count again.
		NewDayResult newDayResult = (NewDayResult)((int)param);
		if (newDayResult == NewDayResult.World)
		{
			App.ProxyMgr.PlayerProxy.RequestBuyFeatTimes();
		}
	}

	private void ResetBuying()
	{
		this.isBuying = false;
	}

	public void OnGrolyBuy(int grade)
	{
		// Clicks made while a request is pending are dropped; both the success and the fail
		// callback clear the flag.
		if (this.isBuying)
		{
			return;
		}
		this.isBuying = true;
		SocketMgr.SuccessCallback success = delegate
		{
			this.ResetBuying();
			base.View.ShowGetResource(grade);
		};
		SocketMgr.FailCallbak fail = delegate
		{
			this.ResetBuying();
		};
		App.ProxyMgr.PlayerProxy.RequestBuyFeat(grade, success, fail);
	}

	public void GotoPayment()
	{
		App.GUIMgr.OpenDialog(GUIDialogId.Payment, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
	}
}
