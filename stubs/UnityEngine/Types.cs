// Stand-in for the Unity 4 engine (UnityEngine): value types, maths, time, screen, log and attributes.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);
		public static readonly Vector3 left = new Vector3(-1, 0, 0);
		public static readonly Vector3 right = new Vector3(1, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static bool operator ==(Vector3 a, Vector3 b) { return SqrMagnitude(a - b) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }

		public static float SqrMagnitude(Vector3 a) { return a.x * a.x + a.y * a.y + a.z * a.z; }
		public static float Magnitude(Vector3 a) { return (float)Math.Sqrt(SqrMagnitude(a)); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp(t, 0, 1); return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = Magnitude(d);
			return m <= maxDistanceDelta || m == 0f ? target : current + d * (maxDistanceDelta / m);
		}
	}

	/// <summary>One rotation kept as Euler angles, as the stand-in's transforms need no more.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion();
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(Repeat(x), Repeat(y), Repeat(z)) };
		}
		static float Repeat(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static readonly Color black = new Color(0, 0, 0, 1);
		public static readonly Color white = new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public enum Space { World, Self }
	public enum KeyCode { None, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10, Russian = 30 }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static int Abs(int value) { return Math.Abs(value); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = (b - a) % 360f;
			if (delta > 180f) delta -= 360f;
			if (delta < -180f) delta += 360f;
			return a + delta * Clamp(t, 0, 1);
		}
		/// <summary>
		/// For negative t the remainder here stays negative, so PingPong(-1, 2) gives -1; Unity
		/// first wraps t into [0, 2 × length) and returns 1.
		/// </summary>
		public static float PingPong(float t, float length)
		{
			t %= length * 2f;
			return length - Math.Abs(t - length);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		/// <summary>Host side: a fixed seed makes the game's random choices repeatable.</summary>
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>The fixed step of game time that each frame advances.</summary>
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// The new size and mode apply at once here, while Unity switches resolution only after the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Both methods only pass text to Host.Write; LogError is the same line prefixed with
		/// "Error: ", not a separate error entry as in Unity.
		/// </summary>
		public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Write("Error: " + (message == null ? "Null" : message.ToString())); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// Both attributes drop their arguments here, while Unity's keep them: RangeAttribute its min
	/// and max, RequireComponent the type it names.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
