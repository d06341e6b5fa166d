/*
 * Sets up the reward dialog's grid once on register, then on each open passes the reward list
 * parameter to it.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class TournamentScoreRewardMediator : Mediator<TournamentScoreRewardDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        View.Init();
    }

    public override void OnOpen(object param)
    {
        var list =  param as List<Reward>;
        View.SetData(list);
    }

}
