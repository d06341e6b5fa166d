/*
 * Routes the open parameter to a ConfirmationDialog.SetData overload by type: a two-item tuple, a
 * three-item tuple, or otherwise a string.
 */
using UnityEngine;

public class ConfirmationMediator : Mediator<ConfirmationDialog>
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
            // A parameter of any other type becomes null here.
            var p = param as string;
            View.SetData(p);
        }
    }
}
