/*
 * Opens the troop list dialog from one of two parameter lists: a transition type plus a unit list
 * from a log entry, which puts the view in log mode, or a unit list alone. Init runs before
 * SetData so the list view delegates exist when the data is loaded.
 */
using System.Collections.Generic;
using proto_structs;

public class AllianceStrongHoldTroopMediator : Mediator<AllianceStrongHoldTroopDialog>
{
	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		base.View.Init();
		List<object> list = param as List<object>;
		if (list.Count == 2)
		{
			AllianceStrongHoldTroopTransitionType operType = (AllianceStrongHoldTroopTransitionType)((int)list[0]);
			RpUnitList troopInfo = list[1] as RpUnitList;
			base.View.isFromLogDialog = true;
			base.View.transType = operType;
			base.View.SetData(troopInfo);
		}
		else if (list.Count == 1)
		{
			RpUnitList troopInfo2 = list[0] as RpUnitList;
			base.View.SetData(troopInfo2);
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}
}
