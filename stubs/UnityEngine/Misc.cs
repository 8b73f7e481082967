// Stand-in for Unity's engine: camera, player prefs, screen and quality settings, logging, and placeholder assets and components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The classes here hold plain values and flags: prefs go to a tab-separated text file under
	/// persistentDataPath, and nothing is rendered, played, animated or decoded.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;

		public static Camera main
		{
			get
			{
				foreach (Camera c in EngineHost.cameras)
					if (!c.dead && c.on && c.go.tag == "MainCamera" && EngineHost.Live(c.go)) return c;
				return null;
			}
		}

		float HalfHeight(float z) { return (float)Math.Tan(fieldOfView * Math.PI / 360) * z; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z), w = h * Screen.width / Screen.height;
			return new Vector3(l.x / (2 * w) + 0.5f, l.y / (2 * h) + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z), w = h * Screen.width / Screen.height;
			Vector3 l = new Vector3((position.x - 0.5f) * 2 * w, (position.y - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * l;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		internal static void Forget() { data = null; }

		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				string f = FilePath;
				if (!File.Exists(f)) return data;
				foreach (string line in File.ReadAllLines(f, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unesc(p[1]), v = Unesc(p[2]);
					if (p[0] == "i") data[k] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "f") data[k] = float.Parse(v, CultureInfo.InvariantCulture);
					else data[k] = v;
				}
				return data;
			}
		}

		static T Get<T>(string key, T fallback)
		{
			object v;
			return D.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { D[key] = value; }
		public static void SetFloat(string key, float value) { D[key] = value; }
		public static void SetString(string key, string value) { D[key] = value ?? ""; }
		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static void DeleteKey(string key) { D.Remove(key); }

		public static void DeleteAll()
		{
			D.Clear();
			if (File.Exists(FilePath)) File.Delete(FilePath);
		}

		/// <summary>
		/// Unity also writes prefs to disk when the application quits, but this stub writes them
		/// only when Save runs.
		/// </summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in D)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unesc(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; }

		/// <summary>
		/// The new size applies at once here, while Unity changes the resolution at the end of the
		/// current frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static int vSyncCount { get; set; }
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
		internal static void Forget() { level = 2; vSyncCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>
		/// Not JPEG data: only the width and then the height, eight bytes that this stub's
		/// LoadImage reads back, whereas Unity's LoadImage decodes PNG or JPG.
		/// </summary>
		public byte[] EncodeToJPG()
		{
			byte[] b = new byte[8];
			BitConverter.GetBytes(width).CopyTo(b, 0);
			BitConverter.GetBytes(height).CopyTo(b, 4);
			return b;
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8) return false;
			width = BitConverter.ToInt32(data, 0);
			height = BitConverter.ToInt32(data, 4);
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		/// <summary>
		/// Only "_Color" takes effect here, while Unity sets any named color property.
		/// </summary>
		public void SetColor(string name, Color value) { if (name == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];

		public Material material
		{
			get { return materials[0]; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}

		public Material[] materials
		{
			get { if (mats.Length == 0 || mats[0] == null) mats = new[] { new Material() }; return mats; }
			set { mats = value ?? new Material[0]; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		[NonSerialized] bool playing;
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Stop, while Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && v is bool && (bool)v; }
		/// <summary>
		/// Triggers are never reset here, while in Unity a transition consumes them.
		/// </summary>
		public void SetTrigger(string name) { values[name] = true; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) && v is float ? (float)v : 0; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1;
	}
}
