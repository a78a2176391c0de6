// Stand-in for Unity's value types and Mathf, computing as Unity does.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		/// <summary>
		/// Prints each float in full, unlike Unity, whose Vector2 and Vector3 round to a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		/// <summary>
		/// Unity labels these values as x:, y:, width:, height:.
		/// </summary>
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	/// <summary>The GUI transform, kept as what the screen record needs of it: a turn of angle
	/// degrees.</summary>
	public struct Matrix4x4
	{
		public float angle;

		public static Matrix4x4 identity => new Matrix4x4();
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		public static float Abs(float f) => Math.Abs(f);
	}
}
