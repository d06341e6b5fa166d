/*
 * Mediator for the daily activity menu; it registers the menu's name label as an FTE trigger once
 * FTE is initialized.
 */
using UnityEngine;

public class DailyActivityMenuMediator : Mediator<DailyActivityMenu>
{
	public override void OnRegister ()
	{
		base.OnRegister ();

		AddListener (EventId.FTEInited, OnFTEInit);
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
	}

	private void OnFTEInit (object param)
	{
		FTEMask.AddTrigger ("TopLeftMenuDailyQuest", View.nameLb.gameObject, -1);
	}
}
