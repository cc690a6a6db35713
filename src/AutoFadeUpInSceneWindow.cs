/*
 * Fades a window and its whole child tree in from transparent. Start collects every exSprite below
 * this transform, and every exSpriteFont too when withFonts is set, and zeroes their alpha. Each
 * Update then raises all of them toward 1 through GlobalEffects, and the component destroys itself
 * once every fade reports done.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fades an opened close-up window in from transparent, its child sprites too, then removes
/// itself.
/// </summary>
public class AutoFadeUpInSceneWindow : MonoBehaviour
{
	public float fadeSpeed = 5.0f;
	protected bool withFonts;
	private List<exSprite> sprites = new List<exSprite>();
	private List<exSpriteFont> fonts = new List<exSpriteFont>();

	void Start()
	{
		Collect(transform);
		foreach (exSprite sprite in sprites)
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
		foreach (exSpriteFont font in fonts)
		{
			font.topColor = new Color(font.topColor.r, font.topColor.g, font.topColor.b, 0f);
			font.botColor = new Color(font.botColor.r, font.botColor.g, font.botColor.b, 0f);
		}
	}

	void Collect(Transform window)
	{
		if (window.GetComponent<exSprite>())
			sprites.Add(window.GetComponent<exSprite>());
		// withFonts has to be set before Start runs, which is why the subclass sets it in Awake.
		if (withFonts && window.GetComponent<exSpriteFont>())
			fonts.Add(window.GetComponent<exSpriteFont>());
		foreach (Transform child in window)
			Collect(child);
	}

	void Update()
	{
		// done starts true and each fade is ANDed in, so every fade still steps each frame; with
		// nothing collected the component removes itself in its first Update.
		bool done = true;
		foreach (exSprite sprite in sprites)
			done &= GlobalEffects.FadeUpExSprite(sprite, 1f, fadeSpeed);
		foreach (exSpriteFont font in fonts)
			done &= GlobalEffects.FadeUpExFont(font, 1f, fadeSpeed);
		if (done)
		{
			Destroy(this);
		}
	}
}
