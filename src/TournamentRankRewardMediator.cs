/*
 * Passes the reward list received as the open parameter straight to its dialog.
 */
using System.Collections.Generic;
using proto_structs;

public class TournamentRankRewardMediator : Mediator<TournamentRankRewardDialog>
{
	public override void OnOpen(object param)
	{
		var list = param as List<TournamentRankReword>;
		View.SetData(list);
	}
}
