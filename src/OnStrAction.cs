/*
 * Replays a saved one-time scene change when its object starts. If PlayerPrefs holds a nonzero
 * value under actionID plus the player key, Start runs DoAction. DoAction plays the listed
 * animations, shows or hides sprites by alpha, and toggles colliders and objects. It also enables
 * further objects and records their names for later loads. When nothing is stored, Start does
 * nothing.
 */
using UnityEngine;

public class OnStrAction : MonoBehaviour {

	public string actionID = string.Empty;
	public bool DeleteThis;
	public bool FadeThis;
	public exSprite[] ShowObjects;
	public exSprite[] HideObjects;
	public GameObject[] EnableObjects;
	public GameObject[] DisableObject;
	 
	public Transform[] enableColider;
	public Transform[] disableColider;

    public exSpriteAnimation[] playExAnimation;

	int isActive = 0;
	string profileName = GameData.CurrentProfileName;

	// Use this for initialization
	void Start ()
	{
		isActive = PlayerPrefs.GetInt(actionID + "_" + GameData.PlayerSaveKey, 0);
		
		if (isActive == 0)
			return;
		
		// Destroy takes effect after the current frame, so DoAction still runs on this object
		// first.
		if (DeleteThis)
			Destroy(gameObject);

		DoAction ();
	}
	
	void DoAction ()
	{

        // The steps run in a fixed order. Hiding comes after showing, so a sprite in both arrays
        // ends transparent. DisableObject runs before EnableObjects, so an object in both ends
        // active.
        if (playExAnimation.Length > 0)
        {
            for (int i = 0; i < playExAnimation.Length; i++)
            {
                playExAnimation[i].PlayDefault();
                playExAnimation[i].playAutomatically = true;
            }
        }


		if (ShowObjects.Length > 0)
		{
			ShowAllObjects (ShowObjects);
		}
		
		if (enableColider.Length > 0)
		{
			EnableColiders();
		}
		if (disableColider.Length > 0)
		{
			DisableColiders();
		}
		
		if (HideObjects.Length > 0)
		{
			HideAllObjects (HideObjects);
		}
		
		if (DisableObject.Length > 0)
		{
			DisableObjects ();
		}
		
		if (EnableObjects.Length > 0)
		{
			for (int i = 0; i < EnableObjects.Length; i++)
			{
				// An object already under a parent named FindedObjects is skipped: it is neither
				// recorded nor activated.
				if (!EnableObjects[i].transform.parent || EnableObjects[i].transform.parent.name != "FindedObjects")
				{
					// Each enabled object takes the next numbered slot of the current prefab's list,
					// the one SaveLoad.LoadEnabledObjects reads.
					SaveLoad.SaveEnabledObjects(EnableObjects[i].name);
					EnableObjects[i].SetActive(true);
				}
			}
		}
	}
	
	void ShowAllObjects (exSprite[] Objects)
	{
		for (int i = 0; i < Objects.Length; i++)
		{
			Objects[i].color = new Color (1, 1, 1, 1);
		}
	}
	void HideAllObjects (exSprite[] Objects)
	{
		for (int i = 0; i < Objects.Length; i++)
		{
			Objects[i].color = new Color (1, 1, 1, 0);
		}
	}
	
	void EnableColiders()
	{
		for (int i = 0; i < enableColider.Length; i++)
		{
			enableColider[i].collider.enabled = true;
		}
	}
	void DisableObjects()
	{
		for (int i = 0; i < DisableObject.Length; i++)
		{
			DisableObject[i].SetActive(false);
		}
	}
	
	void DisableColiders()
	{
		for (int i = 0; i < disableColider.Length; i++)
		{
			disableColider[i].collider.enabled = false;
		}
	}
}
