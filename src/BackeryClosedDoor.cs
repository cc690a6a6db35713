/*
 * Starts the bakery quest from a door click. The first click sets GameData.backeryFirstTask and
 * GameData.windowIsOpen, and on the next frame Update fills the dialog texts and shows
 * DialogWindow. Later clicks, until GameData.backeryQuestCompleted is set, show the same task text
 * again directly from OnMouseDown.
 */
using UnityEngine;

public class BackeryClosedDoor : MonoBehaviour {

	int clickCount=0;
	Transform dialogWindow;
	// Use this for initialization
	void Start () {
		
		dialogWindow=GameObject.Find("DialogWindow").transform;
	}

	
	void Update(){
		// clickCount becomes 2, so this shows the window only on the frame after the first click.
		if(clickCount==1 && GameData.backeryFirstTask )	{
			SetTaskText("Bakery", "Task 1");
			ShowWindow(dialogWindow);
			clickCount=2;
		}

		if(GameData.backeryQuestCompleted)return;		
	}
	
	void SetTaskText(string name, string text)
	{
		GameObject.Find("PersName").GetComponent<exSpriteFont>().text=name;
		GameObject.Find("MainText").GetComponent<exSpriteFont>().text=text;
	}
	
	
	void ShowWindow(Transform window)
	{
		// A missing window is skipped instead of being iterated.
		if(window)
		foreach(Transform child in window)
		{
			if(child.name=="_def")
				child.collider.enabled=true;
			if(child.gameObject.GetComponent<exSprite>())
				child.gameObject.GetComponent<exSprite>().color=new Color(1,1,1,1);
			if(child.gameObject.GetComponent<exSpriteFont>())
			{
				child.gameObject.GetComponent<exSpriteFont>().botColor=new Color(1,1,1,1);
				child.gameObject.GetComponent<exSpriteFont>().topColor=new Color(1,1,1,1);
			}
		}
	}

	void OnMouseDown()
	{
		if(!GameData.backeryFirstTask && clickCount==0)
		{
			clickCount++;
			GameData.windowIsOpen=true;
			GameData.backeryFirstTask=true;
			return;   // выход, если квест начат
		}

		if(GameData.backeryFirstTask && !GameData.backeryQuestCompleted)	{
			SetTaskText("Bakery", "Task 1");
			ShowWindow(dialogWindow);
		}		


	}

}
