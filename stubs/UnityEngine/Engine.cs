// Stand-in for the Unity 4 engine's player loop: it runs the scripts' messages by name, as Unity does
// (Awake, OnEnable, Start, Update, mouse messages, Invoke, coroutines, visibility and trigger messages,
// OnGUI, Destroy at the end of the frame, level loads). Host is the host side: what the engine and its
// scenes do by themselves (run a frame, press the mouse, type a key, register scenes and prefabs).
// Host is used only by example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float at; }
		internal class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public Coroutine handle; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Routine> routines = new List<Routine>();
		internal static bool buildingAsset;
		internal static int loading;
		internal static string pendingLevel;
		internal static bool pendingAdditive;
		internal static AsyncOperation pendingOperation;
		internal static GameObject mouseHover, mouseDownTarget;
		internal static readonly Dictionary<GameObject, bool> visible = new Dictionary<GameObject, bool>();
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args.Length > 0 ? args : new object[] { null });
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void SendAll(GameObject go, string name, bool enabledOnly, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && (!enabledOnly || mb.enabled)) Send(mb, name, args);
		}

		// As Unity's serialization does, a script's serialized fields are never null: strings are
		// empty, arrays and lists empty, serializable classes made.
		internal static void SerializedDefaults(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, string.Empty);
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			Send(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static List<(GameObject, bool)> ActiveStates(GameObject go, bool? state = null)
		{
			return Tree(go).Select(g => (g, state ?? g.activeInHierarchy)).ToList();
		}

		internal static void ApplyActivation(List<(GameObject, bool)> before)
		{
			if (loading > 0) return;
			foreach (var (g, was) in before)
			{
				bool now = g.activeInHierarchy;
				if (was == now) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now && !mb.awoken) Wake(mb);
					else if (mb.enabled && mb.awoken) Send(mb, now ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, handle = new Coroutine() };
			r.stack.Push(routine);
			Step(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			try
			{
				while (r.stack.Count > 0)
				{
					IEnumerator top = r.stack.Peek();
					if (!top.MoveNext()) { r.stack.Pop(); continue; }
					if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
					r.wait = top.Current;
					if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			r.handle.done = true;
		}

		static bool Ready(Routine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.time >= r.until - 0.0001f;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				default: return true;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>();
		}

		internal static void Frame()
		{
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			MouseEvents();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.started = true; Send(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "Update");
			foreach (Pending p in invokes.Where(p => p.at <= Time.time + 0.0001f).ToArray())
			{
				invokes.Remove(p);
				MethodInfo m = FindMethod(p.owner.GetType(), p.method);
				if (p.owner && m != null) Send(p.owner, p.method);
				else if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Ready(r)) Step(r);
				if (r.handle.done) routines.Remove(r);
			}
			Visibility();
			Triggers();
			GUI.pressed = Input.pressedButton;
			Host.GuiLabels.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && !mb.destroyed) Send(mb, "OnGUI");
			GUI.pressed = null;
			EndOfFrame();
			Input.EndFrame();
		}

		internal static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				if (!pendingAdditive)
					foreach (GameObject g in objects.ToArray())
						if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
				if (Host.scenes.TryGetValue(level, out Action build)) Load(build);
				else Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				if (pendingOperation != null) pendingOperation.isDone = true;
				pendingOperation = null;
			}
		}

		// Builds objects as a scene load does: Awake and OnEnable only once every object is there.
		internal static void Load(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading == 0)
				foreach (GameObject g in objects.ToArray())
					if (g.activeInHierarchy)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && !mb.destroyed && g.activeInHierarchy) Wake(mb);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				var tree = Tree(go).ToList();
				foreach (GameObject g in tree)
					if (g.activeInHierarchy) SendAll(g, "OnDisable", true);
				// As in Unity, a destroyed hierarchy is inactive during its OnDestroy messages.
				foreach (GameObject g in tree) g.dying = true;
				foreach (GameObject g in tree) SendAll(g, "OnDestroy", false);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
					visible.Remove(g);
				}
				go.transform.SetParentRaw(null);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
					Send(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// The box of a collider in world space: BoxCollider center and size, scaled by the transform.
		internal static bool Box(Collider c, out Vector3 center, out Vector3 half)
		{
			center = half = Vector3.zero;
			if (!(c is BoxCollider box) || !c.enabled || c.destroyed || !c.gameObject.activeInHierarchy) return false;
			Vector3 s = c.transform.lossyScale;
			center = c.transform.position + new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
			half = new Vector3(Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2, Math.Abs(box.size.z * s.z) / 2);
			return true;
		}

		internal static Collider HitAt(Vector3 point, float fromZ = float.NegativeInfinity)
		{
			Collider best = null;
			float bestZ = float.PositiveInfinity;
			foreach (GameObject g in objects.ToArray())
				foreach (Collider c in g.GetComponents<Collider>())
					if (Box(c, out Vector3 center, out Vector3 half)
						&& Math.Abs(point.x - center.x) <= half.x && Math.Abs(point.y - center.y) <= half.y
						&& center.z + half.z >= fromZ && center.z - half.z < bestZ)
					{
						best = c;
						bestZ = center.z - half.z;
					}
			return best;
		}

		static void MouseEvents()
		{
			Camera cam = Camera.main;
			Vector3 point = cam ? cam.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
			Collider hit = HitAt(point);
			GameObject over = hit ? hit.gameObject : null;
			// As in Unity, mouse and trigger messages reach disabled scripts too.
			if (mouseHover && mouseHover != over) SendAll(mouseHover, "OnMouseExit", false);
			if (over && over != mouseHover) SendAll(over, "OnMouseEnter", false);
			mouseHover = over;
			if (over) SendAll(over, "OnMouseOver", false);
			if (Input.GetMouseButtonDown(0) && over) { mouseDownTarget = over; SendAll(over, "OnMouseDown", false); }
			if (Input.GetMouseButtonUp(0) && mouseDownTarget)
			{
				GameObject target = mouseDownTarget;
				mouseDownTarget = null;
				SendAll(target, "OnMouseUp", false);
			}
		}

		static void Visibility()
		{
			Camera cam = Camera.main;
			foreach (GameObject g in objects.ToArray())
			{
				bool hasRenderer = false, shown = false;
				foreach (Component c in g.components)
				{
					if (c is Renderer r) { hasRenderer = true; shown |= r.enabled; }
					else if (c is exPlane p) { hasRenderer = true; shown |= p.enabled; }
				}
				if (!hasRenderer) continue;
				bool now = shown && g.activeInHierarchy && cam && cam.InView(g.transform.position);
				visible.TryGetValue(g, out bool was);
				if (now == was) continue;
				visible[g] = now;
				SendAll(g, now ? "OnBecameVisible" : "OnBecameInvisible", false);
			}
		}

		static void Triggers()
		{
			var colliders = objects.ToArray().SelectMany(g => g.GetComponents<Collider>()).Where(c => Box(c, out _, out _)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				// The collider's object and its parents get the message, as a rigidbody on a parent would.
				var receivers = new List<GameObject>();
				for (Transform t = a.transform; t != null; t = t.parent)
					if (t.gameObject.components.OfType<MonoBehaviour>().Any(mb => FindMethod(mb.GetType(), "OnTriggerEnter") != null)) receivers.Add(t.gameObject);
				if (receivers.Count == 0) continue;
				Box(a, out Vector3 ca, out Vector3 ha);
				foreach (Collider b in colliders)
				{
					if (b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					Box(b, out Vector3 cb, out Vector3 hb);
					if (Math.Abs(ca.x - cb.x) > ha.x + hb.x || Math.Abs(ca.y - cb.y) > ha.y + hb.y || Math.Abs(ca.z - cb.z) > ha.z + hb.z) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						foreach (GameObject receiver in receivers) SendAll(receiver, "OnTriggerEnter", false, b);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	/// <summary>Host side of the stand-in engine, for example/ and tests/ only.</summary>
	public static class Host
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>Every line the game and the stand-ins logged since the last Reset.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>The texts that GUI.Label drew in the last frame.</summary>
		public static readonly List<string> GuiLabels = new List<string>();
		/// <summary>When false, log lines are kept in Log but not printed.</summary>
		public static bool Echo = true;

		/// <summary>A fresh engine: no objects, time zero, no input; PlayerPrefs read again from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.destroyQueue.Clear();
			Engine.invokes.Clear();
			Engine.routines.Clear();
			Engine.visible.Clear();
			Engine.touching.Clear();
			Engine.pendingLevel = null;
			Engine.mouseHover = Engine.mouseDownTarget = null;
			scenes.Clear();
			sceneOrder.Clear();
			prefabs.Clear();
			Log.Clear();
			Time.time = 0;
			Input.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
			TouchScreenKeyboard.last = null;
			GoogleIAB.Forget();
			Language.Forget();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.systemLanguage = SystemLanguage.English;
			GooglePlayDownloader.expansionFolder = null;
			Screen.width = 1024;
			Screen.height = 768;
		}

		/// <summary>The program quits: every object is destroyed with its messages and PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.transform.parent == null) Engine.DestroyNow(g);
			PlayerPrefs.Save();
		}

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) Engine.Frame();
		}

		public static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f) Engine.Frame();
		}

		/// <summary>Builds objects as a scene load does: their Awake and OnEnable run once all are built.</summary>
		public static void Load(Action build) { Engine.Load(build); }

		/// <summary>Registers the builder that Application.LoadLevel runs for this scene (its build index is the order of registration).</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		/// <summary>Builds a prefab asset (not in the scene) that Resources.Load returns under this path.</summary>
		public static GameObject RegisterPrefab(string path, Action<GameObject> build)
		{
			Engine.buildingAsset = true;
			try
			{
				var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				build(root);
				prefabs[path] = root;
				return root;
			}
			finally { Engine.buildingAsset = false; }
		}

		public static void MoveMouse(Vector3 screenPoint) { Input.mousePosition = screenPoint; }
		public static void MouseDown() { Input.pendingDown = true; }
		public static void MouseUp() { Input.pendingUp = true; }

		/// <summary>Moves the mouse over the centre of the object's collider (or its position).</summary>
		public static void Point(GameObject go)
		{
			Vector3 world = go.transform.position;
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box != null && Engine.Box(box, out Vector3 center, out _)) world = center;
			Camera cam = Camera.main;
			MoveMouse(cam ? cam.WorldToScreenPoint(world) : world);
		}

		/// <summary>Presses and releases the mouse at the object's collider centre, one frame each.</summary>
		public static void Click(GameObject go)
		{
			Point(go);
			MouseDown();
			Engine.Frame();
			MouseUp();
			Engine.Frame();
		}

		/// <summary>Taps a key: it is down (GetKey, GetKeyDown) during the next frame.</summary>
		public static void Key(string key)
		{
			Input.pendingKeys.Add(key.ToLowerInvariant());
			Engine.Frame();
		}

		/// <summary>A moving touch with this delta during the next frame; the mouse position follows it.</summary>
		public static void Touch(Vector2 delta)
		{
			Input.mousePosition = Input.mousePosition + new Vector3(delta.x, delta.y, 0);
			Input.pendingTouch = new Touch { deltaPosition = delta, phase = TouchPhase.Moved };
			Engine.Frame();
		}

		/// <summary>Types into the on-screen keyboard that the game opened last.</summary>
		public static void Type(string text)
		{
			if (TouchScreenKeyboard.last != null) TouchScreenKeyboard.last.text = text;
		}

		/// <summary>Presses the GUI or GUILayout button with this label during the next frame.</summary>
		public static void PressButton(string label)
		{
			Input.pressedButton = label;
			Engine.Frame();
			Input.pressedButton = null;
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}
	}
}
