/*
 * Plain holder of callbacks, a coroutine and uncover conditions passed to a cloud mask cover and
 * uncover sequence.
 */
using System.Collections;
using System.Collections.Generic;

public class CloudMaskArg
{
    public System.Action onStartCover;
    public System.Action onFinishCover;
    public System.Action onStartUncover;
    public System.Action onFinishUncover;
    public IEnumerator underCoverCor;
    public System.Predicate<object> uncoverPredicate;
    public List<EventId> uncoverEventIds = new List<EventId>();
    /// <summary>
    /// Reading gives the first id, or EventId.None when the list is empty; assigning clears every
    /// listed id and keeps only the new one.
    /// </summary>
    public EventId uncoverEventId
    {
        get
        {
            return uncoverEventIds.Count > 0 ? uncoverEventIds[0] : EventId.None;
        }
        set
        {
            uncoverEventIds.Clear();
            uncoverEventIds.Add(value);
        }
    }
}
