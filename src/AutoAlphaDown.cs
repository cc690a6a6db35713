using UnityEngine;

/// <summary>
/// Fades the object's sprite and font out, then removes itself.
/// </summary>
public class AutoAlphaDown : MonoBehaviour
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
		bool spriteDone = !sprite || GlobalEffects.FadeDownExSprite(sprite, 0f, fadeSpeed);
		bool fontDone = !font || GlobalEffects.FadeDownExFont(font, 0f, fadeSpeed);
		if (spriteDone && fontDone)
		{
			Destroy(this);
		}
	}
}
