/*
 * Adds one task to a TaskList, either TimeToAutoAddTask seconds after Start or on click, and saves
 * a PlayerPrefs flag keyed by object name and GameData.PlayerSaveKey. On later runs Start finds
 * that flag, clears both triggers so nothing is scheduled, and destroys the object.
 */
using UnityEngine;

public class AddTask : MonoBehaviour {

	public bool addOnStart;
	public bool addOnClick;
	public bool destroy = true;
	public bool isCompleted;
	public TaskList taskList;
	public string taskName_text_1 = string.Empty;
    public string taskText_text_2 = string.Empty;
	public float TimeToAutoAddTask = 3f;
	private int added;

	// Use this for initialization
	void Start ()
	{
		added = PlayerPrefs.GetInt ("taskAdded_"+name+"_" + GameData.PlayerSaveKey, 0);
		if (added == 1) 
		{ 
			addOnStart = false; 
			addOnClick = false;
			Destroy (gameObject);
		}

		if (addOnStart)
		{
			Invoke ("AddToList",TimeToAutoAddTask);
		}
	}

	void AddToList()
	{
		taskList.AddTask (taskName_text_1, taskText_text_2,false, false, 0);
        PlayerPrefs.SetInt("taskAdded_" + name + "_" + GameData.PlayerSaveKey, 1);
		if (destroy)
		{
			Destroy (gameObject);
		}	
	}

    void OnMouseDown()
	{
		if (addOnClick)
		{
			AddToList();
		} 
	}
}
