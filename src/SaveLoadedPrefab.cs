using UnityEngine;

// Save Last Scene Name

public class SaveLoadedPrefab : MonoBehaviour {
	static GameObject scene;
	string SceneName;

	// Use this for initialization
	void Start ()
	{
		GetLastScene();
	}
	
	void GetLastScene ()
	{
		if (LoadScenePrefab.currentPrefab == string.Empty)
		{
			if (!scene)
			{
				scene = GameObject.Find("@Scene"); 
			}
			
			if (scene)
				SceneName = scene.transform.GetChild(0).name;
		}
		else 
		{
			SceneName = LoadScenePrefab.currentPrefab;
		}
		
		// Split at parentheses keeps only the part before "(Clone)"; with no scene there is no name.
		if (SceneName != null)
			PlayerPrefs.SetString("Last_Scene_Name_" + GameData.PlayerSaveKey, SceneName.Split(new char[] {'(', ')'})[0]);
	}
}
