/*
 * Raises its sprite's alpha each frame through GlobalEffects.FadeUpExSprite, then removes this
 * component once alpha reaches 1.
 */
using UnityEngine;

public class AutoUpAlpha : MonoBehaviour
{
	private bool up;
	private exSprite sprite;
	public float newAlpha = 1.0f;
	public float fadeSpeed = 5.0f;

	void Start()
	{
		sprite = gameObject.GetComponent < exSprite>();
	}

	void Update ()
	{
		if (sprite.color.a < 1.0f)
		{
			up = GlobalEffects.FadeUpExSprite(sprite, newAlpha, fadeSpeed);
		}
		else
		{
			Destroy(this);
		}
	}
}
