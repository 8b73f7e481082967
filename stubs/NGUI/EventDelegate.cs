// Stand-in for NGUI's EventDelegate: a callback, or a target MonoBehaviour and method name run by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (mCallback != null) { mCallback(); return; }
		if (!target || string.IsNullOrEmpty(methodName)) return;
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodName, f, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try { m.Invoke(target, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return;
		}
		throw new MissingMethodException(target.GetType().Name, methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}

	public static void Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		list.Add(new EventDelegate(call));
	}

	/// <summary>
	/// Adds the callback even when an equal one is already listed and throws on a null list, unlike
	/// NGUI, which returns the existing entry or warns.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback call) { list.Add(new EventDelegate(call)); }

	public static void Add(List<EventDelegate> list, EventDelegate del) { list.Add(del); }
}
