/*
 * Reopens the tutorial window and action whose names AddCountTutorial last saved, so a reloaded
 * game resumes at the same tutorial step. Each name is looked up among active objects first, then
 * among inactive ones through ObjectsRef.
 */
using UnityEngine;

public class SaveLoadCurrentTutorWindow : MonoBehaviour {
	string OpenTutorialWindow;
	string LoadAction;
	GameObject window,action;
	void Start () 
	{
		OpenTutorialWindow=PlayerPrefs.GetString("SaveEnableWindowInTutorial, User "+GameData.PlayerSaveKey,string.Empty);
		
		print("Load window with name"+OpenTutorialWindow);
		
		// An empty value means nothing was saved for this save slot.
		if( OpenTutorialWindow!=string.Empty)
		{
			window = GameObject.Find(OpenTutorialWindow);
			
				     
			    if(!window)
			     	window = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(OpenTutorialWindow,typeof(GameObject));
			 			    	
			    
			    window.SetActive(true);
		}
		
		LoadAction=PlayerPrefs.GetString("SaveEnableAction, User "+GameData.PlayerSaveKey,string.Empty);
		print("Load action with name:"+LoadAction);
		if(LoadAction!=string.Empty)
		{
			window = GameObject.Find(LoadAction);
			
				     
			    if(!window)
			     	window = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(LoadAction,typeof(GameObject));
			 			    	
			    
			    window.SetActive(true);
		}
	}
}
