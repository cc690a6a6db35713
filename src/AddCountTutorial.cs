/*
 * Runs one clickable tutorial step. On a click, or AutoExecIn seconds after the object is enabled,
 * it advances OpenWindowOnCounter.TutorialCounter and stores window and action names for
 * SaveLoadCurrentTutorWindow. It then hides the CloseCurrentWindow objects, shows OpenNextWindow
 * and an optional extra object, and removes itself. Start and OnEnable read PlayerPrefs keys
 * suffixed with GameData.PlayerSaveKey, so a step already finished, or one switched off by the
 * "Fix Tutorial My" flag, removes itself again.
 */
using UnityEngine;

public class AddCountTutorial : MonoBehaviour {

	/// <summary>
	/// When true, finishing the step stores this object's name under a per-object key, which Start
	/// and OnEnable compare against to remove the script on later loads.
	/// </summary>
	public bool Save=false;
	string windowname;
	public string[] CloseCurrentWindow;
	/// <summary>
	/// Delay in seconds before OnEnable runs the step by itself; -1 means the step waits for a
	/// click.
	/// </summary>
	public float AutoExecIn=-1;
	public string OpenNextWindow;
	public GameObject enableGameObjects;
	public string EnableObjectName;



	GameObject window;

	public string SaveEnableWindowInTutorial;
	public string SaveEnableAction;
	public bool FixThis;
	public bool FixQuest;

	void Start()
	{
	 
		if(PlayerPrefs.GetInt("Fix Tutorial My"+GameData.PlayerSaveKey,0)==1 && FixThis)
		{

			Destroy(this);


		}
		// The stored value matches this name only after this object's step has run with Save set.
		if(name==PlayerPrefs.GetString("Save Disable Script"+name+GameData.PlayerSaveKey,string.Empty))
		{
			
			
			print (name+"DELET THIS ADD!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			Destroy(this);
		}

		if(FixQuest)
			PlayerPrefs.SetInt("Fix Tutorial My"+GameData.PlayerSaveKey,1);

	}
	void OnMouseDown ()
	{
		OpenClose();
	}

	/// <summary>
	/// Counts one tutorial step for OpenWindowOnCounter, saves the tutorial window and action for
	/// SaveLoadCurrentTutorWindow, closes and opens the listed windows, then removes this script.
	/// </summary>
	void OpenClose()
	{
		OpenWindowOnCounter.TutorialCounter++;

		CloseCurrentWindow.Initialize();

		// Empty names are skipped, so the window and action saved by an earlier step stay in
		// place.
		if(SaveEnableWindowInTutorial!=string.Empty)
		{
			PlayerPrefs.SetString("SaveEnableWindowInTutorial, User "+GameData.PlayerSaveKey,SaveEnableWindowInTutorial);
		}
		if(SaveEnableAction!=string.Empty)
		{
			
			PlayerPrefs.SetString("SaveEnableAction, User "+GameData.PlayerSaveKey,SaveEnableAction);
		}
		if(CloseCurrentWindow.Length!=0)
		
     for(int i=0;i<CloseCurrentWindow.Length;i++)
		     {
		     	
			    window = GameObject.Find(CloseCurrentWindow[i]);
			     
			     // GameObject.Find returns only active objects, so inactive windows are looked up
			     // through ObjectsRef instead.
			     if(!window)
			     	window = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(CloseCurrentWindow[i],typeof(GameObject));
		  		
		  		 
		  		 
		  		 
		  		    if(window)window.SetActive(false);
		  		}
			    
			    
		if(OpenNextWindow != string.Empty)
		{
			
			window = GameObject.Find(OpenNextWindow);
			     
			     if(!window)
			     	window = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(OpenNextWindow,typeof(GameObject));
			 
		 	
		 	 
		 	print("Open"+window);
		 	    	if(window) window.SetActive(true);
		}
		
		if(EnableObjectName!=string.Empty)
		{
			
			enableGameObjects = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(EnableObjectName,typeof(GameObject));
		}
		
		if(enableGameObjects)
			enableGameObjects.SetActive(true);
		
		if(Save)
		{
			PlayerPrefs.SetString("Save Disable Script"+name+GameData.PlayerSaveKey,name);
			
			print("save"+name);
		}
		Destroy( this );
	}
		
	void OnEnable()
	{
		

		if(PlayerPrefs.GetInt("Fix Tutorial My"+GameData.PlayerSaveKey,0)==1 && FixThis)
			{

				
				Destroy(this);


			}

		if(name==PlayerPrefs.GetString("Save Disable Script"+name+GameData.PlayerSaveKey,string.Empty))
		{
			
			Destroy(this);
		}
		
		if(FixQuest)
			PlayerPrefs.SetInt("Fix Tutorial My"+GameData.PlayerSaveKey,1);
		
		if(AutoExecIn!=-1)
			Invoke("OpenClose",AutoExecIn);
		
	}

}
