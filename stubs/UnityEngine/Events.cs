// Stand-in for Unity's engine: UnityEvent with serialized (persistent) listeners called by name, and UnityAction delegates.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	class PersistentCall
	{
		public Object target;
		public string method;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>
		/// Holds only persistent calls; Unity's UnityEventBase also keeps runtime listeners added
		/// with AddListener, which this stub lacks.
		/// </summary>
		[SerializeField] List<PersistentCall> calls = new List<PersistentCall>();

		public void AddPersistentListener(Object target, string methodName)
		{
			calls.Add(new PersistentCall { target = target, method = methodName });
		}

		internal void Run(object[] args)
		{
			foreach (PersistentCall c in calls.ToArray())
			{
				if (!c.target) continue;
				bool none;
				MethodInfo m = EngineHost.Fit(c.target.GetType(), c.method, args, out none);
				if (m == null) throw new MissingMethodException(c.target.GetType().Name, c.method);
				m.Invoke(c.target, BindingFlags.DoNotWrapExceptions, null, none ? null : args, null);
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { Run(new object[0]); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0) { Run(new object[] { arg0 }); }
	}
}
