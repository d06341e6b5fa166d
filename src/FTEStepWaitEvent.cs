/*
 * Waits for one event, optionally filtered by a predicate on its parameter, using the base class's
 * wait helpers, then runs an optional callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FTEStepWaitEvent : FTEStepBase
{
    private Action action;
    private EventId actionEventId;
    private Predicate<object> predicator;

    public FTEStepWaitEvent(EventId eventId, Action action = null , Predicate<object> predicator = null)
    {
        this.actionEventId = eventId;
        this.predicator = predicator;
        this.action = action;
    }

    public override IEnumerator Exec()
    {
        // The wait is set up only when Exec starts, not in the constructor.
        SetWaitEventId(actionEventId, predicator);
        yield return WaitEventId();
        if (action != null)
        {
            action();
        }
    }

}
