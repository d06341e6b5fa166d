/*
 * Passes the open parameter as a string to PromptErrorDialog; non-strings become null.
 */
using UnityEngine;

public class PromptErrorMediator : Mediator<PromptErrorDialog>
{
    public override void OnOpen(object param)
    {
        var p = param as string;
        View.SetData(p);
    }
}
