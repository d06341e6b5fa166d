/*
 * Base class for guided-tutorial steps: a runner drives Exec as a coroutine and forwards events to
 * OnEvent. A subclass calls SetWaitEventId for one or more ids, then yields WaitEventId. That wait
 * returns only once every registered id has arrived with a param the predicate accepts, or once
 * StopSelf has been called.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FTEStepBase
{
    private bool gotWaitedEventId = false;
    private bool isStoped = false;

    private List<EventId> waitedEventIds = new List<EventId>();

    private Predicate<object> predicator = (obj) => { return true; };

    public FTEStepBase()
    {
    }

    public virtual IEnumerator Exec()
    {
        yield break;
    }

    public virtual void OnEvent(EventId eventId, object param)
    {
        // A single predicate covers all waited ids; passing null to SetWaitEventId keeps the
        // previous one, which starts as accept-all.
        if (this.waitedEventIds.Contains(eventId) && this.predicator(param))
        {
            this.waitedEventIds.Remove(eventId);
            if (this.waitedEventIds.Count == 0)
            {
                this.gotWaitedEventId = true;
            }
        }
    }

    protected void SetWaitEventId(EventId waitedEventId, Predicate<object> predicator = null)
    {
        this.waitedEventIds.Add(waitedEventId);
        if (predicator != null)
        {
            this.predicator = predicator;
        }
        this.gotWaitedEventId = false;
    }

    protected IEnumerator WaitEventId()
    {
        while(!this.gotWaitedEventId && !this.isStoped)
        {   
            yield return null;
        }
    }

    public void StopSelf()
    {
        this.isStoped = true;
    }

}
