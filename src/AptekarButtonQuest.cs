/*
 * Handles the button in the character's dialog window. Each press clears GameData.windowIsOpen so
 * the character takes clicks again, fades the parent window out, and then acts on the GameData
 * task flags. After the first task it shows the "Mgs" line for 1.5 seconds, and after the second
 * it deactivates the character objects and shows the coin and result screen, which Update fades
 * down.
 */
using UnityEngine;

public class AptekarButtonQuest : MonoBehaviour 
{
	int count=0;
	bool fadeResultScreen=false;
	exSprite resultScreen;	
	// Use this for initialization
	void Start () {
		resultScreen=GameObject.Find("HUD.GAME.resultscreen").gameObject.GetComponent<exSprite>();
	}	
	
	// Update is called once per frame
	void Update () {

		// Runs only after GiveCoin has armed it. Once GlobalEffects.FadeDownExSprite returns true
		// the fade stops, and Destroy(this) removes only this component, so the button stops
		// reacting.
		if(fadeResultScreen)
		{
			fadeResultScreen=!GlobalEffects.FadeDownExSprite(resultScreen, 0,3);
			if(fadeResultScreen==false)
			{
				Destroy(this);
			}
		}
		
	}
	
	void OnMouseDown()
	{
		
		// count limits this message to the first press after the first task starts.
		if(GameData.aptekarFirstTask && count==0)
		{
			GameData.windowIsOpen=false;
			CloseWindow(transform.parent);
			ShowWindow(GameObject.Find("Mgs").transform);
			count++;
			Invoke("closeMsgLine", 1.50f);
		}
		
		// This branch does not exclude the one above: if count is still 0 when both flags are set,
		// a single press runs both.
		if(GameData.aptekarSecondTask)
		{
			GameData.windowIsOpen=false;
			CloseWindow(transform.parent);
			GameObject.Find("_Aptekar").SetActive( false);
			GameObject.Find("animation.pharmacer").SetActive(false);
			GiveCoin();
		}
		
	}


	void GiveCoin(){
		fadeResultScreen=true; 
		resultScreen.color=new Color(1,1,1,1);
		GameObject.Find("AptekarCoin").gameObject.GetComponent<exSprite>().color=new Color(1,1,1,1);

	}
	void closeMsgLine()
	{
		CloseWindow(GameObject.Find("Mgs").transform);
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
}
