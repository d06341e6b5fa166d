/*
 * Event-routing base behaviour: each module keeps one handler per EventId and registers itself
 * with App.EventMgr for that id. OnEvent then dispatches an incoming event to its stored handler.
 * OnRemove unregisters every id once and discards the table, and the finalizer logs modules that
 * were never removed.
 */
using System.Collections.Generic;
using EventKit;
using UnityEngine;

/// <summary>
/// Module的基类，由各系统继承实现
/// </summary>
public class Module : MonoBehaviour, IEventListener {

    /// <summary>
    /// Makes OnRemove run ClearListener only once; the finalizer reads it to report modules that
    /// were never removed.
    /// </summary>
    private bool _removed = false;

    private Dictionary<EventId, EventHandler> _router = new Dictionary<EventId, EventHandler>();

    public virtual void OnRegister()
    {
                
    }

    protected void AddListener(EventId eventId, EventHandler handler) {
        Utils.AssertNotNull(handler);
        // Only one handler per event id is allowed, so a second add is logged and ignored, and the
        // first handler stays in place.
        if (_router.ContainsKey(eventId)) {
            DebugLogger.LogError("#Module Should Not Add Two Listener for One Event", DebuggerType.Common);
            return;
        }
        _router.Add(eventId, handler);
        App.EventMgr.Register(eventId, this);
    }

    protected void RmListener(EventId eventId) {
        if (!_router.ContainsKey(eventId)) {
            DebugLogger.LogError("#Module Rm a Listener that didn't Add", DebuggerType.Common);
            return;
        }
        _router.Remove(eventId);
        App.EventMgr.Remove(eventId, this);
    }

    protected bool HasListener(EventId eventId) {
        return _router.ContainsKey(eventId);
    }

    /// <summary>
    /// Sets the table to null afterwards, so any later listener call on this module has no table to
    /// use.
    /// </summary>
    protected void ClearListener() {
        if (_router != null) {
            foreach (var kv in _router) {
                App.EventMgr.Remove(kv.Key, this);
            }
            _router.Clear();
            _router = null;
        }
    }

    public virtual void OnEvent(EventId eventId, object param) {
        // Events for ids with no stored handler are logged as errors instead of throwing.
        if (_router.ContainsKey(eventId)) {
            _router[eventId](param);
        }
        else {
            DebugLogger.LogError("#Module Got An Event that it didn't interest", DebuggerType.Common);
        }
    }

    public virtual void OnRemove()
    {
        if (!_removed)
        {
            _removed = true;
            ClearListener();
        }
    }

    ~Module()
    {
        if (!_removed)
        {
            DebugLogger.LogError(this.GetType() + " didn't remove before destruct!!!", DebuggerType.Common);
        }
    }
}
