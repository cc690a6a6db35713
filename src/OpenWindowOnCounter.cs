/*
 * Shows one child window of windowsParent while the shared static TutorialCounter equals
 * openOnCounter and hides it otherwise. The counter is loaded from PlayerPrefs in Start and
 * written back on disable or destroy.
 */
using UnityEngine;

public class OpenWindowOnCounter : MonoBehaviour {
	
	public static int TutorialCounter=0;
	GameObject window;
public GameObject windowsParent;
public int openOnCounter=0;
public int minusOneOnCount=0;
	
	
	void OnDestroy()
    {
    	PlayerPrefs.SetInt("TutorialCounter, User "+GameData.PlayerSaveKey,TutorialCounter);
    }
	
	    void OnDisable()
    {
    	PlayerPrefs.SetInt("TutorialCounter, User "+GameData.PlayerSaveKey,TutorialCounter);

    }

        
	void Start ()
	{
		TutorialCounter=PlayerPrefs.GetInt("TutorialCounter, User "+GameData.PlayerSaveKey,0);
		
		// Lowers the loaded counter by one when both settings are equal; for example, both set to
		// 3 turn a saved 5 into 4.
		if(minusOneOnCount==openOnCounter)
			TutorialCounter--;
		
		if(openOnCounter!=0)
			foreach(Transform child in windowsParent.transform)
			{
				if(child.name.Contains(openOnCounter.ToString()))
				{
					window=child.gameObject;
				}
					
			}
	}
	
	void Update ()
	{
		if(window)
		{
					
			if(openOnCounter==TutorialCounter)
			{
				if(!window.activeInHierarchy)
					{
					window.SetActive(true);
					}
			}
			else
			{
				if(window.activeInHierarchy)
					window.SetActive(false);
				
			}
		}
	}
}
