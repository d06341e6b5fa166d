/*
 * Routes events from App.EventMgr to handlers stored by event id. AddListener keys each handler by
 * the id's integer value and registers this object with the manager. OnEvent looks that key up and
 * invokes the handler with the event's parameter. ClearListener unregisters every stored id and
 * then empties the table.
 */
using System;
using System.Collections.Generic;
using EventKit;

public class GBaseStatus : IEventListener 
{
    private Dictionary<int, EventKit.EventHandler> _router = new Dictionary<int, EventKit.EventHandler>();  

    public GBaseStatus()
    { 
    }

    protected void AddListener(EventId eventId, EventKit.EventHandler handler)
    {
        int key = (int)eventId;
        Utils.AssertNotNull(handler);
        Utils.AssertNotNull(!_router.ContainsKey(key));
        // Dictionary.Add throws on a duplicate key, so each event id holds at most one handler per
        // instance.
        _router.Add(key, handler);
        App.EventMgr.Register(eventId, this);
    }

    protected void ClearListener()
    {
        foreach(KeyValuePair<int, EventKit.EventHandler> item in _router)
        {
            App.EventMgr.Remove((EventId)item.Key, this);
        }
        // Cleared only after the loop, since changing a dictionary during foreach throws.
        _router.Clear();
    }

    public void OnEvent(EventId eventId, object param)
    {
        int key = (int)eventId;
        if(_router.ContainsKey(key))
        {
            _router[key].Invoke(param);
        }
        else
        {
            // An event with no handler is logged rather than thrown.
            DebugLogger.LogError("#Module Got An Event that it didn't interest", DebuggerType.Common);
        }
    }
}
