/*
 * Connects the dismiss dialog's buttons, slider and long-press handlers to its count methods, and
 * on open unpacks a list holding a TroopVO and then an AllianceTerritory to initialize the view.
 * Every handler only forwards to the view.
 */
using System.Collections.Generic;
using proto_structs;

public class AllianceStrongHoldTroopDismissMediator : Mediator<AllianceStrongHoldTroopDismissDialog>
{
	public override void OnRegister()
	{
		base.OnRegister();
		EventDelegate.Add(base.View.btnAdd.onClick, new EventDelegate.Callback(this.OnClickAdd));
		EventDelegate.Add(base.View.btnMinus.onClick, new EventDelegate.Callback(this.OnClickMinus));
		EventDelegate.Add(base.View.btnCancel.onClick, new EventDelegate.Callback(this.OnClickCancel));
		EventDelegate.Add(base.View.btnDismiss.onClick, new EventDelegate.Callback(this.OnClickDismiss));
		EventDelegate.Add(base.View.sldCount.onChange, new EventDelegate.Callback(this.OnSliderChange));
		base.View.btnAdd.GetComponent<UILongPressButton>().OnLongPress = new UILongPressButton.OnLongPressHandler(this.OnLongClickAdd);
		base.View.btnMinus.GetComponent<UILongPressButton>().OnLongPress = new UILongPressButton.OnLongPressHandler(this.OnLongClickMinus);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		// param must be a List whose first item is the troop and second the territory.
		List<object> list = param as List<object>;
		TroopVO vo = list[0] as TroopVO;
		AllianceTerritory terr = list[1] as AllianceTerritory;
		base.View.Init(vo, terr);
	}

	public void OnClickAdd()
	{
		base.View.OnAddCount();
	}

	public void OnClickMinus()
	{
		base.View.OnMinusCount();
	}

	/// <summary>
	/// Each long-press callback with isPressed true adds one step; a false call does nothing.
	/// </summary>
	public void OnLongClickAdd(bool isPressed)
	{
		if (isPressed)
		{
			base.View.OnAddCount();
		}
	}

	public void OnLongClickMinus(bool isPressed)
	{
		if (isPressed)
		{
			base.View.OnMinusCount();
		}
	}

	public void OnClickCancel()
	{
		// Cancel closes the dialog without sending any request.
		base.View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
	}

	public void OnClickDismiss()
	{
		base.View.OnConfirmDismiss();
	}

	public void OnSliderChange()
	{
		base.View.OnSliderCountChange();
	}
}
