/*
 * Opens the squad popup by converting its parameter to a squad index.
 */
using System;

public class SquadPopupMediator : Mediator<SquadPopupView>
{
	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		int squad_idx = Convert.ToInt32(param);
		View.Init(squad_idx);
	}
}
