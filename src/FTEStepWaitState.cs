/*
 * Polls a caller-supplied check on each resume until it reports the finished state. A value is
 * passed to the check by reference, so the check can keep its own state between polls. The step
 * also passes the parameter of one chosen event to a handler. ReferenceBool wraps a bool in a
 * class so it can be shared and changed by reference.
 */
using UnityEngine;
using System.Collections;
using System;

public class ReferenceBool
{
    public bool value;
    public ReferenceBool(bool value)
    {
        this.value = value;
    }


}
public class FTEStepWaitState<T> : FTEStepBase
{

    public delegate bool IsFinishState(ref T param);

    private IsFinishState checkHdl;
    private T checkParam;

    private EventId responseEventId;
    private Action<object> hdlResponseEvent;

    public FTEStepWaitState(IsFinishState checkFinishHdl, T checkParamDefuatValue = default(T), EventId responseEventId = EventId.None, Action<object> hdlResponseEvent = null)
    {
        this.checkHdl = checkFinishHdl;
        this.checkParam = checkParamDefuatValue;

        this.responseEventId = responseEventId;
        this.hdlResponseEvent = hdlResponseEvent;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);

        if(eventId == this.responseEventId)
        {
            this.hdlResponseEvent(param);
        }
    }

    public override IEnumerator Exec()
    {
        // checkParam starts as the constructor's default and keeps whatever the check writes into
        // it.
        while (!checkHdl(ref this.checkParam))
        {
            yield return null;
        
        }
    }
}
