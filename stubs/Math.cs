// Stand-in for the Unity engine's math types (UnityEngine): only what the game, the example and
// the tests call. Quaternion math is handed to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// As in Unity, two vectors closer than 1e-5 are equal.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode () { return (x, y, z).GetHashCode (); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		internal N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion (N.Quaternion.Identity); } }
		const float Rad = MathF.PI / 180f;

		// Unity's order: z first, then x, then y, which is yaw-pitch-roll.
		public static Quaternion Euler (Vector3 e) { return new Quaternion (N.Quaternion.CreateFromYawPitchRoll (e.y * Rad, e.x * Rad, e.z * Rad)); }
		public static Quaternion Euler (float x, float y, float z) { return Euler (new Vector3 (x, y, z)); }

		// Read back in 0..360 as Unity's are.
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3 (1, 0, 0);
				return new Vector3 (Wrap (MathF.Asin (Math.Clamp (-f.y, -1f, 1f))), Wrap (MathF.Atan2 (f.x, f.z)), Wrap (MathF.Atan2 (r.y, u.y)));
			}
		}
		static float Wrap (float rad) { float d = rad / Rad % 360f; return d < 0 ? d + 360f : d; }

		public static Quaternion LookRotation (Vector3 forward) {
			// A zero vector gives identity here with no message, whereas Unity logs that the
			// viewing vector is zero.
			Vector3 f = forward.normalized;
			return Euler (MathF.Asin (-f.y) / Rad, MathF.Atan2 (f.x, f.z) / Rad, 0);
		}
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) { return new Quaternion (N.Quaternion.Lerp (a.q, b.q, Math.Clamp (t, 0f, 1f))); }
		public static Quaternion Inverse (Quaternion a) { return new Quaternion (N.Quaternion.Inverse (a.q)); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return new Quaternion (a.q * b.q); }
		public static Vector3 operator * (Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), a.q);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp (Color x, Color y, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf {
		public static float Sin (float f) { return MathF.Sin (f); }
		// The shortest signed turn from current to target, in -180..180.
		public static float DeltaAngle (float current, float target) { return ((target - current) % 360 + 540) % 360 - 180; }
	}

	public static class Random {
		internal static System.Random rng = new System.Random ();
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		/// <summary>
		/// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}
}
