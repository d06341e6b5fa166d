/*
 * Caches the latest MOBILE_BINDING_INFO response and derives the phone-binding state from it,
 * posting MobileBindingUpdate on each response so views refresh. It also registers as the
 * BindPhone activity, which shows a notice until binding is complete and has no countdown. The
 * socket listener is added in DoInit and removed in DoDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using common;

public class BindPhoneProxy : Proxy, IActivityProxy
{
	/// <summary>
	/// Null until the first response arrives; the phone and time getters fall back to empty or zero
	/// in that case.
	/// </summary>
	private proto_structs.RpMobileBinding _bindInfo;
	
	public override void DoInit()
	{
		ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.BindPhone, this);
		RegistNetWorkHandle();
	}

	public override void DoDestroy()
	{
		UnregisterNetWorkHandle();
	}

	private void RegistNetWorkHandle()
	{
		App.SocketMgr.AddListener(ResponseId.MOBILE_BINDING_INFO, OnMobileBindingInfo);
	}

	private void UnregisterNetWorkHandle()
	{
		App.SocketMgr.RmListener(ResponseId.MOBILE_BINDING_INFO, OnMobileBindingInfo);
	}

	public bool IsOpen()
	{
		return !App.ProxyMgr.ApplicationProxy.IsFunctionHidden (FunctionHidden.ActivityBindPhone);
	}

	public bool HasNotify()
	{
		// True for none and validating, and also for a bound record whose expiry has passed.
		return !(GetMobileBindingStatus() == proto_structs.MobileBindingStatus.BINDING_STATUS_BINDED);
	}
	
	public ActivityData GetActivityData()
	{
		return new ActivityData(ActivityType.BindPhone)
		{
			icon = "icon_activity_bindphone",
			name = DI18n.T("button.bind_phone"),
			subViewID = GUIViewId.ActivityBindPhoneView
		};
	}

	public ulong GetStartTime()
	{
		return 0;
	}

	public bool IsShowCountDown()
	{
		return false;
	}

	public int GetRemainingTime()
	{
		return 0;
	}

	public proto_structs.RpMobileBinding GetMobileBindingInfo()
	{
		return _bindInfo;
	}

	private void OnMobileBindingInfo(object param)
	{
		// If the payload is not an RpMobileBinding, as yields null and the cache is cleared, which
		// reads as unbound.
		proto_structs.RpMobileBinding rp = param as proto_structs.RpMobileBinding;
		_bindInfo = rp;
	
		// Notification
		App.EventMgr.Post(EventId.MobileBindingUpdate);
	}

	/// <summary>
	/// Expiry is compared with server time, so a validating or bound record with expireat earlier
	/// than CurrentServerTime counts as none. Any status other than none, validating or bound is
	/// reported as bound.
	/// </summary>
	public proto_structs.MobileBindingStatus GetMobileBindingStatus()
	{
		if (_bindInfo == null || _bindInfo.status == proto_structs.MobileBindingStatus.BINDING_STATUS_NONE)
		{
			return proto_structs.MobileBindingStatus.BINDING_STATUS_NONE;
		}

		if (_bindInfo.status == proto_structs.MobileBindingStatus.BINDING_STATUS_VALIDATING)
		{
			if ((ulong)_bindInfo.expireat < App.ProxyMgr.ApplicationProxy.CurrentServerTime)
			{
				return proto_structs.MobileBindingStatus.BINDING_STATUS_NONE;
			}

			return proto_structs.MobileBindingStatus.BINDING_STATUS_VALIDATING;
		}
		else if (_bindInfo.status == proto_structs.MobileBindingStatus.BINDING_STATUS_BINDED)
		{
			if ((ulong)_bindInfo.expireat < App.ProxyMgr.ApplicationProxy.CurrentServerTime)
			{
				return proto_structs.MobileBindingStatus.BINDING_STATUS_NONE;
			}

			return proto_structs.MobileBindingStatus.BINDING_STATUS_BINDED;
		}

		return proto_structs.MobileBindingStatus.BINDING_STATUS_BINDED;
	}

	public string GetPhoneNumber()
	{
		if (_bindInfo == null)
			return string.Empty;

		return _bindInfo.phoneNumber;
	}

	public string GetMosaicPhoneNumber()
	{
		if (_bindInfo == null)
			return string.Empty;
		
   		string pNumber = _bindInfo.phoneNumber;
   		// Masks four digits after the first three: 12345678901 becomes 123****8901. The number
   		// needs at least seven characters, or Remove throws.
   		string nstr = pNumber.Remove(3, 4);
  		pNumber = nstr.Insert(3, "****"); 
  
 		return pNumber;
	}

	public ulong GetCheckLeftTime()
	{
		if (_bindInfo == null)
			return 0;

		// Remaining validity is expireat minus the current server time, both in the server's time
		// units.
		return (ulong)_bindInfo.expireat - App.ProxyMgr.ApplicationProxy.CurrentServerTime;
	}
}
