/*
 * Sets the camera size and caches the scene and GUI fade sprites in static fields on first use.
 * Each frame it then fades the scene sprite toward zero and copies its colour to the GUI sprite,
 * forcing the GUI alpha to 0 at the end.
 */
using UnityEngine;

public class FadeDownOnPrefabLoaded : MonoBehaviour
{
	private bool fadeDown;
	private static exSprite fadeObj;
	private static exSprite fadeObjGUI;

	void Start()
	{
		Camera.main.orthographicSize = 384.0f;

		if (!fadeObj)
		{
			fadeObj = GameObject.Find("FadeObject").GetComponent<exSprite>();
		}
		if (!fadeObjGUI)
		{
			fadeObjGUI = GameObject.Find("GUI_FADE").GetComponent<exSprite>();
		}

		fadeDown = true;
	}

	void Update()
	{
		if (fadeDown)
		{
			fadeDown = !GlobalEffects.FadeDownExSprite(fadeObj, 0f, 5.0f);
			fadeObjGUI.color = fadeObj.color;

			if (!fadeDown)
			{
				fadeObjGUI.color = new Color(fadeObjGUI.color.r, fadeObjGUI.color.g, fadeObjGUI.color.b, 0);
			}
		}
	}
}
