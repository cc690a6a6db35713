// Stand-in for the Unity 4 engine (UnityEngine): objects, game objects, components and transforms.
// No renderer and no real physics; it keeps the scene graph and runs the scripts' messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj)
		{
			if (Alive(obj) && !Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Transform t = go.transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (Object o in map.Values)
				if (o is GameObject g) { g.asset = Engine.buildingAsset; if (!g.asset) Engine.objects.Add(g); }
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.ApplyActivation(Engine.ActiveStates(copy, false));
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, true);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.activeSelf = source.activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var clone = (Component)c.MemberwiseClone();
				clone.Attach(copy);
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Fields that pointed into the original now point at the copy's counterparts, as Unity does.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					else if (v is Array a && !(v is string))
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						f.SetValue(c, na);
					}
					else if (v is IList l && v.GetType().IsGenericType)
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, nl);
					}
				}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, asset, dying;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool raw)
		{
			this.name = name;
			asset = Engine.buildingAsset || raw;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			if (!asset) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !asset && !dying && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			var before = Engine.ActiveStates(this);
			activeSelf = value;
			Engine.ApplyActivation(before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			if (c is MonoBehaviour) Engine.SerializedDefaults(c);
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy && Engine.loading == 0) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				while (i >= 0 && t.parent != null && t.parent.name == path[i]) { t = t.parent; i--; }
				if (i < 0 && (path.Length == 1 || !name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal virtual void Attach(GameObject go) { owner = go; destroyed = false; }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
				{
					if (!mb.awoken) { if (value && Engine.loading == 0) Engine.Wake(mb); }
					else Engine.Send(mb, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal override void Attach(GameObject go) { base.Attach(go); awoken = started = false; }

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only world position is kept across the reparent; Unity also keeps world rotation
				// and scale.
				Vector3 world = position;
				var before = Engine.ActiveStates(gameObject);
				SetParentRaw(value);
				position = world;
				Engine.ApplyActivation(before);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			// World position here is just the parent's world position plus localPosition, so
			// parent rotation and scale are ignored, unlike Unity, which applies both.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		/// <summary>
		/// rotation is the same value as localRotation in this stub, unlike Unity, where rotation
		/// is the world rotation including every parent's.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		/// <summary>
		/// eulerAngles reads and writes the local rotation here, while Unity's eulerAngles is the
		/// world rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				// Space.Self turns the translation only by the z Euler angle, a rotation in the
				// x-y plane. Unity uses the full local rotation. For example, z = 90 turns (1,0,0)
				// into about (0,1,0).
				double a = localRotation.eulerAngles.z * Math.PI / 180.0;
				translation = new Vector3((float)(translation.x * Math.Cos(a) - translation.y * Math.Sin(a)),
					(float)(translation.x * Math.Sin(a) + translation.y * Math.Cos(a)), translation.z);
			}
			position = position + translation;
		}

		/// <summary>
		/// Rotate adds Euler angles componentwise, unlike Unity, which composes a quaternion
		/// rotation in local space.
		/// </summary>
		public void Rotate(Vector3 euler) { eulerAngles = eulerAngles + euler; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}
}
