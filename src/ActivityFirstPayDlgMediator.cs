/*
 * Hosts ActivityFirstPayView inside this dialog's root and removes it before the dialog goes.
 * During FTE the dialog closes itself, and checks again once the subview loads.
 */
using UnityEngine;

public class ActivityFirstPayDlgMediator: Mediator<ActivityFirstPayDialog> {

	private GUIView mView;

	public override void OnOpened ()
	{
		base.OnOpened ();

		if (AppEnv.IsFTE)
			View.CloseSelf();

		App.GUIMgr.AddSubview(View, View.root.gameObject, GUIViewId.ActivityFirstPayView, Vector3.zero, delegate(GUIView obj) {
			mView = obj;
			if (AppEnv.IsFTE)
				View.CloseSelf();
		});
	}

	public override void OnBeforeRemove ()
	{
		base.OnBeforeRemove ();
		App.GUIMgr.RmvAllSubviews(View);
	}
}
