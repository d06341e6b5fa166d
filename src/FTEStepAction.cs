/*
 * Wraps a callback as a step whose Exec runs it once, if one was given, and ends without yielding.
 */
using UnityEngine;
using System.Collections;
using System;

public class FTEStepAction : FTEStepBase
{
    private Action action;

    public FTEStepAction(Action action)
    {
        this.action = action;
    }

    public override IEnumerator Exec()
    {
        if (action != null)
        {
            action();
        }
        yield break;
    }
}
