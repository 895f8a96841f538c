// Stand-in for the Unity engine's value types and static services: Vector2, Vector3, Quaternion,
// Color, Rect, Mathf, Random, Time and Screen.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ", " + Mathf.Format(z) + ")";
		}
	}

	public struct Quaternion
	{
		/// <summary>The rotation about the view axis, in degrees; the only rotation the scripts make.</summary>
		public float angle;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		/// <summary>
		/// The axis is ignored and only the angle kept, unlike Unity, which rotates about the given
		/// axis.
		/// </summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion { angle = angle };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color gray { get { return grey; } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size
		{
			get { return new Vector2(width, height); }
		}

		public void Set(float x, float y, float width, float height)
		{
			this = new Rect(x, y, width, height);
		}

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}

		public override string ToString()
		{
			return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ", " + Mathf.Format(width) + ", " + Mathf.Format(height) + ")";
		}
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }

		/// <summary>What the host prints of a number, whatever the machine's language.</summary>
		internal static string Format(float f)
		{
			return f.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Seeded at each engine reset, so that runs repeat.</summary>
	public static class Random
	{
		/// <summary>
		/// Seed 0 until Seed is called, unlike Unity, which seeds itself differently at each start.
		/// </summary>
		private static System.Random generator = new System.Random(0);

		internal static void Seed(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>
		/// NextDouble stays below 1, so max is never returned, unlike Unity, whose float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 unless the host sets them, unlike Unity, which reports the real
		/// window size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
