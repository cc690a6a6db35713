using UnityEngine;

/// <summary>
/// The quest of a FullActions object: using the right item on it completes the quest and its task.
/// </summary>
public class QuestObject : MonoBehaviour {

	public bool FinishOnFullAction;
	public string TaskName = string.Empty;

	public void QuestCompleted()
	{
		GameData.QuestCompleted = true;
		GameData.CurrentQuest = TaskName;
		if (TaskName != string.Empty)
		{
			TaskList taskList = ((GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("TaskList", typeof(GameObject))).GetComponent<TaskList>();
			taskList.TaskCompleted(TaskName);
		}
	}
}
