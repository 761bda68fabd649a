// Stands in for uniSWF's event classes (pumpkin.events): string-keyed events and a dispatcher that
// calls its listeners in the order they were added (a listener added twice runs twice).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.events
{
    public class CEvent
    {
        public const string ENTER_FRAME = "enterFrame";
        public const string COMPLETE = "complete";

        public string type;
        public object target;

        public CEvent(string type)
        {
            this.type = type;
        }
    }

    public class ErrorEvent : CEvent
    {
        public const string ERROR = "error";

        public ErrorEvent(string type) : base(type) { }
    }

    public class EventDispatcher
    {
        public delegate void EventCallback(CEvent e);

        private Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

        public void addEventListener(string type, EventCallback listener)
        {
            List<EventCallback> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventCallback>();
                listeners[type] = list;
            }
            list.Add(listener);
        }

        public void removeEventListener(string type, EventCallback listener)
        {
            List<EventCallback> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(listener);
            }
        }

        public void dispatchEvent(CEvent e)
        {
            List<EventCallback> list;
            if (!listeners.TryGetValue(e.type, out list) || list.Count == 0)
            {
                return;
            }
            e.target = this;
            // A listener may remove itself or add others while the event runs.
            foreach (EventCallback cb in list.ToArray())
            {
                try
                {
                    cb(e);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex);
                }
            }
        }
    }
}
