/*
 * Lets the player pick how many troops of one type and level to dismiss from a stronghold, from 1
 * up to the owned count, with buttons and a slider kept in step. Init stores the troop and
 * territory and resets the count to 1. OnConfirmDismiss opens a double-confirm dialog whose action
 * sends the dismiss request and, on success, closes this dialog and shows a toaster.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class AllianceStrongHoldTroopDismissDialog : GUIDialog
{
	public UILabel lblTitle;

	public UILabel lblCount;

	public UISlider sldCount;

	public UIButton btnMinus;

	public UIButton btnAdd;

	public UILabel tips;

	public UIButton btnCancel;

	public UIButton btnDismiss;

	public UILabel lblCanel;

	public UILabel lblDismiss;

	public UILabel lblDisableTip;

	private string currentTroopName;

	private int currentTroopLevel;

	private long currentCount;

	private long currentMax;

	private AllianceTerritory terrData = null;

	public void Init(TroopVO vo, AllianceTerritory terr)
	{
		this.terrData = terr;
		this.currentTroopName = vo.troopName;
		this.currentTroopLevel = vo.troopLevel;
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("troop_name", App.ProxyMgr.TroopProxy.GetDi18nTroopName(this.currentTroopName, this.currentTroopLevel));
		this.lblTitle.text = DI18n.T("dialog.dismiss.title", dictionary);
		this.tips.text = DI18n.T("dialog.alliance_stronghold.troop_dismiss.no_food");
		this.lblCanel.text = DI18n.T("button.cancel");
		this.lblDismiss.text = DI18n.T("button.dismiss");
		this.currentCount = 1L;
		this.currentMax = (long)vo.ownCount;
		this.UpdateCount();
	}

	/// <summary>
	/// Clamps the count to at least 1, then shows it as a fraction of the maximum on the slider.
	/// Example: count 3 with max 12 sets the slider to 0.25.
	/// </summary>
	public void UpdateCount()
	{
		if (this.currentCount < 1L)
		{
			this.currentCount = 1L;
		}
		this.sldCount.value = (float)this.currentCount * 1f / (float)this.currentMax;
		this.lblCount.text = this.currentCount.ToString();
	}

	public void OnMinusCount()
	{
		this.currentCount -= 1L;
		if (this.currentCount < 1L)
		{
			this.currentCount = 1L;
		}
		this.UpdateCount();
	}

	public void OnAddCount()
	{
		// Upper bound is the owned count stored in Init.
		this.currentCount += 1L;
		if (this.currentCount > this.currentMax)
		{
			this.currentCount = this.currentMax;
		}
		this.UpdateCount();
	}

	/// <summary>
	/// Rounds up when mapping the slider back to a count: max 12 at 0.3 gives 3.6, so 4; at 0 it
	/// gives 0, which UpdateCount raises to 1.
	/// </summary>
	public void OnSliderCountChange()
	{
		this.currentCount = (long)Mathf.Ceil((float)this.currentMax * this.sldCount.value);
		this.UpdateCount();
	}

	public void OnConfirmDismiss()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("troop_num", this.currentCount);
		dictionary.Add("troop_name", App.ProxyMgr.TroopProxy.GetDi18nTroopName(this.currentTroopName, this.currentTroopLevel));
		string strContent = DI18n.T("popup.dismiss.notice", dictionary);
		// The request runs only once the second dialog is confirmed, and it reads the territory
		// id, troop and count at that moment.
		Tupple<string, Action> tupple = new Tupple<string, Action>(strContent, delegate
		{
			App.ProxyMgr.AllianceTerritoryProxy.RequestDisMissStrongHoldUnit(this.terrData.id, this.currentTroopLevel, this.currentTroopName, this.currentCount, new SocketMgr.SuccessCallback(delegate()
			{
				GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest
				{
					dialogId = base.dialogId,
					waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly
				};
				App.GUIMgr.CloseDialog(closeRequest);
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.dissmiss.success"), -1f, false);
			}), null);
		});
		App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, tupple, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
	}
}
