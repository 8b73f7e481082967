// Stand-in for Unity's engine: vectors, quaternions, Mathf, Color, Rect and the seeded Random.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return default(Vector2); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static float Angle(Vector2 from, Vector2 to)
		{
			double d = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
			if (d < 1e-15) return 0;
			double c = (from.x * to.x + from.y * to.y) / d;
			return (float)(Math.Acos(Math.Max(-1, Math.Min(1, c))) * 180 / Math.PI);
		}

		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return default(Vector3); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get { float m = magnitude; return m > 1e-5f ? new Vector3(x / m, y / m, z / m) : zero; }
		}

		public void Normalize() { this = normalized; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			double h = Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				double s = 2.0 * (w * x - y * z), ex, ey, ez;
				if (Math.Abs(s) < 0.99999)
				{
					ex = Math.Asin(s);
					ey = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
					ez = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
				}
				else
				{
					ex = Math.Sign(s) * Math.PI / 2;
					ey = Math.Atan2(-2.0 * (x * z - w * y), 1 - 2.0 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(Deg(ex), Deg(ey), Deg(ez));
			}
			set { this = Euler(value); }
		}

		static float Deg(double r)
		{
			double d = r * 180 / Math.PI % 360;
			if (d < 0) d += 360;
			return d > 359.9999 ? 0 : (float)d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		static Quaternion Norm(float x, float y, float z, float w)
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-9f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float s = Dot(a, b) < 0 ? -1 : 1;
			return Norm(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float d = Dot(a, b);
			if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			if (d > 0.9995f) return Lerp(a, b, t);
			double th = Math.Acos(d), sn = Math.Sin(th);
			float p = (float)(Math.Sin((1 - t) * th) / sn), q = (float)(Math.Sin(t * th) / sn);
			return new Quaternion(a.x * p + b.x * q, a.y * p + b.y * q, a.z * p + b.z * q, a.w * p + b.w * q);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude < 1e-10f) return identity;
			Vector3 r = Vector3.Cross(Vector3.up, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.right - f * f.x;
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			float tr = r.x + u.y + f.z;
			if (tr > 0)
			{
				float s = (float)Math.Sqrt(tr + 1) * 2;
				return Norm((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return Norm(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return Norm((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float k = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return Norm((f.x + r.z) / k, (f.y + u.z) / k, k / 4, (r.y - u.x) / k);
		}
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		}

		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0, length); }

		public static float DeltaAngle(float current, float target)
		{
			float d = Repeat(target - current, 360);
			return d > 180 ? d - 360 : d;
		}

		public static float LerpAngle(float a, float b, float t) { return a + DeltaAngle(a, b) * Clamp01(t); }

		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
		{
			target = current + DeltaAngle(current, target);
			float dt = Time.deltaTime;
			if (dt <= 0) return current;
			smoothTime = Max(0.0001f, smoothTime);
			float o = 2 / smoothTime, x = o * dt, e = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target, to = target;
			target = current - change;
			float tmp = (currentVelocity + o * change) * dt;
			currentVelocity = (currentVelocity - o * tmp) * e;
			float r = target + (change + tmp) * e;
			if (to - current > 0 == r > to) { r = to; currentVelocity = 0; }
			return r;
		}
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 at start and again by EngineHost.Reset, so runs repeat the same numbers;
		/// Unity seeds from the clock at startup and uses a different generator, so sequences never
		/// match Unity's.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
		/// <summary>
		/// Reaches max only through float rounding, because NextDouble stays below 1; Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		/// <summary>
		/// Always below 1 here, while Unity's value can also be exactly 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
	}
}
