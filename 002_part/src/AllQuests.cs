using UnityEngine;

/// <summary>
/// CurrentStep is never set, so it starts at 0 and is only raised when QuestStepsCount is below it.
/// </summary>
public class AllQuests : MonoBehaviour {
	
	public string id_text_name,id_text_1,id_text_2,id_text_3,id_text_4;
	public int QuestStepsCount = 4;
	
	UnityEngine.Transform dialogWindow;
	exSpriteFont PersText; 
	exSpriteFont TaskText;
	int CurrentStep;	
	void Start () 
	{	
		
	}


	void InitGameOjects()
	{
		dialogWindow=GameObject.Find("DialogWindow").transform;
		PersText=GameObject.Find("PersName").gameObject.GetComponent<exSpriteFont>();
		TaskText=GameObject.Find("MainText").gameObject.GetComponent<exSpriteFont>();

	}

	void QuestLogic(){
		if(QuestStepsCount<CurrentStep)
			CurrentStep++;
		
	}
	
	void OnMouseDown()
	{
		QuestLogic();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
