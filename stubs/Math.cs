// Stand-in for the Unity engine (4.x API): vectors, rotations, colours, rectangles, Mathf and Random,
// with the engine's arithmetic. Only the members that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1E-05f ? v * (1f / m) : zero;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0f, 1f); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDistanceDelta || m == 0f) return target;
			return current + d * (maxDistanceDelta / m);
		}

		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// As the engine: equal when closer than 1e-5.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1E-05f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
	}

	public struct Quaternion
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		internal Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 f = Vector3.Normalize(from);
			Vector3 t = Vector3.Normalize(to);
			float d = Vector3.Dot(f, t);
			if (d >= 0.999999f) return identity;
			if (d <= -0.999999f)
			{
				Vector3 axis = Vector3.Cross(new Vector3(1f, 0f, 0f), f);
				if (axis.magnitude < 1E-06f) axis = Vector3.Cross(new Vector3(0f, 1f, 0f), f);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(f, t);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		internal static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			Vector3 n = Vector3.Normalize(axis);
			float half = degrees * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// The engine's order: z, then x, then y.
		internal static Quaternion Euler(Vector3 e)
		{
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1f, 0f, 0f)) * AngleAxis(e.z, new Vector3(0f, 0f, 1f));
		}

		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 fwd = this * new Vector3(0f, 0f, 1f);
				Vector3 up = this * Vector3.up;
				float ex = (float)Math.Asin(Mathf.Clamp(-fwd.y, -1f, 1f));
				float ey = (float)Math.Atan2(fwd.x, fwd.z);
				Quaternion noZ = Euler(new Vector3(ex / Mathf.Deg2Rad, ey / Mathf.Deg2Rad, 0f));
				Vector3 up0 = noZ * Vector3.up;
				Vector3 right0 = noZ * new Vector3(1f, 0f, 0f);
				float ez = (float)Math.Atan2(-Vector3.Dot(up, right0), Vector3.Dot(up, up0));
				return new Vector3(Wrap(ex / Mathf.Deg2Rad), Wrap(ey / Mathf.Deg2Rad), Wrap(ez / Mathf.Deg2Rad));
			}
		}

		static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0f) a += 360f;
			return a > 359.9995f ? 0f : a;
		}

		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = Vector3.Normalize(forward);
			// Unity logs a message about a zero viewing vector before returning identity; this
			// stub returns identity without logging.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Normalize(Vector3.Cross(up, f));
			if (r == Vector3.zero) r = Vector3.Normalize(Vector3.Cross(new Vector3(1f, 0f, 0f) == f ? Vector3.up : new Vector3(1f, 0f, 0f), f));
			Vector3 u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }

		static Quaternion Normalized(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	}

	public struct Rect
	{
		float xMin;
		float yMin;
		float w;
		float h;

		public Rect(float x, float y, float width, float height) { xMin = x; yMin = y; w = width; h = height; }

		public float x { get { return xMin; } set { xMin = value; } }
		public float width { get { return w; } }

		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMin + w && p.y >= yMin && p.y < yMin + h; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = 0.017453292f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		// Halves go to the even number, as in the engine.
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp((value - a) / (b - a), 0f, 1f) : 0f; }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Math.Sign(target - current) * maxDelta;
		}

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1754944E-38f * 8f);
		}
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from seed 0, so every run repeats the same sequence until Seed is
		/// called, whereas Unity picks a different seed each run. Range(float, float) adds
		/// NextDouble, which stays below 1, so it never returns max exactly, unlike Unity's float
		/// Range, which can return either end.
		/// </summary>
		static System.Random generator = new System.Random(0);

		// The host seeds it, so that a run can be repeated.
		internal static void Seed(int seed) { generator = new System.Random(seed); }

		// Both ends included.
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

		// The maximum is excluded; an empty range gives min.
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}
}
