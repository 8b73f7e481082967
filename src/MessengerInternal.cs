/*
 * Keeps one static table from event name to the delegate holding that event's listeners, and
 * checks each add, remove and broadcast against it. A name gets a null entry on its first add, and
 * a listener whose delegate type differs from the stored one is refused. The entry is dropped once
 * a removal leaves it null, and a broadcast to a name with no entry fails only in REQUIRE_LISTENER
 * mode.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The table and the checks shared by every Messenger arity.
/// </summary>
static public class MessengerInternal
{
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	static public void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
	{
		if(!eventTable.ContainsKey(eventType))
		{
			// A null value means the name is known but holds no listener, so the type check below
			// lets any type in.
			eventTable.Add(eventType, null);
		}
		Delegate d = eventTable[eventType];
		if(d != null && d.GetType() != listenerBeingAdded.GetType())
		{
			throw new ListenerException(string.Format("Listener of type {0} can't be added to event {1}, which holds listeners of type {2}", listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
		}
	}

	static public void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
	{
		Delegate d;
		if(!eventTable.TryGetValue(eventType, out d))
		{
			throw new ListenerException(string.Format("Event {0} has no listeners to remove", eventType));
		}
		if(d != null && d.GetType() != listenerBeingRemoved.GetType())
		{
			throw new ListenerException(string.Format("Listener of type {0} can't be removed from event {1}, which holds listeners of type {2}", listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
		}
	}

	static public void OnListenerRemoved(string eventType)
	{
		// Indexing throws KeyNotFoundException for an unknown name, but OnListenerRemoving has
		// already thrown in that case.
		if(eventTable[eventType] == null)
		{
			eventTable.Remove(eventType);
		}
	}

	static public void OnBroadcasting(string eventType, MessengerMode mode)
	{
		if(mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
		{
			throw new BroadcastException(string.Format("Event {0} was broadcast with no listener", eventType));
		}
	}

	static public BroadcastException CreateBroadcastSignatureException(string eventType)
	{
		return new BroadcastException(string.Format("Event {0} was broadcast with a signature its listeners don't have", eventType));
	}
}
