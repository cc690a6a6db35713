// Stand-in for the Unity 4 engine (UnityEngine): application, input, PlayerPrefs, Resources, physics
// raycasts, immediate-mode GUI, coroutine yields, and the device services (movie player, on-screen
// keyboard, WWW) as plain stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Host settings: where PlayerPrefs and files are saved, network, language.</summary>
		static string savePath = Path.Combine(AppContext.BaseDirectory, "save");
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(savePath); return savePath; }
			set { savePath = value; }
		}
		public static string dataPath { get; set; } = AppContext.BaseDirectory;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>
		/// The platform is always Android in this stub, whatever the host.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; Engine.pendingAdditive = false; }
		public static void LoadLevel(int index) { LoadLevel(index < Host.sceneOrder.Count ? Host.sceneOrder[index] : "#" + index); }
		public static void LoadLevelAdditive(int index)
		{
			LoadLevel(index);
			Engine.pendingAdditive = true;
		}
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			LoadLevel(name);
			Engine.pendingAdditive = true;
			return Engine.pendingOperation = new AsyncOperation();
		}
		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }
		public static void Quit() { Debug.Log("[Application.Quit]"); }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal bool done;
	}

	public struct Touch
	{
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool pendingDown, pendingUp, down, up;
		internal static readonly HashSet<string> pendingKeys = new HashSet<string>();
		static readonly HashSet<string> keys = new HashSet<string>();
		internal static Touch? pendingTouch;
		static Touch? touch;
		internal static string pressedButton;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is tracked; Unity also reports other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
		/// <summary>
		/// At most one touch exists here, unlike Unity's multi-touch.
		/// </summary>
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!touch.HasValue || index != 0) throw new ArgumentException("Index out of bounds.");
			return touch.Value;
		}

		internal static void BeginFrame()
		{
			down = pendingDown;
			up = pendingUp;
			pendingDown = pendingUp = false;
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			touch = pendingTouch;
			pendingTouch = null;
		}

		internal static void EndFrame()
		{
			down = up = false;
			keys.Clear();
			touch = null;
		}

		internal static void Clear()
		{
			EndFrame();
			pendingDown = pendingUp = false;
			pendingKeys.Clear();
			pendingTouch = null;
			mousePosition = Vector3.zero;
		}
	}

	/// <summary>Ints, floats and strings by key; Save writes them to a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
					{
						string v = e.Value[1].GetString();
						switch (e.Value[0].GetString())
						{
							case "i": values[e.Key] = int.Parse(v); break;
							case "f": values[e.Key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
							default: values[e.Key] = v; break;
						}
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static void Save()
		{
			var data = new Dictionary<string, string[]>();
			foreach (var e in Values)
				data[e.Key] = new[] { e.Value is int ? "i" : e.Value is float ? "f" : "s",
					e.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : e.Value.ToString() };
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
		}

		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
	}

	/// <summary>Data files from the Resources folder beside the build, and prefabs that the host registered.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textTypes = { ".txt", ".xml", ".bytes", ".csv", ".json" };
		static readonly string[] soundTypes = { ".wav", ".ogg", ".mp3" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
			if (!cache.TryGetValue(path, out Object asset))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
				string file = Directory.Exists(folder) ? Array.Find(Directory.GetFiles(folder), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
				if (file == null) return null;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (Array.IndexOf(textTypes, ext) >= 0) asset = new TextAsset { text = File.ReadAllText(file) };
				else if (Array.IndexOf(soundTypes, ext) >= 0) asset = new AudioClip { length = SoundLength(file) };
				else return null;
				asset.name = Path.GetFileName(path);
				cache[path] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		// A WAV file's length from its header: data bytes over bytes per second.
		static float SoundLength(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			if (b.Length < 44 || b[0] != 'R') return 1f;
			int byteRate = BitConverter.ToInt32(b, 28);
			return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 1f;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in Engine.objects)
			{
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Completes at once, while Unity unloads asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// Only the ray's origin is used; the direction and distance are ignored, unlike Unity,
			// which casts along the direction up to the distance.
			Collider hit = Engine.HitAt(ray.origin, ray.origin.z);
			hitInfo = new RaycastHit { collider = hit };
			return hit != null;
		}
	}

	public class GUILayoutOption { }

	/// <summary>Immediate-mode GUI: nothing is drawn; a button returns true in the frame the host presses its label.</summary>
	public static class GUI
	{
		internal static string pressed;
		public static bool Button(Rect position, string text) { return text == pressed; }
		public static void Label(Rect position, string text) { Host.GuiLabels.Add(text); }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return text == GUI.pressed; }
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit);
		}

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			// Nothing plays and the call returns at once with true; the color and both modes are
			// ignored.
			Debug.Log("[movie] " + path);
			return true;
		}
	}

	/// <summary>The on-screen keyboard: the host types its text (Host.Type).</summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;
		public string text { get; set; }
		public bool wasCanceled { get; internal set; }
		public static TouchScreenKeyboard Open(string text) { return last = new TouchScreenKeyboard { text = text }; }
	}

	/// <summary>Downloads: only local file:// addresses load (at once); any other ends with an error.</summary>
	public class WWW
	{
		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW { error = File.Exists(url.Replace("file://", "")) ? null : "Couldn't open file " + url };
		}
	}

	/// <summary>Android JNI: records each call in the log; calls return default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("[JNI] new " + className + "(" + args.Length + " args)");
		}
		protected AndroidJavaObject(string className, bool isClass) { this.className = className; }
		public void Call(string methodName, params object[] args) { Debug.Log("[JNI] " + className + "." + methodName + "(" + args.Length + " args)"); }
		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("[JNI] " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName, true) : default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
