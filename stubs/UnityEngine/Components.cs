// Stand-in for the Unity 4 engine (UnityEngine): colliders, renderers, cameras, audio, legacy animation
// and the asset types. Sound and animation run in game time only; nothing is drawn or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>Set by the scene: trigger messages need one collider of the pair to be a trigger.</summary>
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		/// <summary>Set by the scene; the box that mouse clicks, raycasts and triggers test.</summary>
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; } = new Material();
	}

	public class ParticleRenderer : Renderer { }

	public class Material
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Color GetColor(string name) { return values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetColor(string name, Color color) { values[name] = color; }
		public void SetFloat(string name, float value) { values[name] = value; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Camera c in g.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>
		/// Points are always mapped as an orthographic camera with orthographicSize as half the
		/// view height, whereas a Unity camera set to perspective maps them differently.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		internal bool InView(Vector3 w)
		{
			Vector3 c = transform.position;
			return System.Math.Abs(w.x - c.x) <= orthographicSize * Screen.width / Screen.height && System.Math.Abs(w.y - c.y) <= orthographicSize;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}

		public float GetScreenWidth() { return Screen.width; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
			Debug.Log("[audio] " + name + " plays " + (clip ? clip.name : "nothing") + " at volume " + volume.ToString("0.##"));
		}

		public void Stop() { playing = false; }

		public bool isPlaying
		{
			get { return playing && clip && (loop || Time.time < startedAt + clip.length); }
		}
	}

	public class AnimationState
	{
		public string name;
		/// <summary>Set by the scene: the clip's length in seconds.</summary>
		public float length;
		public float speed = 1f;
		internal float time;
	}

	/// <summary>Legacy animation: plays named clips (their lengths set by the scene) in game time.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly Queue<AnimationState> queued = new Queue<AnimationState>();
		AnimationState current;
		float lastUpdate;

		/// <summary>Host side: the scene adds a clip of this length.</summary>
		public AnimationState AddClip(string clipName, float length)
		{
			var s = new AnimationState { name = clipName, length = length };
			states.Add(s);
			return s;
		}

		void Advance()
		{
			float now = Time.time;
			while (current != null && now > lastUpdate)
			{
				float left = (current.length - current.time) / (current.speed == 0 ? 1e-6f : System.Math.Abs(current.speed));
				// Time advances by the absolute speed, so a negative speed still runs the clip
				// forward here, whereas in Unity a negative speed plays a legacy clip backwards.
				if (now - lastUpdate < left) { current.time += (now - lastUpdate) * System.Math.Abs(current.speed); break; }
				lastUpdate += left;
				current.time = 0;
				current = queued.Count > 0 ? queued.Dequeue() : null;
			}
			lastUpdate = now;
		}

		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		public bool Play(string clipName)
		{
			Advance();
			AnimationState s = states.Find(st => st.name == clipName);
			if (s == null) return false;
			queued.Clear();
			current = s;
			s.time = 0;
			return true;
		}

		public AnimationState PlayQueued(string clipName)
		{
			Advance();
			AnimationState s = states.Find(st => st.name == clipName);
			if (s == null) return null;
			if (current == null) { current = s; s.time = 0; }
			else queued.Enqueue(s);
			return s;
		}

		public bool IsPlaying(string clipName) { Advance(); return current != null && current.name == clipName; }
		public bool isPlaying { get { Advance(); return current != null; } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture2D : Object { }
}
