/*
 * Mediates the phone-binding activity view by wiring its get-code and bind callbacks to handlers.
 * Each handler checks the typed phone number, and the typed code when binding, before sending an
 * SMS or bind request over the socket. Binding updates and heartbeats both just refresh the view.
 */
using UnityEngine;
using common;
using System.Text.RegularExpressions;

public class ActivityBindPhoneMediator : Mediator<ActivityBindPhoneView>
{
	public override void OnRegister()
	{
		base.OnRegister();
		// BindPhoneProxy posts MobileBindingUpdate each time it caches a new binding response, so
		// the view redraws with the fresh status.
		AddListener(EventId.MobileBindingUpdate, OnMobileBindingUpdate);
		// Refreshing on each heartbeat lets the expiry-based status from BindPhoneProxy change on
		// screen without a new server response.
		AddListener(EventId.HeartBeat, HeartBeat);
		View.GetCode = HdlGetCode;
		View.BindPhone = HdlBindPhone;
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		View.InitStatic();
		View.InitView();
	}

	public override void OnBeforeRemove()
	{
		View.Dispose();
		base.OnBeforeRemove();
	}

	private void OnMobileBindingUpdate(object param)
	{
		View.RefreshView();
	}

	private void HeartBeat(object param)
	{
		View.RefreshView();
	}

	private void HdlGetCode()
	{
		string phone = View.phone.value;
		if (!IsMobilePhone(phone))
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.wrong_phone_number"));
			return;
		}

		// A request is built only after the number passes the check, so malformed input never
		// reaches the server.
		proto_structs.RqSendSMS rq = RequestVO.Create<proto_structs.RqSendSMS>();
		rq.phoneNumber = phone;
		App.SocketMgr.SendProto(RequestId.H_POST_SEND_VALIDATION_SMS, rq.rqData.seqNum, rq, true);
	}

	private void HdlBindPhone()
	{
		string phone = View.phone.value;
		if (!IsMobilePhone(phone))
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.wrong_phone_number"));
			return;
		}

		string code = View.code.value;
		if (!IscheckCode(code))
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.wrong_identify_code"));
			return;
		}

		proto_structs.RqValidateMobile rq = RequestVO.Create<proto_structs.RqValidateMobile>();
		rq.phoneNumber = phone;
		rq.checkCode = code;
		// This runs only on a successful bind reply, and the 50 gold it shows is a fixed
		// client-side amount, not read from the response.
		SocketMgr.SuccessCallback successCalllback = delegate()
		{
			MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
			info.title = DI18n.T("toaster.claim_bing_phone_reward");
			info.goldReward = 50;
			App.GUIMgr.ShowToaster(info);
		};
		App.SocketMgr.SendProto(RequestId.H_POST_BIND_MOBILE, rq.rqData.seqNum, rq, true, successCalllback);
	}

	private bool IsMobilePhone(string phone)
	{
		// Eleven digits starting with 1: 12345678901 matches, while 1234567890, with ten digits,
		// does not.
		string pattern = @"^[1]\d{10}$";
		return Regex.IsMatch(phone, pattern);
	}

	private bool IscheckCode(string code)
	{
		// Exactly four digits: 0427 passes, but 427 and 04271 fail.
		string pattern = @"^\d{4}$";
		return Regex.IsMatch(code, pattern);
	}
}
