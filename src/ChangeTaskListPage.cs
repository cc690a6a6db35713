using UnityEngine;

public class ChangeTaskListPage : MonoBehaviour {

    public TaskList taskList;
    public bool forward;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // Each button is set in the inspector: forward pages ahead, otherwise it pages back.
        if (forward)
        {
            taskList.ShowNextPageTasks();
        }
        else
        {
            taskList.ShowPreviousPageTasks();
        }
    }
}
