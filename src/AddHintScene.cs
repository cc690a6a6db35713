/*
 * A mouse click looks up the hint scene named sceneName in SceneHint.allScenes and appends it to
 * SceneHint.scenesDataList, so repeated clicks add it again; a miss logs an error.
 */
using UnityEngine;

public class AddHintScene : MonoBehaviour
{
	
	public string sceneName;
	// Use this for initialization
	void Start ()
	{}
	
	// Update is called once per frame
	void Update ()
	{}
	
	void OnMouseDown ()
	{
		FoundPosition ();
	}
	
	void FoundPosition ()
	{
	    HintSceneObject scene = SceneHint.allScenes.Find(obj => obj.sceneName == sceneName);
		if (scene != null)
		{
			Debug.LogError(scene.sceneName + " <<<<<<<<<<<<<<<<<<<<<<<<<");
			SceneHint.scenesDataList.Add (scene);
		}
		else
		{
			Debug.LogError("Error. Hint scene object dont found!!!");
		}
	}
}
