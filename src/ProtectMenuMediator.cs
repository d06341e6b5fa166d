/*
 * Shows the city's protection countdown. UpdateView runs on open and on every update tick until
 * removal.
 */
using UnityEngine;
using System;

public class ProtectMenuMediator : Mediator<ProtectMenu>
{
	public override void OnOpen (object param)
	{
		base.OnOpen(param);
		UpdateView();
		App.UpdateMgr.AddUpdate(UpdateView);
	}

	public override void OnRemove ()
	{
		// Unregistered before base removal so the tick stops calling into a removed view.
		App.UpdateMgr.RmvUpdate(UpdateView);
		base.OnRemove();
	}

	void UpdateView()
	{
		if (View.isHidden)
		{
			Utils.SetActive(View.gameObject, false);
			return;
		}
		long curServerTime = Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
		long protectUntil = App.ProxyMgr.CityProxy.city.defenseUntil;		
		// At or past defenseUntil, the view hides.
		if (protectUntil > curServerTime)
		{
			Utils.SetActive(View.gameObject, true);
			View.SetTime(Convert.ToInt32(protectUntil - curServerTime));
		}
		else
		{
			Utils.SetActive(View.gameObject, false);
		}
	}
}
