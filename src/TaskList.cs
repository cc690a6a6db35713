/*
 * Keeps the quest journal: each Task holds its text and completed flag plus clones of the template
 * name, text, icon, line and scroll objects, parented under Parent and laid out three to a page.
 * Start rebuilds the list from PlayerPrefs keyed by GameData.PlayerSaveKey by passing each saved
 * task through AddTask, then hides the journal. AddTask and TaskCompleted rewrite every saved
 * entry, and the page methods swap which three tasks are active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskList : MonoBehaviour {

	/// <summary>
	/// The list is static so other scripts can reach it without a reference, and Start replaces it
	/// with an empty list before loading.
	/// </summary>
	public static List<Task> Tasks;
	public Transform AddTaskWindow;
	public exSpriteFont TaskNameInWindow;
	public GameObject questText;
	public GameObject questName;
	public GameObject copletedIcon;
	public GameObject activeIcon;
	public GameObject comletedLine;
	public GameObject scrollFinal;
	public exSpriteFont pageNumObject;
	public GameObject Parent;
	/// <summary>
	/// Holds the count stored under the tasksCount_ key, and AddTask raises it only for tasks that
	/// do not come from the save.
	/// </summary>
	public static int tasksCount=0;

	int pageNum=0;
	int pageCount=0;
	bool fromLoad=false;
	GameObject qName;
	GameObject qText;
	bool fadeUp;
	float startTime;
	// Use this for initialization
	void Start () {
		tasksCount = PlayerPrefs.GetInt("tasksCount_"+GameData.PlayerSaveKey, 0);

		Tasks = new List<Task>();
		pageNum=0;
		pageCount=pageNum;
		ReadAllTasks();
		HideTaskWindow();
	}

	void HideTaskWindow(){

		foreach(Transform child in transform){
			 exSprite spriteObj=child.GetComponent<exSprite>();
			 exSpriteFont spriteFont=null;
			 if(!spriteObj)spriteFont=child.GetComponent<exSpriteFont>();
			 // Only alpha is set to 0, and red, green and blue are kept.
			 if(spriteObj)spriteObj.color=new Color(spriteObj.color.r,spriteObj.color.g,spriteObj.color.b,0);
			  if(spriteFont){
				spriteFont.topColor  = new Color(spriteFont.topColor.r,spriteFont.topColor.g,spriteFont.topColor.b,0);
				spriteFont.botColor  = new Color(spriteFont.botColor.r,spriteFont.botColor.g,spriteFont.botColor.b,0);
			 }

		}

		gameObject.SetActive(false);
		Parent.SetActive(false);
	}


	void Init()
	{
		questText=GameObject.Find("Task_Text"); // object  Text
		questName=GameObject.Find("Task_Name"); // object Name
		qName=questName;
		qText=questText;
		copletedIcon=GameObject.Find("done"); // Completed Icon
		activeIcon=GameObject.Find("active"); // Active  Icon
		comletedLine=GameObject.Find("completeLine"); // Completed Line
		scrollFinal=GameObject.Find("scroll_final");  // Decorate Line
		pageNumObject=GameObject.Find("Page_Num_Text").GetComponent<exSpriteFont>();
	}



	void OnDestroy(){
		PlayerPrefs.SetInt("tasksCount_"+GameData.PlayerSaveKey, tasksCount);
		SaveAllTasks();
	}

	/// <summary>
	/// Entries are written as Task_&lt;index&gt;_&lt;save key&gt; in list order, which matches the
	/// indices ReadAllTasks reads back up to tasksCount.
	/// </summary>
	void SaveAllTasks(){
		int i=0;
		foreach(Task t in Tasks){
			string key="Task_"+i+"_"+GameData.PlayerSaveKey;
			// Fields are joined with spaces, and ReadAllTasks splits on spaces: the name is the
			// first field, the completed flag the last, and the text, spaces included, between.
			string data =t.taskName+' '+t.taskText+' '+t.isCompeted+' '; 
			PlayerPrefs.SetString(key, data);
			i++;
		}
	}

	void ReadAllTasks(){

		tasksCount = PlayerPrefs.GetInt("tasksCount_"+GameData.PlayerSaveKey, 0);


		for(int i=0; i<tasksCount; i++){
			string keyname="Task_"+i+"_"+GameData.PlayerSaveKey;
			string data = PlayerPrefs.GetString(keyname, "None");
			// For example, "Quest1 Find the cat False " splits into six parts with an empty last
			// one. The name is part 0, the text joins the 3 parts from index 1 ("Find the cat"),
			// and part 4 is the flag. A missing key yields "None", which is a single part and
			// fails the length check.
			string[]arr = data.Split(' ');
			if(arr.Length>1){
				Task task = new Task();
				for(int j=0; j< arr.Length; j++){
					if(j==0)task.taskName=arr[j];
					if(j==1)task.taskText=string.Join(" ", arr, 1, arr.Length-3);
					// The flag is the last field before the trailing space; any value except
					// "False" loads as completed.
					if(j==arr.Length-2){if(arr[j]=="False"){task.isCompeted=false;}else task.isCompeted=true;}
				}
				fromLoad=true;
				// Passing fromLoad true keeps AddTask from raising tasksCount or showing the
				// notice window, and num i+1 places the task by its saved index.
				AddTask(task.taskName, task.taskText, task.isCompeted, true, i+1);
			}
		}
	}



	/// <summary>
	/// Adds a fade component to the notice window and writes the translated name into its child at
	/// index 5.
	/// </summary>
	void ShowTaskWindow(string taskName){
		if(AddTaskWindow)
		{
			AddTaskWindow.gameObject.AddComponent<AutoFadeUpInSceneWinWhitExFont>();
			AddTaskWindow.GetChild(5).GetComponent<exSpriteFont>().text=Language.Get(taskName);
		}
	}

	/// <summary>
	/// For new tasks (fromLoad false), AddTask also sets the notice text, shows the notice when the
	/// task is not completed and raises tasksCount. Every call then clones the template objects,
	/// places them by row, stores the task and saves the whole list.
	/// </summary>
	public void AddTask(string taskName, string taskText, bool completed, bool fromLoad=false, int num=0){

		if(!fromLoad)	
		{
			TaskNameInWindow.text=Language.Get(taskName);
			if(AddTaskWindow==null)
			{
				AddTaskWindow=GameObject.Find("GetTaskWin").transform;
			}

			if(!completed)
			{
				AddTaskWindow.gameObject.SetActive(true);
				ShowTaskWindow(taskName);
			}

			tasksCount++;
		}
		else
		{
			fromLoad = false;
		}


		Task task = new Task();
		task.taskName=taskName;
		task.taskText=taskText;
		task.isCompeted=completed;
		task.num=Tasks.Count+1;
		GameObject nameFont= (GameObject) Instantiate(questName);
		GameObject textFont= (GameObject)Instantiate(questText);
		task.nameFont=nameFont;
		task.textFont=textFont;
		if(Parent==null)
			Parent = GameObject.Find("TasksParent");
		nameFont.transform.parent=Parent.transform;
		textFont.transform.parent=Parent.transform;
		Tasks.Add(task);

		// Sets the language from GameData.CurrentLang before the Language.Get calls below, and any
		// other value leaves the language unchanged.
		if(GameData.CurrentLang=="ru")
			Language.SwitchLanguage(LanguageCode.RU);
		if(GameData.CurrentLang=="en")
			Language.SwitchLanguage(LanguageCode.EN);

		// With num 0, the row comes from tasksCount, which has just been raised for a new task,
		// while loaded tasks use their saved index.
		float yPos = GetCurrentYPosition(questName, num, true);
		nameFont.transform.position=new Vector3(questName.transform.position.x, yPos, questName.transform.position.z);
		nameFont.GetComponent<exSpriteFont>().text = Language.Get(task.taskName);


		yPos = GetCurrentYPosition(questText, num, false);
		textFont.transform.position=new Vector3(questText.transform.position.x, yPos, questText.transform.position.z);
		textFont.GetComponent<exSpriteFont>().text= GlobalTextFormating.createTextArray(task.taskText, 45);



		GameObject completedLine=(GameObject)Instantiate(comletedLine);
		// The completed line is placed 6 units below the name clone instead of through
		// GetCurrentYPosition.
		completedLine.transform.position= new Vector3(comletedLine.transform.position.x, nameFont.transform.position.y-6,comletedLine.transform.position.z);
		GameObject completedObj=(GameObject)Instantiate(copletedIcon);
		yPos = GetCurrentYPosition(copletedIcon, num, false);
		completedObj.transform.position= new Vector3(copletedIcon.transform.position.x, yPos, copletedIcon.transform.position.z);
		GameObject active=(GameObject)Instantiate(activeIcon);
		yPos = GetCurrentYPosition(activeIcon, num, false);
		active.transform.position= new Vector3(activeIcon.transform.position.x, yPos, activeIcon.transform.position.z);
		GameObject scrollFin=(GameObject)Instantiate(scrollFinal);
		yPos = GetCurrentYPosition(scrollFinal, num, false);
		scrollFin.transform.position= new Vector3(scrollFinal.transform.position.x,yPos, scrollFinal.transform.position.z);


		completedLine.transform.parent=Parent.transform;
		completedObj.transform.parent=Parent.transform;
		active.transform.parent=Parent.transform;
		scrollFin.transform.parent=Parent.transform;


		nameFont.GetComponent<exSpriteFont>().enabled=true;
		textFont.GetComponent<exSpriteFont>().enabled=true;
		completedLine.GetComponent<exSprite>().enabled=true;
		completedObj.GetComponent<exSprite>().enabled=true;
		active.GetComponent<exSprite>().enabled=true;
		scrollFin.GetComponent<exSprite>().enabled=true;


		task.scrollFinal=scrollFin;
		task.completedObj=completedObj;
		task.copletedLine=completedLine;
		task.active=active;

		if(!completed){
			completedObj.SetActive(false);
			completedLine.SetActive(false);
		}else{
			active.SetActive(false);
			completedObj.SetActive(true);
			completedLine.SetActive(true);
		}




		// Only tasks 1 to 3 start visible, and later ones stay hidden until paging activates them
		// through ShowObjet.
		if(task.num>3){	
			nameFont.SetActive(false);		
			textFont.SetActive(false);
			completedLine.SetActive(false);
			completedObj.SetActive(false);
			scrollFin.SetActive(false);
			active.SetActive(false);
		}

		// For example, the seventh task gives CeilToInt(7/3.0) = 3 pages.
		pageCount=Mathf.CeilToInt(task.num/3.0f);
		PlayerPrefs.SetInt("tasksCount_"+GameData.PlayerSaveKey, tasksCount);
		SaveAllTasks();
	}

	/// <summary>
	/// Moves rows down from the template's y, 135 units apart for names and 125 for the rest, using
	/// the row within its page of three. For example, num 5 gives 5%3-1 = 1, so y-125; num 6 gives
	/// -1, which becomes 2, so y-250 (y-270 for a name).
	/// </summary>
	float GetCurrentYPosition(GameObject go, int num, bool name=false)
	{
		int sdvig;
		if(name)  sdvig = 135; else sdvig = 125;

			if(num==0){
				int step = tasksCount-1;
				if(tasksCount>3)
				{
					step= tasksCount%3-1;
					if(step==-1)step=2;
				}
				return go.transform.position.y-step*sdvig;
			}
			else
			{
				int step = num-1;
				if(num>3)
				{
					step = num % 3 - 1;
					if(step==-1)step=2;
				}

				return go.transform.position.y-step*sdvig;
			}
	}

	public void ShowNextPageTasks(){

		// Returns on the last page. Otherwise it hides the current page's tasks (up to three,
		// fewer at the end of the list), advances pageNum and shows the next three.
		if(pageNum>=pageCount-1)return;
		for(int i=0; i<3;i++){
			if(Tasks.Count<=pageNum*3+i)break;
			ShowObjet(Tasks[pageNum*3+i], false);
		}
		pageNum++;
		for(int i=0; i<3;i++){
			if(Tasks.Count<=pageNum*3+i)break;
			ShowObjet(Tasks[pageNum*3+i], true);
		}

		pageNumObject.text=(pageNum+1).ToString();
	}

	public void ShowPreviousPageTasks(){
		if(pageNum<=0)return;
		for(int i=0; i<3;i++){
			if(Tasks.Count<=pageNum*3+i)break;
			ShowObjet(Tasks[pageNum*3+i], false);
		}
		pageNum--;
		for(int i=0; i<3;i++){
			if(Tasks.Count<=pageNum*3+i)break;
			ShowObjet(Tasks[pageNum*3+i], true);
		}

		pageNumObject.text=(pageNum+1).ToString();
	}

	/// <summary>
	/// Name, text and scroll follow show, but of the icons only the one matching isCompeted does,
	/// and the other is left as it is.
	/// </summary>
	void ShowObjet(Task task, bool show){
				task.nameFont.SetActive(show);		
				task.textFont.SetActive(show);
				task.scrollFinal.SetActive(show);

		if(task.isCompeted){
				task.completedObj.SetActive(show);
				task.copletedLine.SetActive(show);					
		}
		else
			task.active.SetActive(show);


	}

	public void TaskCompleted(string taskName){
		for(int i=0; i<Tasks.Count; i++){
			if(Tasks[i].taskName==taskName){
				Tasks[i].isCompeted=true;
				// Task i sits on page i/3, so its completed icon and line turn on only when that
				// page is showing, and ShowObjet shows them later when the page is opened. Every
				// task with this name is marked.
				Tasks[i].completedObj.SetActive(i/3==pageNum);
				Tasks[i].copletedLine.SetActive(i/3==pageNum);
				Tasks[i].active.SetActive(false);
			}
		}
		SaveAllTasks();
	}

	public void TaskCompleted(string taskName, string finalText){
		for(int i=0; i<Tasks.Count; i++){
			if(Tasks[i].taskName==taskName){
				Tasks[i].isCompeted=true;
				Tasks[i].completedObj.SetActive(i/3==pageNum);
				Tasks[i].copletedLine.SetActive(i/3==pageNum);
				Tasks[i].active.SetActive(false);
				// Also replaces the stored text, so the next save writes finalText, and rewraps it
				// at width 45 as AddTask does.
				Tasks[i].taskText=finalText;
				Tasks[i].textFont.GetComponent<exSpriteFont>().text=GlobalTextFormating.createTextArray(finalText, 45);
				Tasks[i].taskTextCompleted=finalText;
			}
		}
		SaveAllTasks();
	}

	public bool IsAdded(string taskName){
		for(int i=0; i<Tasks.Count; i++){
			if(Tasks[i].taskName==taskName)return true;
		}
		return false;
	}
	
	/// <summary>
	/// Represents one journal entry: num is its 1-based position when it was added, and the
	/// GameObjects are its clones under Parent.
	/// </summary>
	public class Task{

		public int num;
		public string taskName;
		public string taskText;
		public string taskTextCompleted;
		public bool isCompeted;
		public GameObject nameFont;
		public GameObject textFont;
		public GameObject completedObj;
		public GameObject copletedLine;
		public GameObject scrollFinal;
		public GameObject active;
	}
	
}
