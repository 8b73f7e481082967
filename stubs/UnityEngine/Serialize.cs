// Stand-in for Unity's engine: serialized-field rules (inspector defaults) and Instantiate's deep copy with reference remapping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	/// <summary>
	/// Decides which fields count as serialized and fills null strings, arrays, lists and plain
	/// classes as the inspector would. For Instantiate it builds the clone tree first, then copies
	/// fields through a source-to-clone map so that references inside the tree point at the copies.
	/// </summary>
	static class Ser
	{
		const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Unity's nesting limit for plain serialized classes is 10, while nesting stops at 7 here.
		/// </summary>
		const int Depth = 7;
		static readonly Dictionary<Type, FieldInfo[]> ser = new Dictionary<Type, FieldInfo[]>(), copy = new Dictionary<Type, FieldInfo[]>();
		static readonly object Skip = new object();

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Plain(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(IEnumerable).IsAssignableFrom(t) && !t.ContainsGenericParameters;
		}

		static bool Storable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Elem(t.GetElementType());
			if (IsList(t)) return Elem(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Plain(t);
		}

		static bool Elem(Type t) { return !t.IsArray && !IsList(t) && Storable(t); }

		static bool Stop(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(MonoBehaviour) || t == typeof(Behaviour)
				|| t == typeof(Component) || t == typeof(ScriptableObject) || t == typeof(Object);
		}

		// Serialized fields of a script or [Serializable] class: public or [SerializeField], not static/readonly/[NonSerialized].
		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] r;
			if (ser.TryGetValue(t, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type x = t; !Stop(x); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(F))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Storable(f.FieldType))
						l.Add(f);
			return ser[t] = l.ToArray();
		}

		// Fields Instantiate copies: serialized ones for scripts, every non-[NonSerialized] field for engine components.
		static FieldInfo[] CopyFields(Type t)
		{
			FieldInfo[] r;
			if (copy.TryGetValue(t, out r)) return r;
			if (typeof(MonoBehaviour).IsAssignableFrom(t)) r = Fields(t);
			else
			{
				List<FieldInfo> l = new List<FieldInfo>();
				for (Type x = t; !Stop(x); x = x.BaseType)
					foreach (FieldInfo f in x.GetFields(F)) if (!f.IsNotSerialized && !f.IsInitOnly) l.Add(f);
				r = l.ToArray();
			}
			return copy[t] = r;
		}

		static object New(Type t)
		{
			return t.GetConstructor(F & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void Defaults(object o, int depth)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				Type t = f.FieldType;
				if (t.IsValueType) continue;
				object v = f.GetValue(o);
				if (v != null) { if (depth < Depth && Plain(v.GetType())) Defaults(v, depth + 1); continue; }
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (IsList(t)) v = Activator.CreateInstance(t);
				else if (Plain(t) && depth < Depth) { v = New(t); Defaults(v, depth + 1); }
				if (v != null) f.SetValue(o, v);
			}
		}

		internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (original is Component) src = ((Component)original).go;
			// Objects other than game objects and components are copied shallowly here, so they
			// share lists and nested instances, while Unity copies a ScriptableObject through
			// serialization.
			if (src == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = Tree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			Transform t = root.transform;
			t.lp = place ? pos : src.transform.position;
			t.lr = place ? rot : src.transform.rotation;
			for (int i = 0; i < pairs.Count; i += 2)
			{
				Component s = pairs[i], d = pairs[i + 1];
				foreach (FieldInfo f in CopyFields(s.GetType()))
				{
					object v = Dup(f.GetValue(s), map, 0);
					if (v != Skip) f.SetValue(d, v);
				}
				if (s is Behaviour) ((Behaviour)d).on = ((Behaviour)s).on;
				if (d is MonoBehaviour) Defaults(d, 0);
			}
			EngineHost.Changed(root, false);
			return (Object)map[original];
		}

		static GameObject Tree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(s.name);
			g.tag = s.tag;
			g.layer = s.layer;
			g.self = s.self;
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			t.lp = st.lp;
			t.lr = st.lr;
			t.ls = st.ls;
			if (parent != null) { t.up = parent; parent.kids.Add(t); }
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				EngineHost.Attach(g, n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform k in st.kids) Tree(k.go, t, map, pairs);
			return g;
		}

		static object Dup(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Array a = v as Array;
			if (a != null)
			{
				Type e = t.GetElementType();
				if (a.Rank != 1) return Skip;
				if (e.IsPrimitive || e.IsEnum) return a.Clone();
				Array n = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) { object x = Dup(a.GetValue(i), map, depth); n.SetValue(x == Skip ? null : x, i); }
				return n;
			}
			if (IsList(t))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object x = Dup(e, map, depth); n.Add(x == Skip ? null : x); }
				return n;
			}
			if (!Plain(t) || depth >= Depth) return Skip;
			// The copy uses the value's runtime type, so subclasses survive, whereas Unity's plain
			// serialization keeps only the declared field type.
			object o = New(t);
			foreach (FieldInfo f in Fields(t))
			{
				object x = Dup(f.GetValue(v), map, depth + 1);
				if (x != Skip) f.SetValue(o, x);
			}
			return o;
		}
	}
}
