/*
 * Asks for the battle running at a map tile and keeps the coroutine alive until the request fails,
 * returns data, or a configured event interrupts it. Both server callbacks are wrapped so that
 * whichever of these happens first sets isInterrupted, and any later callback is ignored. The
 * optional event listener is registered in the constructor and removed either when the event fires
 * or in Dispose.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EventKit;

public class FetchBattleTask : Task, IEventListener, IDisposable
{
    public class Arg
    {
        /// <summary>
        /// Values that are not positive, including the default -1, skip the wait before the
        /// request.
        /// </summary>
        public float delay = -1f;

        public EventId interruptedEventId;

        public SocketMgr.FailCallbak onFail;

        public BattleProxy.OnBattleDataCallback onData;

        public int x;

        public int y;
    }
    
    private bool isInterrupted;

    private bool isRegistered;

    private Arg arg;

    public FetchBattleTask(Arg arg)
    {
        this.arg = arg;

        Utils.AssertNotNull(App.EventMgr);
        // An id of 0 means there is no interrupting event, so nothing is registered.
        if (arg.interruptedEventId != 0)
        {
            App.EventMgr.Register(arg.interruptedEventId, this);
            isRegistered = true;
        }
    }

    public override IEnumerator Exec()
    {
        SocketMgr.FailCallbak onFailWrapper = delegate ()
        {
            if (isInterrupted)
            {
                return;
            }

            if (arg.onFail != null)
            {
                arg.onFail();
            }
            isInterrupted = true;
        };

        BattleProxy.OnBattleDataCallback onDataWrapper = delegate (proto_structs.RpBattleInfo bi)
        {
            if (isInterrupted)
            {
                return;
            }

            if(arg.onData != null)
            {
                arg.onData(bi);
            }
            isInterrupted = true;
        };

        if (arg.delay > 0f)
        {
            yield return new UnityEngine.WaitForSeconds(arg.delay);
        }

        App.ProxyMgr.BattleProxy.GetBattleRunningAtTile(arg.x, arg.y, onFailWrapper
                                                                            , onDataWrapper
                                                                            , false);

        // After an event has interrupted the task, the wrappers return early, so arg.onFail and
        // arg.onData are never called for that request.
        while (!isInterrupted)
        {
            yield return null;
        }
    }

    public void Dispose()
    {
        if (isRegistered)
        {
            App.EventMgr.Remove(arg.interruptedEventId, this);
        }
    }

    public void OnEvent(EventId eventId, System.Object param)
    {
        Utils.Assert(isRegistered && (eventId == arg.interruptedEventId));
        isInterrupted = true;
        App.EventMgr.Remove(arg.interruptedEventId, this);
        isRegistered = false;
    }
}
