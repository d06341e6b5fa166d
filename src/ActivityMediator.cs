/*
 * Runs the activity dialog. The heartbeat refreshes the view. Opening initialises it and selects
 * the activity type passed in. Once opened it posts an event to close all submenus, and before
 * removal it disposes the view.
 */
using UnityEngine;

public class ActivityMediator : Mediator<ActivityDialog>
{
	public override void OnRegister ()
	{
		base.OnRegister ();
		AddListener (EventId.HeartBeat, param => View.UpdateView ());
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		View.Init();

        // A null param selects default(ActivityType), the enum's zero value.
        ActivityType curType = param == null ? default(ActivityType) : (ActivityType)param;
        View.SetData(curType);
	}

    public override void OnOpened()
    {
        base.OnOpened();
        App.EventMgr.Post(EventId.CloseAllSubMenus, null);
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
        View.Dispose();
    }
}
