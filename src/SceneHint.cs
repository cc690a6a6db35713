/*
 * Static lists shared by every `SceneHint` track which scenes a hint should point to. A click on
 * this object records the scene being left in `scenesDataList` when the auto hint reports a hint
 * object, or removes it when not. This object then becomes `previousScene`. `GetHintPosition`
 * returns the first current-scene entry that is also listed, else `GetBackScene`. `OnDisable`
 * clears `inCurrentScene` and drops this object's first-entry record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a scene name with a position. The helpers match entries by `sceneName`, while
/// `Contains`/`Remove` in `OnDisable` match by reference.
/// </summary>
public class HintSceneObject
{
	public string sceneName;
	public Vector3 position;
	public HintSceneObject(string sceneName,Vector3 position)
	{
		this.sceneName=sceneName;
		this.position=position;
	}
}

public class SceneHint : MonoBehaviour {
    public bool getBack;
	public Transform positionForHint;
	public static  List<HintSceneObject> scenesDataList;
	public static HintSceneObject previousScene;
	public static List<HintSceneObject> inCurrentScene;
	public static HintSceneObject GetBackScene; 
	public static List<HintSceneObject> allScenes;
	private static AutoHint autoHint;
	private bool added;
	private HintSceneObject firstAddScene;
	// Use this for initialization
	void Start () 
	{
		// The first instance only creates `allScenes` and does not add itself; later instances add
		// themselves if their name is absent.
		if(allScenes==null)
		{
			allScenes= new List<HintSceneObject>();
		}
		else
		{
			HintSceneObject findScene = allScenes.Find(obj => obj.sceneName == gameObject.name);
			if(findScene==null)
			{
				if(positionForHint)
				allScenes.Add(new HintSceneObject(gameObject.name,positionForHint.position));
				else
				allScenes.Add(new HintSceneObject(gameObject.name,transform.position));
			}
		}
		if(scenesDataList==null)
			scenesDataList = new List<HintSceneObject>();	
		// Registration in `inCurrentScene` or as `GetBackScene` is delayed by 0.1 s.
		Invoke("AddObjInCurrentScene",0.1f);
		if(autoHint==null)
			autoHint = GameObject.Find("HINT_HUD").GetComponent<AutoHint>();
        if(!getBack)
            AddOnFirstStart();
	}

    void AddObjInCurrentScene()
    {
		if(!getBack)
		{
	        if (inCurrentScene == null)
	            inCurrentScene = new List<HintSceneObject>();
	        inCurrentScene.Add(new HintSceneObject(gameObject.name,transform.position));
		}
		else
		{
			GetBackScene=new HintSceneObject(gameObject.name,transform.position);
		}
    }

    void AddOnFirstStart()
    {
        // The key is per scene and per player. It is set to 1 on the first click, so a scene is
        // auto-listed at start only until it has been entered.
        int done = PlayerPrefs.GetInt("First_enter_in_Scene_" + gameObject.name + "_user:" + GameData.PlayerSaveKey, 0);
        if (done == 1)
            return;
        if (positionForHint)
            firstAddScene = new HintSceneObject(gameObject.name, positionForHint.position);
        else
            firstAddScene = new HintSceneObject(gameObject.name, transform.position);
        AddScene(firstAddScene);
    }

	void OnDestroy()
	{
	}
	public void AddScene(HintSceneObject sceneData)
	{
		scenesDataList.Add(sceneData);
	}
	public static Vector3 GetHintPosition()
	{	
        // With nothing listed, the back-scene position is returned.
        if(scenesDataList.Count==0)
        {
            Debug.LogError("scenesDataList.Count == 0 , GetBackScene.position = " + GetBackScene.position);
            return GetBackScene.position;
        }
		// The order of `inCurrentScene` decides the result. If it holds [A, B] and the list holds
		// B then A, A's position is returned.
		for (int i = 0; i < inCurrentScene.Count; i++)
		{
			for (int j = 0; j < scenesDataList.Count; j++)
			{
				if (inCurrentScene[i].sceneName == scenesDataList[j].sceneName)
                {
                    Debug.LogError("goToScenePosition hint on SCENE: "+scenesDataList[j].sceneName);
					return inCurrentScene[i].position;
                }
			}
		}
        return GetBackScene.position;
	}
    public void ClearData()
    {
        scenesDataList.Clear();
    }
	bool LiastContainsObj(string name)
	{
		if(scenesDataList.Count==0)
			return false;
		for(int i=0;i<scenesDataList.Count;i++)
		{
			if(name==scenesDataList[i].sceneName)
				return true;
		}
		return false;
	}
	int LiastContainsObjInListPos(string name)
	{
		if(scenesDataList.Count==0)
			return -1;
		for(int i=0;i<scenesDataList.Count;i++)
		{
			if(name==scenesDataList[i].sceneName)
				return i;
		}
		return -1;
	}
	void OnMouseDown()
	{
        PlayerPrefs.SetInt("First_enter_in_Scene_" + gameObject.name + "_user:" + GameData.PlayerSaveKey, 1);
		// The first click ever makes this object its own previous scene, so it is tested against
		// the list.
		if(previousScene==null)
		{
			if(positionForHint)
				previousScene = new HintSceneObject(gameObject.name,positionForHint.position);
			else
				previousScene = new HintSceneObject(gameObject.name,transform.position);
		}
		if(autoHint.SceneHaveHintObject())
		{
			// The scene being left is previousScene, the one this list holds by sceneName.
			if(!LiastContainsObj(previousScene.sceneName))
			{
				AddScene(previousScene);
			}
		}
		else
		{
			// Only the first entry with that name is removed.
			int index = LiastContainsObjInListPos(previousScene.sceneName);
			if(index!=-1)
				scenesDataList.RemoveAt(index);
		}
		
		// Replaced after the check so the next click evaluates the scene entered now.
		if(positionForHint)
			previousScene = new HintSceneObject(gameObject.name,positionForHint.position);
		else
			previousScene = new HintSceneObject(gameObject.name,transform.position);
	}
	void OnDisable()
	{
		// Clearing the shared list also drops entries registered by other instances.
		if(inCurrentScene.Count>0)
			inCurrentScene.Clear();
		if(scenesDataList.Contains(firstAddScene))
			scenesDataList.Remove(firstAddScene);
	}
}
