using UnityEngine;

/// <summary>
/// Each click goes one step further, up to QuestStepsCount, and shows the dialogue window with that
/// step's text (id_text_1 to id_text_4).
/// </summary>
public class AllQuests : MonoBehaviour {
	
	public string id_text_name,id_text_1,id_text_2,id_text_3,id_text_4;
	public int QuestStepsCount = 4;
	
	Transform dialogWindow;
	exSpriteFont PersText; 
	exSpriteFont TaskText;
	int CurrentStep;	
	void Start () 
	{	
		InitGameOjects();
	}


	void InitGameOjects()
	{
		dialogWindow=GameObject.Find("DialogWindow").transform;
		PersText=GameObject.Find("PersName").gameObject.GetComponent<exSpriteFont>();
		TaskText=GameObject.Find("MainText").gameObject.GetComponent<exSpriteFont>();

	}

	void QuestLogic(){
		if(CurrentStep<QuestStepsCount)
			CurrentStep++;
		
	}
	
	void OnMouseDown()
	{
		QuestLogic();
		dialogWindow.gameObject.SetActive(true);
		PersText.text = Language.Get(id_text_name);
		TaskText.text = GlobalTextFormating.createTextArray(new string[] { id_text_1, id_text_2, id_text_3, id_text_4 }[CurrentStep - 1], 28);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
