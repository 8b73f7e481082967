// Stand-in for Unity's engine: plain physics — bodies moved by velocity, box overlaps as trigger/collision messages, and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Physics here has no gravity, forces or collision response: bodies only slide by velocity,
	/// and each step compares boxes as world axis-aligned bounds that ignore rotation to raise
	/// enter and exit messages.
	/// </summary>
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		/// <summary>
		/// The transform moves at once, while Unity applies MovePosition during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collider : Component
	{
		[NonSerialized] internal int id;
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.up)
					foreach (Component c in t.go.comps) if (c is Rigidbody) return (Rigidbody)c;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal void Box(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(center), s = Vector3.Scale(size, t.lossyScale) * 0.5f;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s;
			max = c + s;
		}
	}

	public struct ContactPoint
	{
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public struct LayerMask
	{
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { LayerMask m; m.mask = i; return m; }
	}

	public static class Physics
	{
		sealed class Pair { public Collider a, b; public Rigidbody ra, rb; public bool trigger; public int stamp; }
		struct Item { public BoxCollider c; public Rigidbody rb; public Vector3 min, max; }

		static readonly Dictionary<long, Pair> touching = new Dictionary<long, Pair>();
		static List<Pair> order = new List<Pair>(), spare = new List<Pair>();
		static readonly List<Pair> enters = new List<Pair>(), exits = new List<Pair>();
		static Item[] items = new Item[64];
		static int stamp, ids;
		static readonly Comparer<Item> byZ = Comparer<Item>.Create((a, b) => a.min.z != b.min.z ? a.min.z.CompareTo(b.min.z) : a.c.id.CompareTo(b.c.id));

		internal static void Clear() { touching.Clear(); order.Clear(); }

		/// <summary>
		/// Only BoxCollider takes part in overlaps and raycasts here, while Unity handles every
		/// collider shape.
		/// </summary>
		static bool Usable(Collider c) { return !c.dead && c.enabled && c is BoxCollider && EngineHost.Live(c.go); }

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in EngineHost.bodies)
			{
				if (r.dead || r.isKinematic || !EngineHost.Live(r.go)) continue;
				Vector3 d = r.velocity * dt;
				RigidbodyConstraints k = r.constraints;
				if ((k & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0;
				if ((k & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0;
				if ((k & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0;
				if (d.x != 0 || d.y != 0 || d.z != 0) r.transform.position += d;
			}
			int n = 0;
			foreach (Collider c in EngineHost.colliders)
			{
				if (!Usable(c)) continue;
				if (c.id == 0) c.id = ++ids;
				if (n == items.Length) Array.Resize(ref items, n * 2);
				items[n].c = (BoxCollider)c;
				items[n].rb = c.attachedRigidbody;
				items[n].c.Box(out items[n].min, out items[n].max);
				n++;
			}
			stamp++;
			Array.Sort(items, 0, n, byZ);
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n && items[j].min.z < items[i].max.z; j++)
				{
					Rigidbody ra = items[i].rb, rb = items[j].rb;
					if ((object)ra == (object)rb) continue;
					Vector3 a0 = items[i].min, a1 = items[i].max, b0 = items[j].min, b1 = items[j].max;
					if (a0.x >= b1.x || b0.x >= a1.x || a0.y >= b1.y || b0.y >= a1.y) continue;
					Collider ca = items[i].c, cb = items[j].c;
					long key = ca.id < cb.id ? (long)ca.id << 32 | (uint)cb.id : (long)cb.id << 32 | (uint)ca.id;
					Pair p;
					if (!touching.TryGetValue(key, out p))
					{
						p = new Pair { a = ca, b = cb, ra = ra, rb = rb, trigger = ca.isTrigger || cb.isTrigger };
						touching[key] = p;
						order.Add(p);
						enters.Add(p);
					}
					p.stamp = stamp;
				}
			spare.Clear();
			foreach (Pair p in order)
			{
				if (p.stamp == stamp) spare.Add(p);
				else
				{
					touching.Remove(p.a.id < p.b.id ? (long)p.a.id << 32 | (uint)p.b.id : (long)p.b.id << 32 | (uint)p.a.id);
					exits.Add(p);
				}
			}
			List<Pair> s = order; order = spare; spare = s;
			// Only OnTriggerEnter, OnTriggerExit and OnCollisionEnter are sent, while Unity also
			// sends Stay messages and OnCollisionExit.
			foreach (Pair p in exits)
				if (p.trigger) { Side(p.a, p.ra, p.b, "OnTriggerExit"); Side(p.b, p.rb, p.a, "OnTriggerExit"); }
			foreach (Pair p in enters)
			{
				if (p.trigger) { Side(p.a, p.ra, p.b, "OnTriggerEnter"); Side(p.b, p.rb, p.a, "OnTriggerEnter"); }
				else if (p.ra != null && !p.ra.isKinematic || p.rb != null && !p.rb.isKinematic)
				{
					if (p.ra != null) Hit(p.ra, p.b);
					if (p.rb != null) Hit(p.rb, p.a);
				}
			}
			exits.Clear();
			enters.Clear();
		}

		static void Side(Collider self, Rigidbody body, Collider other, string msg)
		{
			EngineHost.SendTo(self.go, msg, other);
			if (body != null && body.go != self.go) EngineHost.SendTo(body.go, msg, other);
		}

		/// <summary>
		/// Unlike Unity, the contact carries no point or normal, only otherCollider.
		/// </summary>
		static void Hit(Rigidbody body, Collider other)
		{
			Collision c = new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } };
			EngineHost.SendTo(body.go, "OnCollisionEnter", c);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			float best = maxDistance;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Collider c in EngineHost.colliders)
			{
				if ((layerMask & 1 << c.go.layer) == 0 || !Usable(c)) continue;
				Vector3 min, max;
				((BoxCollider)c).Box(out min, out max);
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				if (!Slab(o.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(o.y, d.y, min.y, max.y, ref t0, ref t1)
					|| !Slab(o.z, d.z, min.z, max.z, ref t0, ref t1) || t0 < 0 || t0 > best) continue;
				best = t0;
				found = true;
				hitInfo.distance = t0;
				hitInfo.point = o + d * t0;
				hitInfo.collider = c;
			}
			return found;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float x = a; a = b; b = x; }
			if (a > t0) t0 = a;
			if (b < t1) t1 = b;
			return t0 <= t1;
		}
	}
}
