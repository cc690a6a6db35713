/*
 * Spawns one fade sprite from resources unless an object of that name already exists, then holds
 * the shared window-open flag for half a second so clicks wait.
 */
using UnityEngine;

public class AddFadeOnScene : MonoBehaviour
{
	GameObject fade;
	private exSprite sprite;
	private bool colored;

	void Awake()
	{
		if (GameObject.Find("FadeObject"))
		{
			return;
		}

		fade = (GameObject) Resources.Load("FadeObject");
		fade = (GameObject) Instantiate(fade, new Vector3(0.0f, 0.0f, -1600), Quaternion.identity);
		fade.name = "FadeObject";
		sprite = fade.GetComponent<exSprite>();
		colored = true;
		GameData.windowIsOpen = true;
		Invoke("SetClicableScene", 0.5f);
	}

	void SetClicableScene()
	{
		GameData.windowIsOpen = false;
	}
}
