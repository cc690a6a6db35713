// Stand-in for the ex2D sprite plug-in: sprites, sprite fonts, sprite animations and the FPS counter.
// Nothing is drawn; the components keep the values that the game sets and reads, and an animation
// steps its frames in game time. The engine counts sprites and fonts as renderers for visibility.
using System.Collections.Generic;
using UnityEngine;
using ex2D;

/// <summary>Base of the ex2D drawables.</summary>
public class exPlane : MonoBehaviour { }

public class exSprite : exPlane
{
	public class Element { public string name; }

	public Color color = Color.white;
	public Vector2 scale = new Vector2(1, 1);
	/// <summary>Set by the scene: the name of the atlas texture the sprite shows.</summary>
	public string textureName = string.Empty;

	public void HFlip() { scale.x = -scale.x; }
	public Element GetCurrentElement() { return new Element { name = textureName }; }
}

public class exSpriteFont : exPlane
{
	public enum TextAlign { Left, Center, Right }

	public string text = string.Empty;
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public TextAlign textAlign;
	public bool useMultiline;
}

namespace ex2D
{
	/// <summary>A clip: its frame count and rate are set by the scene.</summary>
	public class exSpriteAnimClip
	{
		public string name;
		public int frames = 1;
		public float frameRate = 10f;
	}

	public class exSpriteAnimState
	{
		public float speed = 1f;
		internal exSpriteAnimClip clip;
		internal float time;
		internal bool playing;
	}
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations = new List<exSpriteAnimClip>();
	public exSpriteAnimClip defaultAnimation;
	public bool playAutomatically;
	exSpriteAnimState current;
	int frame;

	void Start()
	{
		if (playAutomatically && defaultAnimation != null) Play(defaultAnimation.name);
	}

	void Update()
	{
		if (current == null || !current.playing) return;
		current.time += Time.deltaTime * current.speed;
		frame = (int)(current.time * current.clip.frameRate);
		if (frame >= current.clip.frames - 1)
		{
			frame = current.clip.frames - 1;
			current.playing = false;
		}
		if (frame < 0) frame = 0;
	}

	public void Play(string name)
	{
		exSpriteAnimClip clip = animations.Find(c => c.name == name);
		if (clip == null) return;
		current = new exSpriteAnimState { clip = clip, playing = true };
		frame = 0;
	}

	public void PlayDefault()
	{
		if (defaultAnimation != null) Play(defaultAnimation.name);
	}

	public void Stop()
	{
		if (current != null) current.playing = false;
	}

	public bool IsPlaying(string name = "")
	{
		return current != null && current.playing && (string.IsNullOrEmpty(name) || current.clip.name == name);
	}

	public int GetCurFrameIndex() { return frame; }

	public void SetFrame(string name, int index)
	{
		exSpriteAnimClip clip = animations.Find(c => c.name == name);
		if (clip == null) return;
		if (current == null || current.clip != clip) current = new exSpriteAnimState { clip = clip };
		frame = index < clip.frames ? index : clip.frames - 1;
		current.time = frame / clip.frameRate;
	}

	public exSpriteAnimState GetCurrentAnimation() { return current; }
}

public class exFPS : MonoBehaviour
{
	public static float fps { get { return 1f / Time.deltaTime; } }
}
