// Stand-in for Unity's engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject) and its attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Object identity, names, component lookup and Instantiate follow Unity closely here, with
	/// lifetime, activation and callbacks handed to EngineHost and deep copies to Ser.
	/// </summary>
	public class Object
	{
		internal bool dead;
		string mName = "";

		public string name
		{
			get { Component c = this as Component; return c != null ? c.go.mName : mName; }
			set { Component c = this as Component; if (c != null) c.go.mName = value; else mName = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.dead; }

		public static bool operator ==(Object a, Object b)
		{
			bool x = !a, y = !b;
			return x || y ? x && y : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.dead = false; return o; }

		public static void Destroy(Object obj, float t = 0) { EngineHost.Destroy(obj, t); }

		/// <summary>
		/// Unity honours this only for root objects and warns otherwise, while this stub marks the
		/// root of whatever hierarchy the target sits in.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if (target is Component) g = ((Component)target).go;
			if (g) g.transform.root.go.keep = true;
		}

		public static Object Instantiate(Object original) { return Ser.Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Ser.Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Ser.Clone(original, false, default(Vector3), default(Quaternion)); }

		public static T FindObjectOfType<T>() where T : Object
		{
			List<GameObject> all = EngineHost.objects;
			for (int i = 0; i < all.Count; i++)
			{
				GameObject g = all[i];
				if (!EngineHost.Live(g)) continue;
				if (g is T) return g as T;
				foreach (Component c in g.comps) if (c is T) return c as T;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, keep, prefab;
		readonly Transform tr;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			EngineHost.Attach(this, tr = new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy
		{
			get { for (Transform t = tr; (object)t != null; t = t.up) if (!t.go.self) return false; return true; }
		}

		public void SetActive(bool value) { EngineHost.SetActive(this, value); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return EngineHost.Add(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T) l.Add((T)(object)c);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return default(T);
			T[] a = Collect<T>(includeInactive, true);
			return a.Length > 0 ? a[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return Collect<T>(includeInactive, false);
		}

		T[] Collect<T>(bool inactive, bool first)
		{
			List<T> l = new List<T>();
			Walk(this, l, inactive, first);
			return l.ToArray();
		}

		static void Walk<T>(GameObject g, List<T> l, bool inactive, bool first)
		{
			foreach (Component c in g.comps)
				if (c is T) { l.Add((T)(object)c); if (first) return; }
			foreach (Transform k in g.tr.kids)
			{
				if (!inactive && !k.go.self) continue;
				Walk(k.go, l, inactive, first);
				if (first && l.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; (object)t != null; t = t.up)
			{
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in EngineHost.objects) if (g.tag == tag && EngineHost.Live(g)) l.Add(g);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		[NonSerialized] internal bool awoken, onEnabled, started;
		[NonSerialized] internal MethodInfo[] hk;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { EngineHost.SetEnabled(this, value); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T o = (T)Activator.CreateInstance(typeof(T), true);
			Ser.Defaults(o, 0);
			return o;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		/// <summary>
		/// Unity also accepts two or three component types per attribute, but this stub takes one.
		/// </summary>
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
