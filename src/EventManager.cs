/*
 * Queues named events and delivers them later. pushEvent enqueues under a lock on the queue, and
 * update drains the queue one event at a time, calling each listener registered for that name in
 * registration order. An event whose name has no listeners is dropped when it is dequeued.
 */
using System.Collections.Generic;

/// <summary>
/// Events queued from any thread (pushEvent) and handed to their listeners on the main thread, in
/// GRoot's Update.
/// </summary>
public class EventManager
{
    public class EventBase
    {
        public string name;
        public object value;

        public EventBase(string n, object v)
        {
            name = n;
            value = v;
        }
    }

    public delegate void EventListener(EventBase evt);

    static EventManager instance_;
    Dictionary<string, List<EventListener>> listeners = new Dictionary<string, List<EventListener>>();
    Queue<EventBase> events = new Queue<EventBase>();

    public static EventManager Instance
    {
        get
        {
            // The single instance is created on first access.
            if (instance_ == null)
                instance_ = new EventManager();
            return instance_;
        }
    }
    public static EventManager instance { get { return Instance; } }

    public void registEventListener(string name, EventListener listener)
    {
        List<EventListener> list;
        if (!listeners.TryGetValue(name, out list))
        {
            list = new List<EventListener>();
            listeners[name] = list;
        }
        // Registering the same listener twice under one name is ignored, so the listener is called
        // once for each event.
        if (!list.Contains(listener))
            list.Add(listener);
    }

    public void unregistEventListener(string name, EventListener listener)
    {
        List<EventListener> list;
        if (listeners.TryGetValue(name, out list))
            list.Remove(listener);
    }

    public void pushEvent(string name, object value)
    {
        lock (events)
        {
            events.Enqueue(new EventBase(name, value));
        }
    }

    public void update()
    {
        while (true)
        {
            EventBase evt;
            // The lock is held only while dequeueing, so listeners run outside it. An event pushed
            // by a listener is delivered later in the same update call.
            lock (events)
            {
                if (events.Count == 0)
                    return;
                evt = events.Dequeue();
            }
            List<EventListener> list;
            if (listeners.TryGetValue(evt.name, out list))
            {
                // Iterating a copy lets a listener register or unregister during delivery. Such a
                // change takes effect from the next event.
                foreach (EventListener listener in list.ToArray())
                    listener(evt);
            }
        }
    }
}
