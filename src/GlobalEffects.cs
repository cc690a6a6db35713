/*
 * Static helpers for other scripts: sounds loaded from Resources/Sounds, a volume refresh for
 * sounds started here, per-frame alpha fades for sprites and sprite fonts, and a window close that
 * fades child sprites. The fade helpers move alpha by deltaTime times speed on each call and
 * return true once the target is reached, so callers invoke them every frame until they do.
 */
using System.Collections.Generic;
using UnityEngine;

class GlobalEffects : MonoBehaviour
{
	/// <summary>
	/// Created by the first PlaySound; entries become null when their objects are destroyed, and
	/// the volume loop skips those.
	/// </summary>
	public static List<AudioSource> audioSources;

    public static void PlaySound(string Name, bool Loop = false)
    {
		if (audioSources == null)
		{
			audioSources = new List<AudioSource>();
		}

        // Each call makes a new object holding one AudioSource, with DisableOnSoundEnd added to
        // it.
        GameObject snd = new GameObject();
		snd.name = "GlobalEffects_Audio";
        AudioClip clip = Resources.Load("Sounds/" + Name, typeof(AudioClip)) as AudioClip;
		AudioSource asource = snd.AddComponent<AudioSource>();
		asource.playOnAwake = false;
		asource.clip = clip;
		asource.volume = GameData.SfxVolume;
		asource.loop = Loop;
		asource.Play();
		audioSources.Add(asource);
		snd.AddComponent<DisableOnSoundEnd>();
    }

	public static void UpdateSoundsVolume()
	{
		for (int i = 0; i < audioSources.Count; i++)
		{
			if (audioSources[i] != null)
			{
				audioSources[i].volume = GameData.SfxVolume;
			}
		}
	}

	public static bool FadeUpExSprite(exSprite sprite, float fadeToValue, float fadeSpeed)
	{
		// Alpha can overshoot by up to one step: from 0.9 with speed 5 and deltaTime 0.04, one
		// call sets 1.1 and the next returns true.
		if (sprite.color.a < fadeToValue)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,
			                         sprite.color.a + Time.deltaTime*fadeSpeed);
			return false;
		}
		else
		{
			return true;
		}
	}

	public static bool FadeDownExSprite(exSprite sprite, float fadeToValue, float fadeSpeed)
	{
		if (sprite.color.a > fadeToValue)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,
			                         sprite.color.a - Time.deltaTime*fadeSpeed);
			return false;
		}
		else
		{
			return true;
		}
	}

	public static bool FadeUpExFont(exSpriteFont font, float fadeToValue, float fadeSpeed)
	{
		// Only botColor's alpha decides progress; topColor moves by the same step.
		if (font.botColor.a < fadeToValue)
		{
			font.botColor = new Color(font.botColor.r, font.botColor.g, font.botColor.b,
			                         font.botColor.a + Time.deltaTime*fadeSpeed);
			font.topColor = new Color(font.topColor.r, font.topColor.g, font.topColor.b,
			                          font.topColor.a + Time.deltaTime*fadeSpeed);
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public static bool FadeDownExFont(exSpriteFont font, float fadeToValue, float fadeSpeed)
	{
		if (font.botColor.a > fadeToValue)
		{
			font.botColor = new Color(font.botColor.r, font.botColor.g, font.botColor.b,
			                          font.botColor.a - Time.deltaTime*fadeSpeed);
			font.topColor = new Color(font.topColor.r, font.topColor.g, font.topColor.b,
			                          font.topColor.a - Time.deltaTime*fadeSpeed);
			return false;
		}
		else
		{
			return true;
		}
	}
	
	public static bool CloseWindow(Transform window, bool diactivColider, float speed = 5.0f)
	{
		bool fin = true;

		// A missing window counts as closed and still clears windowIsOpen.
		if (!window)
		{
			Debug.LogError("Close window error");
			GameData.windowIsOpen = false;
			return true;
		}
		
		// The close is reported done as soon as any one child sprite reaches alpha 0, which clears
		// windowIsOpen. Otherwise each sprite child fades one step and false is returned.
		foreach (Transform child in window)
		{	
			if (child.collider && diactivColider) 
			{
				child.collider.enabled = false;
			}

			exSprite childSprite = child.GetComponent<exSprite>();

			if (childSprite)
			{
				FadeDownExSprite(childSprite, 0.0f, speed);
				if (childSprite.color.a <= 0.0f)
				{
					fin = false;
				}
			}

			if (!fin)
			{
				GameData.windowIsOpen = false;

				return true;
			}
		}

		return !fin;
	}
}
