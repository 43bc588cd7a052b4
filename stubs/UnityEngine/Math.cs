// Stands in for the Unity engine: Color, Rect, RectOffset, Bounds, Mathf and Random (seeded, so runs repeat).
using System;

namespace UnityEngine;

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public static Color black => new Color(0, 0, 0, 1);
	public static Color white => new Color(1, 1, 1, 1);
	public static Color red => new Color(1, 0, 0, 1);
	public static Color green => new Color(0, 1, 0, 1);
	public static Color blue => new Color(0, 0, 1, 1);
	public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
	public static Color clear => new Color(0, 0, 0, 0);
	public static Color Lerp(Color a, Color b, float t) { t = Mathf.Clamp01(t); return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }
	public static Color operator *(Color a, float d) => new Color(a.r * d, a.g * d, a.b * d, a.a * d);
	public static bool operator ==(Color a, Color b) => (Vector4)a == (Vector4)b;
	public static bool operator !=(Color a, Color b) => !(a == b);
	public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
	public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	public override bool Equals(object o) => o is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Rect {
	public float x { get; set; }
	public float y { get; set; }
	public float width { get; set; }
	public float height { get; set; }
	public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
	public float xMin { get => x; set { float m = xMax; x = value; width = m - value; } }
	public float yMin { get => y; set { float m = yMax; y = value; height = m - value; } }
	public float xMax { get => x + width; set => width = value - x; }
	public float yMax { get => y + height; set => height = value - y; }
	public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
	public bool Contains(Vector3 p) => Contains((Vector2)p);
	public override string ToString() => string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

[Serializable]
public class RectOffset {
	public int left, right, top, bottom;
	public RectOffset() { }
	public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	public int horizontal => left + right;
	public int vertical => top + bottom;
	internal RectOffset Copy() => (RectOffset)MemberwiseClone();
}

public struct Bounds {
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	public Vector3 extents => size * 0.5f;
	public Vector3 min => center - extents;
	public Vector3 max => center + extents;
	public bool Contains(Vector3 p) { Vector3 a = min, b = max; return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z; }
}

public static class Mathf {
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int i) => Math.Abs(i);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Acos(float f) => (float)Math.Acos(f);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Floor(float f) => (float)Math.Floor(f);
	public static int FloorToInt(float f) => (int)Math.Floor(f);
	public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	public static float Round(float f) => (float)Math.Round(f);
	public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float Sign(float f) => f >= 0f ? 1f : -1f;
	public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
	public static float PingPong(float t, float length) { float m = length * 2, r = t - (float)Math.Floor(t / m) * m; return length - Math.Abs(r - length); }
}

public static class Random {
	static System.Random sRandom = new System.Random(0);
	static int sSeed;
	public static int seed { get => sSeed; set { sSeed = value; sRandom = new System.Random(value); } }
	/// <summary>
	/// max is never returned here, since NextDouble stays below 1, unlike Unity, whose float Range
	/// can return max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)sRandom.NextDouble() * (max - min);
	public static int Range(int min, int max) => max > min ? sRandom.Next(min, max) : min;
}
