// Stand-in for the Unity engine, which is not on this machine: its value types and static helpers
// (vectors, colour, Mathf, Random, Time, Screen, Debug), with only what src/ and example/ call.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Vectors, colour and the static helpers compute directly with System.Math, while Time and
	/// Screen return fixed values.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		/// <summary>The angle between two directions in degrees, 0 where either is zero.</summary>
		public static float Angle(Vector3 a, Vector3 b)
		{
			double m = (double)a.magnitude * b.magnitude;
			double dot = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z;
			return m == 0 ? 0 : (float)(Math.Acos(Math.Clamp(dot / m, -1, 1)) * 180 / Math.PI);
		}

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Only handed from Transform to GL, which draws nothing.</summary>
	public struct Matrix4x4
	{
	}

	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) => Math.Abs(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Repeat(float t, float length) => Math.Clamp(t - Floor(t / length) * length, 0f, length);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Tan(float f) => (float)Math.Tan(f);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	/// <summary>A frame lasts a fixed 1/60 s.</summary>
	public static class Time
	{
		public static float deltaTime => 1f / 60f;
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080 by 1920 size, where Unity reports the real screen or window.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to the console rather than to the engine's log, which is what lets console
		/// capture pick it up.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.Rendering
{
	public enum BlendMode
	{
		SrcAlpha = 5,
		OneMinusSrcAlpha = 10
	}

	public enum CullMode
	{
		Off = 0
	}
}
