// Stand-in for Unity's maths types: Vector2, Vector3, Quaternion, Color, Mathf, Random (Unity is not rebuilt here).
using System;
using System.Globalization;

namespace UnityEngine {
/// <summary>
/// Vector2, Vector3, Quaternion, Color, Mathf and Random follow Unity's formulas, Vector2 and
/// Vector3 convert into each other implicitly, and the vector and quaternion operators compare with
/// small tolerances.
/// </summary>
public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 one { get { return new Vector2(1, 1); } }
	public static Vector2 up { get { return new Vector2(0, 1); } }
	public static Vector2 down { get { return new Vector2(0, -1); } }
	public static Vector2 right { get { return new Vector2(1, 0); } }
	public static Vector2 left { get { return new Vector2(-1, 0); } }
	/// <summary>
	/// Any index other than 0 reads or writes y here, whereas Unity throws IndexOutOfRangeException
	/// for an index outside 0 and 1.
	/// </summary>
	public float this[int i] { get { return i == 0 ? x : y; } set { if (i == 0) x = value; else y = value; } }
	public float sqrMagnitude { get { return x * x + y * y; } }
	public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
	public Vector2 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() { this = normalized; }
	public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
	public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
	public static float Angle(Vector2 a, Vector2 b) { return Mathf.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg; }
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
	public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
	public static Vector2 MoveTowards(Vector2 a, Vector2 b, float d) { var v = b - a; var m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
	public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
	public static Vector2 operator *(float f, Vector2 a) { return a * f; }
	public static Vector2 operator /(Vector2 a, float f) { return new Vector2(a.x / f, a.y / f); }
	public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector2 && x == ((Vector2)o).x && y == ((Vector2)o).y; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) : this(x, y, 0) { }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	/// <summary>
	/// Any index other than 0 or 1 reads or writes z here, whereas Unity throws
	/// IndexOutOfRangeException.
	/// </summary>
	public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
	public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() { this = normalized; }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static float Angle(Vector3 a, Vector3 b) { return Mathf.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg; }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) { var v = b - a; var m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static Vector3 operator *(float f, Vector3 a) { return a * f; }
	public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion AngleAxis(float a, Vector3 v) { v = v.normalized * Mathf.Sin(a * Mathf.Deg2Rad / 2); return new Quaternion(v.x, v.y, v.z, Mathf.Cos(a * Mathf.Deg2Rad / 2)); }
	public static Quaternion Euler(float x, float y, float z) { return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward); }
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
	static float Degrees(float r) { r = r * Mathf.Rad2Deg % 360; return r < 0 ? r + 360 : r + 0f; }
	public Vector3 eulerAngles {
		get { return new Vector3(Degrees((float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))), Degrees((float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Degrees((float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)))); }
		set { this = Euler(value); }
	}
	public static Quaternion Inverse(Quaternion q) { var n = Dot(q, q); return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
	public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
	public static float Angle(Quaternion a, Quaternion b) { return Mathf.Acos(Mathf.Min(Mathf.Abs(Dot(a, b)), 1)) * 2 * Mathf.Rad2Deg; }
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		float s = Dot(a, b) < 0 ? -t : t, u = 1 - t;
		var q = new Quaternion(a.x * u + b.x * s, a.y * u + b.y * s, a.z * u + b.z * s, a.w * u + b.w * s);
		var m = Mathf.Sqrt(Dot(q, q));
		return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z, a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float x2 = q.x * 2, y2 = q.y * 2, z2 = q.z * 2, xx = q.x * x2, yy = q.y * y2, zz = q.z * z2, xy = q.x * y2, xz = q.x * z2, yz = q.y * z2, wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
		return new Vector3((1 - yy - zz) * v.x + (xy - wz) * v.y + (xz + wy) * v.z, (xy + wz) * v.x + (1 - xx - zz) * v.y + (yz - wx) * v.z, (xz - wy) * v.x + (yz + wx) * v.y + (1 - xx - yy) * v.z);
	}
	public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1; }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0); } }
	public static Color gray { get { return new Color(.5f, .5f, .5f); } }
	public static Color grey { get { return gray; } }
	public static Color red { get { return new Color(1, 0, 0); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color yellow { get { return new Color(1, .92156863f, .015686275f); } }
	public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
	public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
	public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
	public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
	public static Color operator *(Color x, float f) { return new Color(x.r * f, x.g * f, x.b * f, x.a * f); }
	public static Color operator *(float f, Color x) { return x * f; }
	/// <summary>
	/// Channels are compared exactly here, while Unity's Color equality, like its vectors, treats
	/// colours that differ by a tiny amount as equal.
	/// </summary>
	public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
	public static bool operator !=(Color x, Color y) { return !(x == y); }
	public override bool Equals(object o) { return o is Color && this == (Color)o; }
	public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public static class Mathf {
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI, Infinity = float.PositiveInfinity, Epsilon = float.Epsilon;
	public static float Abs(float f) { return Math.Abs(f); }
	public static int Abs(int i) { return Math.Abs(i); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static int Min(int a, int b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }
	public static float Clamp(float v, float a, float b) { return v < a ? a : v > b ? b : v; }
	public static int Clamp(int v, int a, int b) { return v < a ? a : v > b ? b : v; }
	public static float Clamp01(float v) { return Clamp(v, 0, 1); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float MoveTowards(float a, float b, float d) { return Math.Abs(b - a) <= d ? b : a + Math.Sign(b - a) * d; }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Acos(float f) { return (float)Math.Acos(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static float Round(float f) { return (float)Math.Round(f); }
	public static int RoundToInt(float f) { return (int)Math.Round(f); }
	public static float Repeat(float t, float l) { return t - Floor(t / l) * l; }
}

public static class Random {
	static System.Random r = new System.Random();
	/// <summary>
	/// NextDouble never returns 1, so this value lies in [0, 1), while Unity's Random.value can
	/// also be 1.
	/// </summary>
	public static float value { get { return (float)r.NextDouble(); } }
	/// <summary>
	/// The upper bound b is therefore never reached here, whereas Unity's float Range includes both
	/// ends.
	/// </summary>
	public static float Range(float a, float b) { return a + (b - a) * value; }
	public static int Range(int a, int b) { return a >= b ? a : r.Next(a, b); }
}
}
