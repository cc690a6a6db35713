using UnityEngine;

public class BackeryButtonQuest : MonoBehaviour {


	int count=0;
	exSpriteFont mgsText;
	exSpriteFont taskText;
	// Use this for initialization
	void Start () {
		mgsText=GameObject.Find("mgsText").gameObject.GetComponent<exSpriteFont>();
		taskText =GameObject.Find("taskText").gameObject.GetComponent<exSpriteFont>();

	}
	
	// Update is called once per frame
	void Update () {

	
	}

	void OnMouseDown()
	{
		// Returns at once while the component is disabled, so turning it off switches the button
		// off.
		if(!enabled)return;
		if(GameData.backeryFirstTask && count==0)
		{
			GameData.windowIsOpen=false;
			CloseWindow( transform.parent);
			ShowWindow(GameObject.Find("Mgs").transform);
			count++;
			mgsText.text = "Bakery";
			taskText.text = "Task1";
			Invoke("closeMsgLine", 1.50f);
			// The return stops the count==1 branch below from also running on this press, since
			// count has just become 1.
			return;
		}	

		if(GameData.backeryFirstTask && count==1)
		{
			GameData.windowIsOpen=false;
			CloseWindow( transform.parent);
		}	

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
