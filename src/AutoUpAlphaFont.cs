using UnityEngine;

/// <summary>
/// Fades the object's sprite and font in, then removes itself.
/// </summary>
public class AutoUpAlphaFont : MonoBehaviour
{
	public float fadeSpeed = 5.0f;
	private exSprite sprite;
	private exSpriteFont font;

	void Start()
	{
		sprite = gameObject.GetComponent<exSprite>();
		font = gameObject.GetComponent<exSpriteFont>();
	}

	void Update()
	{
		bool spriteDone = !sprite || GlobalEffects.FadeUpExSprite(sprite, 1f, fadeSpeed);
		bool fontDone = !font || GlobalEffects.FadeUpExFont(font, 1f, fadeSpeed);
		if (spriteDone && fontDone)
		{
			Destroy(this);
		}
	}
}
