/*
 * Task that finishes as soon as any one of the given events fires. Exec registers the task as a
 * listener for each id and yields one frame at a time until OnEvent sees a listed id, then it
 * unregisters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EventKit;

public class WaitEventTask : Task, IEventListener
{
    List<EventId> eventIds = new List<EventId>();
    bool isFinished = false;

    public WaitEventTask(params EventId[] ids)
    {
        eventIds.AddRange(ids);
    }

    public override IEnumerator Exec()
    {
        RegisterListeners();
        // With no ids passed, nothing can set isFinished, so Exec keeps yielding.
        while (!isFinished)
        {
            yield return null;
        }
        UnregisterListeners();
    }

    void RegisterListeners()
    {
        foreach (var item in eventIds)
        {
            App.EventMgr.Register(item, this);
        }
    }

    void UnregisterListeners()
    {
        foreach (var item in eventIds)
        {
            App.EventMgr.Remove(item, this);
        }
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (this.eventIds.Contains(eventId))
        {
            isFinished = true;
        }
    }
}
