/*
 * Passes the open parameter to the view as a rule list; any other type arrives as null.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class TournamentRuleMediator : Mediator<TournamentRuleDialog>
{
    public override void OnOpen(object param)
    {
        var list =  param as List<TournamentRules>;
        View.SetData(list);
    }
}
