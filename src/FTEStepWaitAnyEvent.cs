/*
 * Waits until any one of a set of events arrives, then runs an optional callback. OnEvent only
 * sets a flag, and Exec checks that flag each time it resumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class FTEStepWaitAnyEvent : FTEStepBase
{
    private Action action;
    private List<EventId> actionEventIds;
    /// <summary>
    /// Never reset, so once any listed event has arrived, a later Exec ends at once.
    /// </summary>
    private bool gotAnyActionEvent = false;

    public FTEStepWaitAnyEvent(IEnumerable<EventId> eventIds,Action action = null)
    {
        // Copies the given ids into a list the step owns.
        this.actionEventIds = new List<EventId>();
        this.actionEventIds.AddRange(eventIds);
        this.action = action;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);

        if (actionEventIds != null && this.actionEventIds.Contains(eventId))
        {
            this.gotAnyActionEvent = true;
        }
    }

    public override IEnumerator Exec()
    {
        while (!gotAnyActionEvent)
        {
            yield return null;
        }

        // Runs during the resume that first sees the flag, not inside OnEvent.
        if (action != null)
        {
            action();
        }
    }

}
