/*
 * Drives the continuous-charge activity view from PaymentProxy's string-keyed
 * GetContinuousChargeInfo queries. The view is initialised once, on open or on the first update
 * event, whichever comes first. After that the list is rebuilt with one entry per activity day. A
 * claim for a day, or for day 0 as the special reward, is rechecked before
 * AskClaimContinuousReward is sent, and the callback refreshes the view and shows reward toasters.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using proto_structs;

public class ActivityContinuousChargeMediator : Mediator<ActivityContinuousChargeView>
{
	/// <summary>
	/// Guards ProcInit so View.Init and the callback wiring happen once, even though both OnOpen
	/// and the update event call it.
	/// </summary>
	private bool mIsInit;

	public override void OnRegister ()
	{
		base.OnRegister ();

		// An update event can arrive before OnOpen, so this path also runs ProcInit before
		// touching the view.
		AddListener (EventId.ActivityContinuousChargeUpdate, delegate(object param) {
			ProcInit();
			UpdateUI();
		});
	}

	private void ProcInit()
	{
		if (!mIsInit)
		{
			View.Init();
			View.ChargeList.DataAssignFunc = OnAssignItem;
			View.SpecialClkFunc = OnClaimSpecialClicked;
			mIsInit = true;
		}
	}

	public override void OnOpen (object param)
	{
		ProcInit();
		UpdateUI();
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
	}

	private void OnAssignItem(GameObject listitem, object data)
	{
		// data is a boxed day number from UpdateUI's array, so the unboxing cast to int matches
		// its type.
		int itemday = (int)data;
		ActivityContinuousChargeListItem chargeitem = listitem.GetComponent<ActivityContinuousChargeListItem>();
		chargeitem.SetData(itemday);
		chargeitem.ClaimBtnClickFunc = OnClaimBtnClicked;
	}

	private void UpdateUI()
	{
		PaymentProxy proxy = App.ProxyMgr.PaymentProxy;
		int rewardCount = (int)proxy.GetContinuousChargeInfo("ActivityTotalDay");	
		// Days are 1-based: an ActivityTotalDay of 3 yields {1, 2, 3}, and 0 yields an empty list.
		object[] dayarray = new object[rewardCount];
		for (int i = 0; i < rewardCount; i++)
		{
			dayarray[i] = i+1;
		}
		View.ChargeList.DataArray = dayarray;
		View.UpdateUI();
	}

	private void OnClaimBtnClicked(int day)
	{
		PaymentProxy proxy = App.ProxyMgr.PaymentProxy;
		string claimstate = (string)proxy.GetContinuousChargeInfo("GetClaimStateByDay", day);
		// Only CanClaim and NeedCharge act here; any other state, such as Claimed, ignores the
		// click.
		if (claimstate == "CanClaim")
		{
			AskClaim(day);
		}
		else if (claimstate == "NeedCharge")
		{
			// open charge dlg
			App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog);
			App.GUIMgr.OpenDialog(GUIDialogId.Payment, null);
		}
	}

	private void OnClaimSpecialClicked()
	{
		PaymentProxy proxy = App.ProxyMgr.PaymentProxy;
		// Day 0 is the key this mediator uses for the special reward, both here and in the collect
		// callback.
		string claimstate = (string)proxy.GetContinuousChargeInfo("GetClaimStateByDay", 0);
		Reward[] rewards = (Reward[])proxy.GetContinuousChargeInfo("GetRewardListByDay", 0);
		CommonRewardOpenParam param = new CommonRewardOpenParam();

		// Any state other than CanClaim and Claimed is shown as CantClaim in the collect dialog.
		if (claimstate == "CanClaim")
		{
			param.ClaimState = "CanClaim";
		}
		else if (claimstate == "Claimed")
		{
			param.ClaimState = "Claimed";
		}
		else
		{
			param.ClaimState = "CantClaim";
		}

		param.mRewardList = rewards;
		param.OnCollectFunc = delegate()
		{
			AskClaim(0);
		};

		App.GUIMgr.OpenDialog(GUIDialogId.CommonCollect, param, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}

	private void AskClaim(int day)
	{
		PaymentProxy proxy = App.ProxyMgr.PaymentProxy;
		// Validity and state are read again because the dialog's collect callback may run after
		// the activity ended or the reward was taken.
		bool isvalid = (bool)proxy.GetContinuousChargeInfo("IsValid");
		if (!isvalid)
		{
			return;
		}
		string claimstate = (string)proxy.GetContinuousChargeInfo("GetClaimStateByDay", day);
		if (claimstate != "CanClaim")
		{
			return;
		}

		// The callback refreshes the view and reapplies the list grid so each item's claim state
		// redraws.
		proxy.AskClaimContinuousReward(day,delegate() {
			View.UpdateUI();
			View.ChargeList.ApplyGrid(true);

			// Show Toaster
			MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
			info.title = DI18n.T("toaster.claim_login_reward");
			string generalValue = string.Empty;
			DropItemVO[] dropItems = (DropItemVO[])proxy.GetContinuousChargeInfo("GetRewardListByDay_DropVO", day);
			for (int i = 0; i < dropItems.Length; ++i)
			{
				DropItemVO itemVO = dropItems[i];
				// If several drops are generals, only the last one's name gets its own toaster.
				if (itemVO.mDropType == DropItemVO.DropType.GENERAL)
					generalValue = itemVO.mGeneralInfo.name;
			}
			info.dropVOs.AddRange(dropItems);
			App.GUIMgr.ShowToaster(info, false);

			if (!string.IsNullOrEmpty(generalValue))
				App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(generalValue));
		});
	}
}
