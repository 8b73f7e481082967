/*
 * A string-keyed event bus with one static class per callback arity (none, one, two or three
 * arguments), all keeping delegates in MessengerInternal.eventTable. AddListener calls the adding
 * hook and then combines the handler into the delegate under the key. RemoveListener calls the
 * removing hook, subtracts the handler and then calls the removed hook. Broadcast calls the
 * broadcasting hook and then invokes the stored delegate if the key exists. The delegate type
 * stored under a key decides which class can broadcast it: a key holding Callback<string,bool>
 * handlers throws when it is broadcast through Messenger<string>.
 */
using System;
using System.Collections.Generic;

static public class Messenger
{
	/// <summary>
	/// This is read once at type initialization, and each closed generic Messenger class keeps its
	/// own copy of the field.
	/// </summary>
	static private Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	//No parameters
	static public void AddListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerAdding(eventType , handler);
		// The indexer read throws KeyNotFoundException if eventType is absent here, and the cast
		// throws InvalidCastException if the key holds another delegate type; a null entry plus
		// handler yields just handler.
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
	}
	static public void RemoveListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerRemoving(eventType , handler);
		// Subtracting the last handler leaves null stored under the key; it does not remove the
		// entry.
		eventTable[eventType] = (Callback)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	static public void Broadcast(string eventType)
	{
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}
	static public void Broadcast(string eventType, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType , mode);
		Delegate d;
		// An absent key does nothing, but a key that is present and holds null or another delegate
		// type reaches the throw.
		if(eventTable.TryGetValue(eventType , out d))
		{
			Callback callback = d as Callback;
			if(callback != null)
			{
				// Handlers run in the order they were added; one that throws stops the rest, and
				// the exception leaves Broadcast.
				callback();
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//--------------------
static public class Messenger<T>
{
	static private Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	//Single parameter
	static public void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType , handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}
	static public void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType , handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	static public void Broadcast(string eventType, T arg1)
	{
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}
	static public void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType , mode);
		Delegate d;
		// The mode is passed only to the broadcasting hook; this lookup is the same for every
		// mode.
		if(eventTable.TryGetValue(eventType , out d))
		{
			Callback<T> callback = d as Callback<T>;
			if(callback != null)
			{
				callback(arg1);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}

//--------------------
static public class Messenger<T, U>
{
	static private Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
	//Two parameters
	static public void AddListener(string eventType, Callback<T,U> handler)
	{
		MessengerInternal.OnListenerAdding(eventType , handler);
		eventTable[eventType] = (Callback<T,U>)eventTable[eventType] + handler;
	}
	static public void RemoveListener(string eventType, Callback<T ,U> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType , handler);
		eventTable[eventType] = (Callback<T,U>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	static public void Broadcast(string eventType, T arg1, U arg2)
	{
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}
	static public void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType , mode);
		Delegate d;
		if(eventTable.TryGetValue(eventType , out d))
		{
			Callback<T, U> callback = d as Callback<T, U>;
			if(callback != null)
			{
				callback(arg1, arg2);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}


//--------------------
static public class Messenger<T, U, V>
{
	static private Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
	
	//Three parameters
	static public void AddListener(string eventType, Callback<T,U,V> handler)
	{
		MessengerInternal.OnListenerAdding(eventType , handler);
		eventTable[eventType] = (Callback<T,U,V>)eventTable[eventType] + handler;
	}
	static public void RemoveListener(string eventType, Callback<T , U ,V> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType , handler);
		eventTable[eventType] = (Callback<T,U,V>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}
	static public void Broadcast(string eventType, T arg1, U arg2, V arg3)
	{
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}
	static public void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType , mode);
		Delegate d;
		if(eventTable.TryGetValue(eventType , out d))
		{
			Callback<T, U, V> callback = d as Callback<T, U, V>;
			if(callback != null)
			{
				callback(arg1, arg2, arg3);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
