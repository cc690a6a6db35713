/*
 * Sets up a hidden-object scene while this object is enabled. Start raises the static HOGActive
 * flag, moves the auto-hint marker to a named anchor, and puts the options, menu and menu-button
 * objects on layer 14. It enables colliders only under children whose names are listed in
 * GameData.activHogs, and a tenth of a second later loads the saved enabled cells. OnDisable
 * returns those GUI objects to layer 0 and lowers the flag.
 */
using UnityEngine;

public class ActivateHog : MonoBehaviour {
	
	Transform activeHog;
	public static bool HOGActive = false;

	public static string debug = null;
	void Start ()
	{
		HOGActive = true;
		
		SetHintButton();
	
		ChangeGUILayer(14);
		
		SetActiveHOG();
		
		debug = string.Empty;
		
		Invoke ("LoadEnabledCells", 0.1f);
	}
	
	void SetHintButton()
	{
		Vector3 pos = GameObject.Find ("HintPosGameObj").transform.position;
		pos.z -= 450;
		AutoHint.AutoHintTransfotm.position = pos;
	}
	
	public static  GameObject OptionsAll;
	public static GameObject MenuWin;
	public static GameObject MenuButton;
	
	/// <summary>
	/// Each lookup tries active objects first, then a disabled-object search, and caches the result
	/// in a static field shared by all instances. Only direct children change layer; deeper
	/// descendants keep theirs.
	/// </summary>
	void ChangeGUILayer (int layerNum)
	{
		if (!OptionsAll)
			OptionsAll = GameObject.Find("Optinon.All");
		if (!OptionsAll)
			OptionsAll = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("Optinon.All", typeof(GameObject));
		OptionsAll.layer = layerNum;
		foreach(Transform t in OptionsAll.transform)
		{
			t.gameObject.layer = layerNum;
		}
		
		if (!MenuWin)
			MenuWin = GameObject.Find("Menu");
		if (!MenuWin)
			MenuWin = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("Menu", typeof(GameObject));
		MenuWin.layer = layerNum;
		foreach(Transform t in MenuWin.transform)
		{
			t.gameObject.layer = layerNum;
		}
		
		
		if (!MenuButton)
			MenuButton = GameObject.Find("HUD.GAME.rightbackskip");
		if (!MenuButton)
			MenuButton = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("HUD.GAME.rightbackskip", typeof(GameObject));
		MenuButton.layer = layerNum;
		foreach(Transform t in MenuButton.transform)
		{
			t.gameObject.layer = layerNum;
		}
	}
	
	void OnDisable ()
	{
		ChangeGUILayer(0);
		
		HOGActive = false;
	}
	
	void LoadEnabledCells ()
	{
		SaveLoad.LoadLastHogEnabledObjects();
	}
	
	void SetActiveHOG ()
	{
		if (GameData.activHogs == null)
		{
			GameData.initActiveHogList();
			
			SaveLoad.LoadEnabledHOGS();
		}
		
		
		// Each direct child is one hidden-object area whose child colliders follow its listing; if
		// several children are listed, currentHog ends as the last of them.
		foreach(Transform current in transform)
		{
			
			bool active = GameData.activHogs.Contains(current.name);
			
			if (active)
			{
				GameData.currentHog = current.name;
			}
			foreach(Transform child in current)
			{
				if (child.collider)
					child.collider.enabled = active;
			}
		}
	}
	
	void OnEnable()
	{
		SetActiveHOG();
	}
}
