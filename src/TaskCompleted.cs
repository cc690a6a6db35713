/*
 * Completes a task in a TaskList on click, or AutoExec seconds after enable. If Activator is set,
 * the click counts only when the previously attached object matches it. On completion it plays a
 * sound, stores a PlayerPrefs flag and removes this component. If the task has not been added yet,
 * it is added with FinalTaskText instead.
 */
using UnityEngine;

public class TaskCompleted : MonoBehaviour {

	public string TaskName;
	public string FinalTaskText;
	public TaskList taskList;
	private static AudioClip sound;
	private AudioSource aSource;
	public string Activator = string.Empty;

	public int AutoExec = -1;

	private int taskCompleted;

	void Start()
	{
		// The clip is static and each Start loads it again; without it no AudioSource is added.
		sound = Resources.Load("Sounds/fine_kvest", typeof(AudioClip)) as AudioClip;
		if (sound)
		{  
			aSource = gameObject.AddComponent<AudioSource>();
			aSource.clip = sound;
			aSource.volume = GameData.SfxVolume;
			aSource.loop = false;
		}

		if (taskList == null)
		{
			taskList =  ((GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("TaskList", typeof(GameObject))).GetComponent<TaskList>();
		}
	}

	void Update()
	{
	   MainMusic.UpdateVolume(GameData.SfxVolume, aSource);
	}

	void OnEnable()
	{
		taskCompleted = PlayerPrefs.GetInt(GameData.PlayerSaveKey + "_" + name + "_" + taskCompleted, 0);
		if (taskCompleted == 1)
		{ 
			Destroy(this);
		}

		if (AutoExec != -1)
		{
			Invoke("SetCompleted", AutoExec);
		}
	}

	void OnMouseDown()
	{
		// With Activator set, a click completes the task only when that object was the previously
		// attached one, and it clears that record. Any other click does nothing.
		if (Activator != string.Empty)
		{
			if (GameData.prewiorsAtachedObject == Activator)
			{
				GameData.prewiorsAtachedObject = string.Empty;
				SetCompleted();
			}
			return;
		}
		SetCompleted();
	}

	void SetCompleted()
	{
		
		if (taskList.IsAdded(TaskName))
		{
			taskList.TaskCompleted(TaskName, FinalTaskText);
			if (!aSource.isPlaying)
			{
				aSource.Play();
			}
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + name + "_" + taskCompleted, 1);
			// Destroy(this) removes only this component, not the GameObject.
			Destroy(this);
		}
		else
		{
			
			print ( 2);
			taskList.AddTask(TaskName, FinalTaskText, true, false, 0);
			
		}
	}
}
