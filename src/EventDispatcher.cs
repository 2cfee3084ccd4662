using System;
using System.Collections.Generic;

/// <summary>
/// Listeners by event type. A listener is added once per type; each dispatch calls the listeners
/// registered when it began, in the order they were added, so a listener may add or remove
/// listeners (itself included) while it is being called.
/// </summary>
public class EventDispatcher
{
    private Dictionary<string, List<Action<BaseEvent>>> listeners = new Dictionary<string, List<Action<BaseEvent>>>();

    public EventDispatcher()
    {
    }

    public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        if (type == null || listener == null)
        {
            return;
        }
        List<Action<BaseEvent>> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<Action<BaseEvent>>();
            listeners.Add(type, list);
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        List<Action<BaseEvent>> list;
        if (type != null && listeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
            if (list.Count == 0)
            {
                listeners.Remove(type);
            }
        }
    }

    public bool HasEventListener(string type)
    {
        return type != null && listeners.ContainsKey(type);
    }

    public void RemoveAllEventListener()
    {
        listeners.Clear();
    }

    public void RemoveAllEventListener(string type)
    {
        if (type != null)
        {
            listeners.Remove(type);
        }
    }

    public void DispatchEvent(BaseEvent evt)
    {
        List<Action<BaseEvent>> list;
        if (evt == null || evt.Type == null || !listeners.TryGetValue(evt.Type, out list))
        {
            return;
        }
        Action<BaseEvent>[] handlers = list.ToArray();
        for (int i = 0; i < handlers.Length; i++)
        {
            handlers[i](evt);
        }
    }
}
