/*
 * Opens the rank reward dialog by casting the open parameter to a list of BorderRankAward and
 * passing it to the view's SetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampWarRankRewardMediator : Mediator<CampWarRankRewardDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        List<BorderRankAward> ranks = (List<BorderRankAward>)param;

        View.SetData(ranks);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
