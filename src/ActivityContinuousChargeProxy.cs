/*
 * Exposes the continuous-charge activity to ActivityDataManager through IActivityProxy,
 * registering itself on init. It reads each value from PaymentProxy's continuous-charge info and
 * always shows a countdown.
 */
using System;
using proto_structs;
using UnityEngine;

public class ActivityContinuousChargeProxy : Proxy, IActivityProxy {
	public override void DoInit ()
	{
		ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.ContinuousCharge, this);
	}

	public override void DoDestroy ()
	{
	}

	public bool IsOpen()
	{
		return (bool)App.ProxyMgr.PaymentProxy.GetContinuousChargeInfo("IsValid");
	}

	public bool HasNotify()
	{
		PaymentProxy proxy = App.ProxyMgr.PaymentProxy;
		// The notice needs both an active activity and a reward that can be claimed now.
		bool isvalid = (bool)proxy.GetContinuousChargeInfo("IsValid");
		if (!isvalid)
		{
			return false;
		}
		
		bool canclaimnow = (bool)proxy.GetContinuousChargeInfo("CanClaimRewardNow");
		return canclaimnow;
	}
	
	public ActivityData GetActivityData()
	{
		return new ActivityData(ActivityType.ContinuousCharge)
		{
			icon = "icon_activity_continuouscharge",
			name = DI18n.T("button.consecutive_recharge"),
			subViewID = GUIViewId.ActivityContinuousChargeView,
			checkNew = true
		};
	}
	
	public ulong GetStartTime()
	{
		// StartAt must be boxed as a long, because unboxing straight to ulong would throw, which
		// is why there are two casts.
		return (ulong)((long)App.ProxyMgr.PaymentProxy.GetContinuousChargeInfo("StartAt"));
	}
	
	public bool IsShowCountDown()
	{
		return true;
	}
	
	public int GetRemainingTime()
	{
		// Convert.ToInt32 accepts whatever numeric type RemainingTime is boxed as.
		return Convert.ToInt32(App.ProxyMgr.PaymentProxy.GetContinuousChargeInfo("RemainingTime"));
	}
}
