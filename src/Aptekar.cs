/*
 * Runs a two-stage dialogue for one character. A click records the next task flag in GameData and
 * raises clickCount to an odd value. On the next frame, Update sees that value, fills the shared
 * dialog texts, reveals DialogWindow and moves the count to the next even value, so each stage
 * fires once. Clicks are ignored while GameData.windowIsOpen is set, and AptekarButtonQuest clears
 * that flag when the window's button is pressed.
 */
using UnityEngine;

public class Aptekar : MonoBehaviour {
	
	public string PersName;
	public string Task_1;
	int clickCount=0;
	Transform dialogWindow;
	// Use this for initialization
	void Start () {
		
		dialogWindow=GameObject.Find("DialogWindow").transform;
		CloseWindow(dialogWindow);
	}

	void Update(){
		// clickCount 1 means the first click has just happened, and setting it to 2 keeps this
		// branch from running every frame.
		if(clickCount==1 && GameData.aptekarFirstTask )	{
			SetTaskText(PersName, "Task 1");
			ShowWindow(dialogWindow);
			clickCount=2;
		}

		if(clickCount==3 && GameData.aptekarSecondTask) {
			clickCount=4;
			SetTaskText(PersName, "Task 2");
			ShowWindow(dialogWindow);
		}

	}
	
	/// <summary>
	/// Hides the window by fading rather than deactivating it. Each direct child's sprite and font
	/// colours get alpha 0, and the child named "_def" loses its collider so it can no longer be
	/// clicked.
	/// </summary>
	void CloseWindow(Transform window)
	{
		foreach(Transform child in window)
		{
			if(child.name=="_def")
				child.collider.enabled=false;
			if(child.gameObject.GetComponent<exSprite>())
				child.gameObject.GetComponent<exSprite>().color=new Color(1,1,1,0);
			if(child.gameObject.GetComponent<exSpriteFont>())
			{
				child.gameObject.GetComponent<exSpriteFont>().botColor=new Color(1,1,1,0);
				child.gameObject.GetComponent<exSpriteFont>().topColor=new Color(1,1,1,0);
			}
		}
	}

	void SetTaskText(string name, string text)
	{
		GameObject.Find("PersName").GetComponent<exSpriteFont>().text=name;
		GameObject.Find("MainText").GetComponent<exSpriteFont>().text=text;
	}


	void ShowWindow(Transform window)
	{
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
		if(GameData.windowIsOpen)return;
		if(!GameData.aptekarFirstTask)
		{
			clickCount++;
			GameData.windowIsOpen=true;
			GameData.aptekarFirstTask=true;
			return;   // выход, если квест начат
		}
		if(GameData.aptekarFirstTask && !GameData.aptekarSecondTask)
		{
			clickCount++;
			GameData.windowIsOpen=true;
			GameData.aptekarSecondTask=true;
			return;
		}
	}


}
