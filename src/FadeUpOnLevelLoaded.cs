/*
 * Finds the fade sprite by name, moves it to the camera's x and y, and lowers its alpha from 1
 * until it reaches 0, with the static startFade flag as the running switch.
 */
using UnityEngine;

public class FadeUpOnLevelLoaded : MonoBehaviour
{
	exSprite fadeObject;
	float alpha = 1.0f;
	public float fadeSpeed = 0.01f;
	public static bool startFade = false;

	void Start()
	{ 
		if (GameObject.Find("FadeObject") != null)
		{
			fadeObject = GameObject.Find("FadeObject").GetComponent<exSprite>();
		}
		else
		{
			fadeObject = GameObject.Find("FadeObject(Clone)").GetComponent<exSprite>();
		}

		if (fadeObject != null)
		{
			fadeObject.transform.position = new Vector3 (Camera.main.transform.position.x,
			                                             Camera.main.transform.position.y, -410f);
			startFade = true;
		}
	}

	void Update()
	{
		if (startFade)
		{
			// The colour is forced to black, and alpha drops per frame rather than per second, so
			// with 0.01 the fade takes about 100 frames.
			fadeObject.color = new Color(0.0f, 0.0f, 0.0f, alpha -= fadeSpeed);
		}
		if (alpha <= 0.0f && startFade)
		{
			startFade = false;
		}
	}
}
