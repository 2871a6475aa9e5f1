using System.Collections.Generic;

/// <summary>
/// Event dispatcher of a manager. Events are bit flags: a listener added with mask 0 hears every
/// event, any other listener the events that share a bit with its mask.
/// </summary>
public class CallbackToolkit
{
	public delegate void EventCallback(int msg, object sender, params object[] args);

	/// <summary>Masks a listener may give.</summary>
	public enum EventType
	{
		all = 0,
		event0 = 1,
		event1 = 1 << 1,
		event2 = 1 << 2,
		event3 = 1 << 3,
	}

	/// <summary>Why an artifact changed.</summary>
	public enum ReasonId
	{
		LOCK = EventType.event0,
		UPGRADE = EventType.event1,
		LVUP = EventType.event2,
	}

	/// <summary>What the platform SDK reports.</summary>
	public enum CallbackType
	{
		init = EventType.event0,
		login = EventType.event1,
		logout = EventType.event2,
		error = EventType.event3,
	}

	List<KeyValuePair<EventCallback, int>> mListeners = new List<KeyValuePair<EventCallback, int>>();
	Dictionary<IData.OnDataChanged, EventCallback> mDataListeners = new Dictionary<IData.OnDataChanged, EventCallback>();

	public static implicit operator bool(CallbackToolkit toolkit)
	{
		return toolkit != null;
	}

	public void AddEventListener(EventCallback callback, int mask)
	{
		if (callback == null)
			return;
		RemoveEventListener(callback, mask);
		mListeners.Add(new KeyValuePair<EventCallback, int>(callback, mask));
	}

	public void AddEventListener(EventCallback callback, EventType mask)
	{
		AddEventListener(callback, (int)mask);
	}

	public void RemoveEventListener(EventCallback callback, int mask)
	{
		mListeners.RemoveAll(l => l.Key == callback && l.Value == mask);
	}

	public void RemoveEventListener(EventCallback callback, EventType mask)
	{
		RemoveEventListener(callback, (int)mask);
	}

	/// <summary>Lets a data listener hear the events that share a bit with mask.</summary>
	public void AddIDataEventListener(IData.OnDataChanged callback, int mask)
	{
		RemoveIDataEventListener(callback, mask);
		EventCallback listener = (msg, sender, args) => callback(msg, sender);
		mDataListeners[callback] = listener;
		AddEventListener(listener, mask);
	}

	public void RemoveIDataEventListener(IData.OnDataChanged callback, int mask)
	{
		EventCallback listener;
		if (callback != null && mDataListeners.TryGetValue(callback, out listener))
		{
			RemoveEventListener(listener, mask);
			mDataListeners.Remove(callback);
		}
	}

	public void Clear()
	{
		mListeners.Clear();
	}

	/// <summary>
	/// Calls each listener that hears msg, on a snapshot of the list, so listeners may add or remove
	/// listeners while it runs.
	/// </summary>
	public void NotifyEvent(int msg, object sender, params object[] args)
	{
		foreach (KeyValuePair<EventCallback, int> listener in mListeners.ToArray())
		{
			if (listener.Value == 0 || (listener.Value & msg) != 0)
				listener.Key(msg, sender, args);
		}
	}

	public void NotifyCacheEvent(int msg, object sender, params object[] args)
	{
		NotifyEvent(msg, sender, args);
	}
}
