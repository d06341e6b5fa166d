/*
 * Runs a dialog for dismissing units of one troop type and level, keeping the count between 1 and
 * the maximum that can be dismissed and showing the food refund for it. The mediator forwards
 * button, long-press and slider events to the dialog. Its OnOpen must call Init first, because
 * every handler relies on the name, level and maximum stored there. Confirming opens a
 * double-confirm dialog, and only from there is the dismissal request sent, whose callback closes
 * this dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TroopDismissDialog : GUIDialog
{
	public UILabel lblTitle;
	
	// count
	public UILabel lblCount;
	public UISlider sldCount;
	public UIButton btnMinus;
	public UIButton btnAdd;

	// tips
	public UILabel tips;
	public UILabel lblResourceCount;

	// button
	public UIButton btnCancel;
	public UIButton btnDismiss; 

	public UILabel lblCanel;
	public UILabel lblDismiss;

	private string currentTroopName;
	private int currentTroopLevel;
	/// <summary>
	/// Chosen amount: the handlers keep it at 1 or more, and OnAddCount keeps it at currentMax or
	/// less.
	/// </summary>
	private long currentCount;
	private long currentMax;


	public void Init(string troopName, int level)
	{
		currentTroopName = troopName;
		currentTroopLevel = level;

		var dic = new Dictionary<string, object>();
		dic.Add ("troop_name", App.ProxyMgr.TroopProxy.GetDi18nTroopName(currentTroopName, currentTroopLevel));
		lblTitle.text = DI18n.T ("dialog.dismiss.title", dic);

		tips.text = DI18n.T ("dialog.dismiss.compensation");
		lblCanel.text = DI18n.T ("button.cancel");
		lblDismiss.text = DI18n.T ("button.dismiss");

		currentCount = 1;
		currentMax = (long)App.ProxyMgr.TroopProxy.GetMaxCanDismissTroopCount (currentTroopName, currentTroopLevel);
		UpdateCount ();
	}

	// for external using
	public void UpdateCount()
	{
		// Raises any count below 1, such as 0 from the slider, before the slider, count label and
		// refund label are refreshed.
		if (currentCount < 1) 
		{
			currentCount = 1;
		}
		// The slider position is the fraction of the maximum, e.g. 3 of 12 gives 0.25.
		sldCount.value = currentCount * 1.0f / currentMax;
		lblCount.text = currentCount.ToString ();
		lblResourceCount.text = App.ProxyMgr.TroopProxy.GetDismissFood (currentTroopName, currentTroopLevel, (int)currentCount).ToString ();
	}

	public void OnMinusCount()
	{
		currentCount--;
		if (currentCount < 1) 
		{
			currentCount = 1;
		}
		UpdateCount ();
	}

	public void OnAddCount()
	{
		currentCount++;
		if (currentCount > currentMax) 
		{
			currentCount = currentMax;
		}
		UpdateCount ();
	}

	public void OnSliderCountChange()
	{
		// Rounds up, so with a maximum of 10 a slider value of 0.25 gives Ceil(2.5) = 3.
		currentCount = (long)Mathf.Ceil (currentMax * sldCount.value);
		UpdateCount ();
	}
		
	public void OnConfirmDismiss()
	{
		var dic = new Dictionary<string, object>();
		dic.Add ("troop_num", currentCount);
		dic.Add ("troop_name", App.ProxyMgr.TroopProxy.GetDi18nTroopName(currentTroopName, currentTroopLevel));
		var doubleConfirmDesc = DI18n.T ("popup.dismiss.notice", dic);

		// This delegate runs only if the double-confirm dialog invokes it. It reads the count and
		// troop fields at that moment, and the inner callback closes this dialog and shows a
		// toaster.
		var param = new Tupple<string, Action> (doubleConfirmDesc, delegate
		{
			App.ProxyMgr.TroopProxy.DismissUnit(currentTroopName, currentTroopLevel, (ulong)currentCount, delegate
			{
				GUIMgr.GUIDialogCloseRequest requestParam = new GUIMgr.GUIDialogCloseRequest();
				requestParam.dialogId = this.dialogId;
				requestParam.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
				App.GUIMgr.CloseDialog(requestParam);

				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.dissmiss.success"));
			});
		});
		App.GUIMgr.OpenDialog (GUIDialogId.DoubleConfirm, param);
	}
}

public class TroopDismissMediator : Mediator<TroopDismissDialog>
{
	public override void OnRegister ()
	{
		base.OnRegister();

		EventDelegate.Add(View.btnAdd.onClick, OnClickAdd);
		EventDelegate.Add(View.btnMinus.onClick, OnClickMinus);
		EventDelegate.Add(View.btnCancel.onClick, OnClickCancel);
		EventDelegate.Add(View.btnDismiss.onClick, OnClickDismiss);
		EventDelegate.Add(View.sldCount.onChange, OnSliderChange);

		View.btnAdd.GetComponent<UILongPressButton> ().OnLongPress = OnLongClickAdd;
		View.btnMinus.GetComponent<UILongPressButton> ().OnLongPress = OnLongClickMinus;
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		// Expects a list holding the troop name and then the level as integer text; int.Parse
		// throws on any other text.
		var paramList = param as List<string>;
		var name = paramList [0];
		var level = int.Parse (paramList [1]);
		View.Init (name,level);
	}
		
	public void OnClickAdd()
	{
		View.OnAddCount ();
	}

	public void OnClickMinus()
	{
		View.OnMinusCount ();
	}

	/// <summary>
	/// Steps once per call with true; calls with false are ignored.
	/// </summary>
	public void OnLongClickAdd(bool isPressed)
	{
		if (isPressed) 
		{
			View.OnAddCount ();
		}
	}

	public void OnLongClickMinus(bool isPressed)
	{
		if (isPressed) 
		{
			View.OnMinusCount ();
		}
	}

	public void OnClickCancel()
	{
		View.CloseSelf (GUIMgr.GUIDialogWaitOption.IfFailIgnore);
	}

	public void OnClickDismiss ()
	{
		View.OnConfirmDismiss ();
	}

	public void OnSliderChange()
	{
		View.OnSliderCountChange ();
	}
}
