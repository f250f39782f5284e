// A stand-in for the Unity engine, which cannot run here: vectors, rotations, colours, Mathf and
// Random with the members the game's scripts use and Unity's meaning (left-handed axes, degrees).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if (m <= maxDelta || m == 0f) return target;
			return current + d / m * maxDelta;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ", " + z.ToString ("F2") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>Z first, then X, then Y, as Unity applies Euler angles.</summary>
		public static Quaternion Euler (float ex, float ey, float ez)
		{
			return Axis (0, 1, 0, ey) * Axis (1, 0, 0, ex) * Axis (0, 0, 1, ez);
		}
		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }
		static Quaternion Axis (float ax, float ay, float az, float deg)
		{
			double h = deg * Math.PI / 360.0;
			float s = (float)Math.Sin (h);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (h));
		}

		internal Quaternion Normalized ()
		{
			float m = (float)Math.Sqrt (x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion (x / m, y / m, z / m, w / m);
		}

		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized ();
				float m12 = 2f * (q.y * q.z - q.w * q.x);
				float m02 = 2f * (q.x * q.z + q.w * q.y), m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
				float m10 = 2f * (q.x * q.y + q.w * q.z), m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
				float m00 = 1f - 2f * (q.y * q.y + q.z * q.z), m20 = 2f * (q.x * q.z - q.w * q.y);
				float ex = (float)Math.Asin (Mathf.Clamp (-m12, -1f, 1f)), ey, ez;
				if (Math.Abs (m12) < 0.99999f)
				{
					ey = (float)Math.Atan2 (m02, m22);
					ez = (float)Math.Atan2 (m10, m11);
				}
				else
				{
					ey = (float)Math.Atan2 (-m20, m00);
					ez = 0f;
				}
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
			set { this = Euler (value); }
		}
		static float Wrap (float a) { a %= 360f; if (a < 0f) a += 360f; if (a >= 359.9999f) a = 0f; return a; }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w).Normalized (); }
		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			if (Dot (a, b) < 0f) b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			return new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized ();
		}

		/// <summary>The rotation whose forward (z) is the given direction, with y as near up as it can be.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude < 1e-5f) return identity;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r.magnitude < 1e-5f) r = Vector3.Cross (Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross (f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0f)
			{
				float s = (float)Math.Sqrt (tr + 1f) * 2f;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt (1f + m00 - m11 - m22) * 2f;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt (1f + m11 - m00 - m22) * 2f;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt (1f + m22 - m00 - m11) * 2f;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q.Normalized ();
		}
		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color clear { get { return new Color (0, 0, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180.0 / Math.PI);
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0f, 1f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static int RoundToInt (float v) { return (int)Math.Round (v, MidpointRounding.ToEven); }
		/// <summary>The shortest signed turn from current to target, in degrees (-180 to 180).</summary>
		public static float DeltaAngle (float current, float target) { float d = ((target - current) % 360f + 360f) % 360f; return d > 180f ? d - 360f : d; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();
		/// <summary>Host side: a fixed seed makes a run repeatable.</summary>
		public static void InitState (int seed) { rng = new System.Random (seed); }
		/// <summary>The maximum is left out.</summary>
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		/// <summary>The maximum is included.</summary>
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}
}
