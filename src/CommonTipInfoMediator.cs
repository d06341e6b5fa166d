/*
 * Picks which CommonTipInfoDialog.SetData overload to call from the runtime type of the open
 * parameter.
 */
using UnityEngine;

public class CommonTipInfoMediator : Mediator<CommonTipInfoDialog>
{
    public override void OnOpen(object param)
    {
        if (param is Tupple<string, System.Action>)
        {
            var p = param as Tupple<string, System.Action>;
            View.SetData(p.Item1, p.Item2);
        }
        else if (param is Tupple<string, string, System.Action>)
        {
            var p = param as Tupple<string, string, System.Action>;
            View.SetData(p.Item1, p.Item2, p.Item3);
        }
        else
        {
            // Any other parameter is cast with as, so a non-string arrives as null text.
            var p = param as string;
            View.SetData(p);
        }
    }
}
