// Messenger: named events with typed listeners, one table shared by all four forms.
using System;
using System.Collections.Generic;

/// <summary>
/// Thrown by Get when a REQUIRE_LISTENER broadcast finds no listener, or when a broadcast's
/// callback type differs from the event's listeners.
/// </summary>
public class BroadcastException : Exception
{
	public BroadcastException(string msg) : base(msg)
	{
	}
}

/// <summary>
/// All four Messenger forms store into this one dictionary, so an event name is bound to a single
/// callback signature whichever form registered it first.
/// </summary>
internal static class MessengerTable
{
	// Locked because finalizers (ObjectiveController) remove listeners from another thread.
	private static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

	public static void Add(string eventType, Delegate listener)
	{
		lock (table)
		{
			Delegate d;
			// The first listener fixes the event's delegate type; a listener of another type
			// throws here instead of reaching Delegate.Combine, which would reject mixed types.
			if (table.TryGetValue(eventType, out d) && d.GetType() != listener.GetType())
			{
				throw new ArgumentException("Listener for " + eventType + " is a " + listener.GetType().Name + ", the event's listeners are " + d.GetType().Name);
			}
			// With no entry yet, d is null and Combine returns the listener itself.
			table[eventType] = Delegate.Combine(d, listener);
		}
	}

	public static void Remove(string eventType, Delegate listener)
	{
		lock (table)
		{
			Delegate d;
			// An unknown event or a listener of another type is ignored without error;
			// Delegate.Remove takes out the last matching occurrence, so a listener added twice
			// needs two removals.
			if (table.TryGetValue(eventType, out d) && d.GetType() == listener.GetType())
			{
				d = Delegate.Remove(d, listener);
				if (d == null)
				{
					// Dropping the emptied entry means a later REQUIRE_LISTENER broadcast throws
					// instead of finding nothing to call.
					table.Remove(eventType);
				}
				else
				{
					table[eventType] = d;
				}
			}
		}
	}

	// Delegates are immutable, so the one returned is a snapshot: adding or removing during the broadcast is safe.
	public static T Get<T>(string eventType, MessengerMode mode) where T : class
	{
		Delegate d;
		lock (table)
		{
			// Only the lookup is locked; the caller invokes the delegate outside the lock, so a
			// listener can add or remove listeners while being called.
			table.TryGetValue(eventType, out d);
		}
		if (d == null)
		{
			if (mode == MessengerMode.REQUIRE_LISTENER)
			{
				throw new BroadcastException("Broadcasting " + eventType + " but no listener is there.");
			}
			return null;
		}
		// The cast fails when the broadcast form differs from the registered one, e.g. listeners
		// added through Messenger<int> and a broadcast through Messenger.
		T t = d as T;
		if (t == null)
		{
			throw new BroadcastException("Broadcasting " + eventType + " as " + typeof(T).Name + ", the event's listeners are " + d.GetType().Name);
		}
		return t;
	}
}

public static class Messenger
{
	public static void AddListener(string eventType, Callback handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	/// <summary>
	/// With the default mode, broadcasting an event nobody listens to throws; any other mode
	/// returns without calling anything.
	/// </summary>
	public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback c = MessengerTable.Get<Callback>(eventType, mode);
		if (c != null)
		{
			// The combined delegate calls each listener in the order added; an exception in one
			// stops those after it.
			c();
		}
	}
}

/// <summary>
/// Shares the table with the other forms, so one event name cannot be used through both Messenger
/// and Messenger&lt;T&gt;.
/// </summary>
public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback<T> c = MessengerTable.Get<Callback<T>>(eventType, mode);
		if (c != null)
		{
			c(arg1);
		}
	}
}

public static class Messenger<T, U>
{
	public static void AddListener(string eventType, Callback<T, U> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback<T, U> c = MessengerTable.Get<Callback<T, U>>(eventType, mode);
		if (c != null)
		{
			c(arg1, arg2);
		}
	}
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerTable.Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerTable.Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
	{
		Callback<T, U, V> c = MessengerTable.Get<Callback<T, U, V>>(eventType, mode);
		if (c != null)
		{
			c(arg1, arg2, arg3);
		}
	}
}
