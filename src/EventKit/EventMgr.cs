using System;
using System.Collections.Generic;
using UnityEngine;

namespace EventKit
{
    /// <summary>
    /// Delivers each posted event to the listeners registered for its id, in the order they
    /// registered. An event posted while another is being delivered is queued and delivered after
    /// it (the late events), so a handler never runs inside another handler of this manager.
    /// </summary>
    public class EventMgr
    {
        /// <summary>
        /// Called with every event delivered, before its listeners.
        /// </summary>
        public event Action<EventId, object> PostHandler;

        private Dictionary<EventId, List<IEventListener>> _listeners = new Dictionary<EventId, List<IEventListener>>();
        private Queue<KeyValuePair<EventId, object>> _lateEvents = new Queue<KeyValuePair<EventId, object>>();
        private bool _posting = false;

        public void Register(EventId eventId, IEventListener listener)
        {
            List<IEventListener> list;
            if (!_listeners.TryGetValue(eventId, out list))
            {
                list = new List<IEventListener>();
                _listeners.Add(eventId, list);
            }
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        public void Remove(EventId eventId, IEventListener listener)
        {
            List<IEventListener> list;
            if (_listeners.TryGetValue(eventId, out list))
            {
                list.Remove(listener);
            }
        }

        public void Post(EventId eventId, object param = null)
        {
            _lateEvents.Enqueue(new KeyValuePair<EventId, object>(eventId, param));
            if (_posting)
            {
                return;
            }

            _posting = true;
            try
            {
                PostLateEvents();
            }
            finally
            {
                _posting = false;
            }
        }

        /// <summary>
        /// Calls the global Lua function OnLuaEvent(name, ...) of the game's Lua state, if the
        /// scripts define it.
        /// </summary>
        public void PostLuaEvent(string eventName, params object[] args)
        {
            SLua.LuaState state = LuaGameManager.instance().GetState();
            if (state == null)
            {
                return;
            }
            SLua.LuaFunction func = state.getFunction("OnLuaEvent");
            if (func == null)
            {
                return;
            }

            int count = args == null ? 0 : args.Length;
            object[] callArgs = new object[count + 1];
            callArgs[0] = eventName;
            if (count > 0)
            {
                Array.Copy(args, 0, callArgs, 1, count);
            }
            func.call(callArgs);
        }

        public void ClearAll()
        {
            _listeners.Clear();
            _lateEvents.Clear();
            PostHandler = null;
        }

        private void PostLateEvents()
        {
            while (_lateEvents.Count > 0)
            {
                KeyValuePair<EventId, object> evt = _lateEvents.Dequeue();
                Deliver(evt.Key, evt.Value);
            }
        }

        private void Deliver(EventId eventId, object param)
        {
            Action<EventId, object> handler = PostHandler;
            if (handler != null)
            {
                try
                {
                    handler(eventId, param);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            List<IEventListener> list;
            if (!_listeners.TryGetValue(eventId, out list) || list.Count == 0)
            {
                return;
            }

            // Listeners may register or remove others while the event is delivered; one removed
            // before its turn is skipped.
            IEventListener[] snapshot = list.ToArray();
            foreach (IEventListener listener in snapshot)
            {
                if (!list.Contains(listener))
                {
                    continue;
                }
                try
                {
                    listener.OnEvent(eventId, param);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
