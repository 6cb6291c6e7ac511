// Stand-in for the Unity engine (UnityEngine), not the engine itself: values, time, input, the
// application, saved settings, resources, audio and logging, as far as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Time, input, level loading, assets, audio and logging here read from or write to the host
	/// Engine's frame time, key sets, level request, asset table and output log instead of the
	/// engine's own systems.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 left = new Vector3(-1, 0, 0);

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This identity is the all-zero default struct, unlike Unity's identity, whose w is 1.
		/// </summary>
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color red = new Color(1, 0, 0, 1);
		public static readonly Color green = new Color(0, 1, 0, 1);
		public static readonly Color blue = new Color(0, 0, 1, 1);
		public static readonly Color yellow = new Color(1, 0.92f, 0.016f, 1);

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>The max is excluded; a max at or below the min gives the min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public struct LayerMask
	{
		int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { LinuxPlayer, Android }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Time
	{
		/// <summary>The host's frame time times timeScale.</summary>
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
		/// <summary>Held in this frame and not in the one before.</summary>
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Engine.keysLastFrame.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Not Android here.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		/// <summary>
		/// Only writes the address to the output, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("url: " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for the process only, while Unity's PlayerPrefs are saved to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.assets.TryGetValue(path, out Object found) ? found : null; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop is called, while Unity clears it when the clip ends.
			isPlaying = true;
			Engine.Output("sound: " + name);
		}

		public void Stop() { isPlaying = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("log: " + message); }
		/// <summary>Draws nothing.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		/// <summary>Counts scaled time.</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Exists only so that the Android-only branch compiles; it never runs here.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public T GetStatic<T>(string fieldName) { throw new NotSupportedException(); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException(); }
		public void Call(string methodName, params object[] args) { throw new NotSupportedException(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
