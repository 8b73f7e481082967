// Stand-in for Unity's engine: the simulated player loop (EngineHost), lifecycle messages, coroutines, Invoke, scenes, Application, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 accel;
		internal static double time;
		static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> timed = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> ops = new List<AsyncOperation>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<KeyValuePair<Type, string>, KeyValuePair<MethodInfo, Type[]>[]> methods = new Dictionary<KeyValuePair<Type, string>, KeyValuePair<MethodInfo, Type[]>[]>();
		static readonly Dictionary<Type, MethodInfo[]> hooks = new Dictionary<Type, MethodInfo[]>();
		static readonly string[] hookNames = { "Awake", "OnEnable", "OnDisable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDestroy" };
		const int AWAKE = 0, ENABLE = 1, DISABLE = 2, START = 3, FIXED = 4, UPDATE = 5, LATE = 6, DESTROY = 7;
		static List<Action> later = new List<Action>();
		static int building, frame, exceptions, pendingLoad = -1;
		static AsyncOperation pendingOp;
		static double fixedClock, unscaled;
		static long seq;
		static bool anyDead;
		internal static bool quit;

		sealed class Inv { public MonoBehaviour b; public string m; public double at; public long n; }

		public static event Action OnReset;
		public static int Exceptions { get { return exceptions; } }
		public static bool QuitRequested { get { return quit; } }

		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> l = new List<GameObject>();
				foreach (GameObject g in objects) if (!g.dead && (object)g.transform.up == null && !g.prefab) l.Add(g);
				return l;
			}
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void Boot() { Load(0); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetAcceleration(Vector3 value) { accel = value; }
		public static void Later(Action a) { later.Add(a); }

		public static void MarkPrefab(GameObject root) { root.transform.root.go.prefab = true; }

		public static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptions++;
			Console.Out.WriteLine("Exception: " + e);
		}

		public static void Build(Action a)
		{
			building++;
			try { a(); }
			catch (Exception e) { Report(e); }
			finally { building--; }
			if (building == 0) WakeAll();
		}

		public static void Run(float seconds)
		{
			double end = unscaled + seconds - 1e-6;
			while (unscaled < end) Frame();
		}

		public static void Quit()
		{
			SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.dead = true;
				foreach (Component c in g.comps) c.dead = true;
			}
			foreach (AsyncOperation o in ops) o.isDone = true;
			objects.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); cameras.Clear(); starts.Clear();
			routines.Clear(); invokes.Clear(); doomed.Clear(); timed.Clear(); ops.Clear(); scenes.Clear(); later.Clear(); axes.Clear();
			Physics.Clear();
			PlayerPrefs.Forget();
			building = frame = exceptions = 0;
			pendingLoad = -1;
			pendingOp = null;
			time = fixedClock = unscaled = 0;
			accel = default(Vector3);
			quit = false;
			Time.timeScale = 1;
			Time.time = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 1 / 60f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			QualitySettings.Forget();
			Random.InitState(0);
			if (OnReset != null) OnReset();
		}

		public static void Frame()
		{
			if (later.Count > 0)
			{
				List<Action> l = later;
				later = new List<Action>();
				foreach (Action a in l)
				{
					try { a(); } catch (Exception e) { Report(e); }
				}
			}
			frame++;
			// Each frame advances exactly 1/60 s of unscaled time, whereas Unity measures the real
			// time between frames; scaled time moves by timeScale/60, so at timeScale 0.5
			// Time.deltaTime in Update is 1/120 and at 0 it does not advance.
			double dt = Time.timeScale / 60.0;
			unscaled += 1 / 60.0;
			time += dt;
			Time.time = (float)time;
			Time.unscaledDeltaTime = 1 / 60f;
			foreach (AsyncOperation o in ops)
			{
				// Unity's progress follows real loading, but here it grows 0.3 per frame: 0.3,
				// 0.6, then 0.9 over three frames. On the next frame, with allowSceneActivation
				// true, the scene loads after LateUpdate. While allowSceneActivation is false, the
				// load waits at 0.9.
				if (o.progress < 0.9f) o.progress = Math.Min(0.9f, o.progress + 0.3f);
				else if (o.allowSceneActivation && pendingOp != o) { pendingLoad = o.level; pendingOp = o; }
			}
			Starts();
			// Runs 0.02 s steps until the fixed clock passes scaled time, so at timeScale 1 sixty
			// frames get fifty steps and some frames none; unlike Unity, Time.time keeps the
			// frame's value during FixedUpdate instead of the fixed step's time.
			while (fixedClock <= time + 1e-9)
			{
				fixedClock += 0.02;
				Time.deltaTime = 0.02f;
				Starts();
				Phase(FIXED);
				Resume(3);
				Physics.Step(0.02f);
			}
			Time.deltaTime = (float)dt;
			Starts();
			Phase(UPDATE);
			Resume(0);
			Invokes();
			Phase(LATE);
			Resume(2);
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			if (pendingLoad >= 0) { int n = pendingLoad; pendingLoad = -1; Load(n); }
			routines.RemoveAll(c => c.done);
			if (anyDead)
			{
				anyDead = false;
				objects.RemoveAll(o => o.dead);
				behaviours.RemoveAll(o => o.dead);
				colliders.RemoveAll(o => o.dead);
				bodies.RemoveAll(o => o.dead);
				cameras.RemoveAll(o => o.dead);
				starts.RemoveAll(o => o.dead);
				invokes.RemoveAll(o => o.b.dead);
			}
		}

		// ---- lookup and calls ----

		static KeyValuePair<MethodInfo, Type[]>[] Methods(Type t, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(t, name);
			KeyValuePair<MethodInfo, Type[]>[] r;
			if (methods.TryGetValue(key, out r)) return r;
			List<KeyValuePair<MethodInfo, Type[]>> l = new List<KeyValuePair<MethodInfo, Type[]>>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.ContainsGenericParameters)
						l.Add(new KeyValuePair<MethodInfo, Type[]>(m, Array.ConvertAll(m.GetParameters(), p => p.ParameterType)));
			return methods[key] = l.ToArray();
		}

		static MethodInfo Hook(Type t, string name)
		{
			foreach (KeyValuePair<MethodInfo, Type[]> m in Methods(t, name)) if (m.Value.Length == 0) return m.Key;
			return null;
		}

		internal static MethodInfo Fit(Type t, string name, object[] args, out bool none)
		{
			MethodInfo zero = null;
			foreach (KeyValuePair<MethodInfo, Type[]> m in Methods(t, name))
			{
				Type[] p = m.Value;
				if (p.Length == 0 && zero == null) zero = m.Key;
				if (p.Length != args.Length) continue;
				bool ok = true;
				for (int i = 0; i < p.Length && ok; i++)
					ok = args[i] == null ? !p[i].IsValueType || Nullable.GetUnderlyingType(p[i]) != null : p[i].IsInstanceOfType(args[i]);
				if (ok) { none = false; return m.Key; }
			}
			none = true;
			return zero;
		}

		internal static object Call(object target, MethodInfo m, object[] args = null)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Report(e); return null; }
		}

		internal static void Send(MonoBehaviour b, string name, object[] args)
		{
			bool none;
			MethodInfo m = Fit(b.GetType(), name, args, out none);
			if (m != null) Call(b, m, none ? null : args);
		}

		internal static void SendTo(GameObject g, string name, params object[] args)
		{
			if (!Live(g)) return;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour && !c.dead) Send((MonoBehaviour)c, name, args);
		}

		public static void SendToAll(string method, params object[] args)
		{
			if (args == null) args = new object[0];
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.dead && Live(b.go)) Send(b, method, args);
		}

		// ---- lifecycle ----

		internal static bool Live(GameObject g)
		{
			if (g.dead) return false;
			for (Transform t = g.transform; ; t = t.up)
			{
				if (!t.go.self) return false;
				if ((object)t.up == null) return !t.go.prefab;
			}
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.comps.Add(c);
			if (c is MonoBehaviour)
			{
				Type t = c.GetType();
				MethodInfo[] h;
				if (!hooks.TryGetValue(t, out h))
				{
					h = new MethodInfo[hookNames.Length];
					for (int i = 0; i < h.Length; i++) h[i] = Hook(t, hookNames[i]);
					hooks[t] = h;
				}
				c.hk = h;
				behaviours.Add((MonoBehaviour)c);
			}
			else if (c is Collider) colliders.Add((Collider)c);
			else if (c is Rigidbody) bodies.Add((Rigidbody)c);
			else if (c is Camera) cameras.Add((Camera)c);
		}

		internal static Component Add(GameObject g, Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.type != null && !HasComponent(g, r.type)) Add(g, r.type);
			Component c = (Component)Activator.CreateInstance(t, true);
			Ser.Defaults(c, 0);
			Attach(g, c);
			if (c is MonoBehaviour && building == 0 && Live(g)) WakeOne((MonoBehaviour)c);
			return c;
		}

		static bool HasComponent(GameObject g, Type t)
		{
			foreach (Component c in g.comps) if (t.IsInstanceOfType(c)) return true;
			return false;
		}

		static void WakeAll()
		{
			foreach (GameObject g in objects.ToArray()) if ((object)g.transform.up == null) Wake(g);
		}

		internal static void Wake(GameObject g)
		{
			List<Component> cs = g.comps;
			for (int i = 0; i < cs.Count; i++)
			{
				if (!Live(g)) return;
				if (cs[i] is MonoBehaviour) WakeOne((MonoBehaviour)cs[i]);
			}
			List<Transform> k = g.transform.kids;
			for (int i = 0; i < k.Count; i++) if (Live(g)) Wake(k[i].go);
		}

		static void WakeOne(MonoBehaviour b)
		{
			if (b.dead || !Live(b.go)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				starts.Add(b);
				if (b.hk[AWAKE] != null) Call(b, b.hk[AWAKE]);
				if (b.dead || !Live(b.go)) return;
			}
			if (b.on && !b.onEnabled)
			{
				b.onEnabled = true;
				if (b.hk[ENABLE] != null) Call(b, b.hk[ENABLE]);
			}
		}

		static void Deactivate(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c.onEnabled && !c.dead)
				{
					c.onEnabled = false;
					if (c.hk[DISABLE] != null) Call(c, c.hk[DISABLE]);
				}
			foreach (Transform k in g.transform.kids.ToArray()) if (k.go.self) Deactivate(k.go);
		}

		internal static void Changed(GameObject g, bool was)
		{
			bool now = Live(g);
			if (was && !now)
			{
				Deactivate(g);
				foreach (Coroutine c in routines) if (!c.done && !Live(c.owner.go)) c.done = true;
			}
			else if (!was && now && building == 0) Wake(g);
		}

		internal static void SetActive(GameObject g, bool v)
		{
			if (g.self == v || g.dead) return;
			bool was = Live(g);
			g.self = v;
			Changed(g, was);
		}

		internal static void SetEnabled(Behaviour b, bool v)
		{
			if (b.on == v) return;
			b.on = v;
			if (!(b is MonoBehaviour) || !b.awoken || b.dead) return;
			if (v && !b.onEnabled && Live(b.go))
			{
				b.onEnabled = true;
				if (b.hk[ENABLE] != null) Call(b, b.hk[ENABLE]);
			}
			else if (!v && b.onEnabled)
			{
				b.onEnabled = false;
				if (b.hk[DISABLE] != null) Call(b, b.hk[DISABLE]);
			}
		}

		static void Starts()
		{
			while (starts.Count > 0)
			{
				MonoBehaviour[] s = starts.ToArray();
				starts.Clear();
				bool any = false;
				foreach (MonoBehaviour b in s)
				{
					if (b.dead) continue;
					if (!b.on || !Live(b.go)) { starts.Add(b); continue; }
					any = true;
					b.started = true;
					if (b.hk[START] == null) continue;
					IEnumerator e = Call(b, b.hk[START]) as IEnumerator;
					if (e != null) StartRoutine(b, e);
				}
				if (!any) return;
			}
		}

		static void Phase(int which)
		{
			int n = behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour b = behaviours[i];
				MethodInfo m = b.hk[which];
				if (m != null && b.started && b.on && !b.dead && Live(b.go)) Call(b, m);
			}
		}

		// ---- destruction ----

		internal static void Destroy(Object o, float t)
		{
			if (!o) return;
			if (t > 0) timed.Add(new KeyValuePair<Object, double>(o, time + t));
			else doomed.Add(o);
		}

		static void Kill(Object o)
		{
			if (o.dead) return;
			anyDead = true;
			Component c = o as Component;
			if (o is GameObject) KillTree((GameObject)o);
			else if (c == null) o.dead = true;
			else if (!(c is Transform))
			{
				if (c.onEnabled) { c.onEnabled = false; if (c.hk[DISABLE] != null) Call(c, c.hk[DISABLE]); }
				if (c.awoken && c.hk[DESTROY] != null) Call(c, c.hk[DESTROY]);
				c.go.comps.Remove(c);
				c.dead = true;
			}
		}

		static void KillTree(GameObject g)
		{
			if (Live(g)) Deactivate(g);
			List<GameObject> all = new List<GameObject>();
			Collect(g, all);
			foreach (GameObject x in all)
				foreach (Component c in x.comps.ToArray())
					if (c.awoken && !c.dead && c.hk[DESTROY] != null) Call(c, c.hk[DESTROY]);
			Transform p = g.transform.up;
			if ((object)p != null) p.kids.Remove(g.transform);
			foreach (GameObject x in all)
			{
				x.dead = true;
				foreach (Component c in x.comps) c.dead = true;
			}
		}

		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform k in g.transform.kids) Collect(k.go, all);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e)
		{
			if (e == null) return null;
			if (!Live(b.go))
			{
				Console.Out.WriteLine("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b, it = e };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.it.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || c.done) { c.done = true; return; }
			object y = c.it.Current;
			c.frame = frame;
			c.on = null;
			c.kind = 0;
			if (y is WaitForSeconds) { c.kind = 1; c.until = time + ((WaitForSeconds)y).seconds - 1e-6; }
			else if (y is WaitForEndOfFrame) c.kind = 2;
			else if (y is WaitForFixedUpdate) c.kind = 3;
			else if (y is Coroutine || y is AsyncOperation) c.on = y;
		}

		static void Resume(int pass)
		{
			int n = routines.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = routines[i];
				if (c.done) continue;
				if (c.owner.dead) { c.done = true; continue; }
				bool ready;
				if (pass != 0) ready = c.kind == pass;
				else if (c.on != null) ready = c.on is Coroutine ? ((Coroutine)c.on).done : ((AsyncOperation)c.on).isDone;
				else ready = (c.kind == 0 || c.kind == 1 && time >= c.until) && frame > c.frame;
				if (ready) Step(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour b, string name, float t)
		{
			invokes.Add(new Inv { b = b, m = name, at = time + t - 1e-6, n = seq++ });
		}

		internal static void CancelInvoke(MonoBehaviour b, string name)
		{
			invokes.RemoveAll(x => ReferenceEquals(x.b, b) && x.m == name);
		}

		static void Invokes()
		{
			for (int i = 0; i < timed.Count; i++)
				if (timed[i].Value <= time) { doomed.Add(timed[i].Key); timed.RemoveAt(i--); }
			List<Inv> due = invokes.FindAll(x => x.at <= time);
			if (due.Count == 0) return;
			due.Sort((a, b) => a.at != b.at ? a.at.CompareTo(b.at) : a.n.CompareTo(b.n));
			foreach (Inv x in due)
			{
				if (!invokes.Remove(x) || x.b.dead) continue;
				MethodInfo m = Hook(x.b.GetType(), x.m);
				if (m == null) Console.Out.WriteLine("Trying to Invoke method: " + x.b.GetType().Name + "." + x.m + " couldn't be called.");
				else Call(x.b, m);
			}
		}

		// ---- scenes ----

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++) if (scenes[i].Key == name) return i;
			return -1;
		}

		internal static void RequestLoad(int index, AsyncOperation op, string name = null)
		{
			if (name != null) index = SceneIndex(name);
			if (index < 0 || index >= scenes.Count)
				Console.Out.WriteLine("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
			else if (op == null) { pendingLoad = index; pendingOp = null; }
			else { op.level = index; ops.Add(op); }
		}

		static void Load(int index)
		{
			if (index < 0 || index >= scenes.Count) return;
			foreach (GameObject g in objects.ToArray())
				if (!g.dead && (object)g.transform.up == null && !g.keep && !g.prefab) Kill(g);
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Console.Out.WriteLine("scene " + index + " " + scenes[index].Key);
			Build(scenes[index].Value);
			if (pendingOp != null)
			{
				pendingOp.isDone = true;
				pendingOp.progress = 1;
				ops.Remove(pendingOp);
				pendingOp = null;
			}
			SendToAll("OnLevelWasLoaded", index);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator it;
		internal object on;
		internal int kind, frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class WaitForFixedUpdate { }

	public class AsyncOperation
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		/// <summary>
		/// Ignored: frames always advance 1/60 s, while Unity uses this to cap the frame rate.
		/// </summary>
		public static int targetFrameRate;
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static string persistentDataPath
		{
			get
			{
				// Unlike Unity's per-platform folder, the path comes from the GAME_DATA
				// environment variable or a save folder under the working directory, and each read
				// creates it.
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.CurrentDirectory, "save");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void LoadLevel(int index) { EngineHost.RequestLoad(index, null); }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(0, null, name); }

		public static AsyncOperation LoadLevelAsync(int index) { return Async(index, null); }
		public static AsyncOperation LoadLevelAsync(string name) { return Async(0, name); }

		static AsyncOperation Async(int index, string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestLoad(index, op, name);
			return op;
		}
		/// <summary>
		/// Only sets a flag read through EngineHost.QuitRequested, whereas Unity closes the player;
		/// OnApplicationQuit is sent here only when the host calls EngineHost.Quit.
		/// </summary>
		public static void Quit() { EngineHost.quit = true; }
	}

	public static class Time
	{
		static float scale = 1;
		public static float deltaTime { get; internal set; } = 1 / 60f;
		public static float unscaledDeltaTime { get; internal set; } = 1 / 60f;
		/// <summary>
		/// Fixed at 0.02 with no setter, matching Unity's default but not its settable property.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
	}

	public static class Input
	{
		public static Vector3 acceleration { get { return EngineHost.accel; } }

		public static float GetAxis(string axisName)
		{
			float v;
			// An axis never given to EngineHost.SetAxis reads 0, unlike Unity, which throws for an
			// axis not set up in the input settings.
			return EngineHost.axes.TryGetValue(axisName, out v) ? v : 0;
		}
	}
}
