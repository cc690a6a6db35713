/*
 * Runs a two-stage quest dialog: a click or a timed auto start calls MainLogic, which picks a text
 * from the text slots, the activator item the player holds and saved flags, and each later
 * ShowNextWindow call advances to the next text. Slots are cleared once shown and persisted per
 * object name and GameData.PlayerSaveKey, so an empty slot means the text was already seen. The
 * dialog window and its two fonts are static and shared by all instances. Closing the window
 * writes per-text action flags, and ending the quest enables and fades in linked objects and
 * destroys this object.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

public class FullQuest : MonoBehaviour 
{	
	public bool noEnableCollider;
	public bool DeleteActivator1;
	public bool DeleteActivator2;	
	/// <summary>
	/// Seconds before the quest opens by itself, once per save key; zero disables it. After the
	/// first activator is used, the same value delays the next ShowNextWindow step once, and is
	/// then zeroed.
	/// </summary>
	public float TimeToAutoStart;
	public exSprite inButton;
	public GameObject IconInGui;
	private Vector3 iconPos;
	public GameObject FinalObject;	
	/// <summary>
	/// Recorded as a hint when the first text is shown; ShowNextWindow records it again after
	/// hintActionIndexOnActivator when the quest ends.
	/// </summary>
	public string hintActionIndex = string.Empty;
	public string hintActionIndexOnActivator = string.Empty;
	public bool FinishQuestInTaskList = true;

	public string id_text_name;
	public string id_first_text;
	public string id_second_text; 
	public string id_third_text;
	public string id_fourth_text;
	public string id_repeat_text;
	public string id_final_text;
	public string TextToTaskList;
	public string TaskNameToTaskList;
	public string ActivatorName1 = string.Empty;
	
	public string id_first_after_activator_text;
	public string id_second_after_activator_text;
	public string id_repeat_activator_text;
	public string id_final_activator_text;
	public string TextToTaskList2;
	public string TaskNameToTaskList2;
	public string ActivatorName2 = string.Empty;

	public string actionIDFullActionsQuest = string.Empty;
	public string FinishQuestOnID = string.Empty;
	/// <summary>
	/// Action IDs paired with the text slots, where "none" means no flag; EnableFullActionByID sets
	/// a flag once its paired slot is empty.
	/// </summary>
	public string eanableFullActionID_1 = "none";
	public string eanableFullActionID_2 = "none";
	public string eanableFullActionID_f = "none";
	public string eanableFullActionID_1_2 = "none";
	public string eanableFullActionID_2_2 = "none";
	public string eanableFullActionID_f_2 = "none";
	
	public TaskList taskList;	
	/// <summary>
	/// Static, so found once and shared by every FullQuest in the scene; InitGameOjects fills each
	/// only while it is null.
	/// </summary>
	static Transform dialogWindow;
	static exSpriteFont PersText;
	static exSpriteFont TaskText;
	
	public GameObject[] showObjects;
	public GameObject[] enabeObjects;
	private int CurrentStep;
	/// <summary>
	/// Both are 0 or 1 flags: QuestEnded is saved under this object's name, QuestFinished is read
	/// from the actionIDFullActionsQuest key.
	/// </summary>
	private int QuestEnded;
	private int QuestFinished;
	/// <summary>
	/// True once stage one is complete and a second activator exists; it switches ShowNextWindow to
	/// the after-activator texts.
	/// </summary>
	private bool firstActivatorActivated;
	
	private Inventory inventar;
	/// <summary>
	/// Stays "true" until MainLogic first runs; while it is "true", SaveCurrentStep stores no text
	/// slots.
	/// </summary>
	private string firstStart = "true";

	/// <summary>
	/// Records how AddActiveZone registered this object (1 window array, 2 world position, 3
	/// collider center, 0 none), so DeleteActiveZone removes the same entry.
	/// </summary>
	private int ActiveZoneNum;
	private bool haveActiveZone = false;	
	private BoxCollider coll;

	void Start()
	{		
		// The active zone is registered only when some activator is named and neither name nor
		// FinishQuestOnID is "noActivator"; AddActiveZone runs 0.3 s later.
		if (ActivatorName1 != string.Empty || ActivatorName2 != string.Empty)
		{
			if (ActivatorName1 != "noActivator" && ActivatorName2 != "noActivator" && this.FinishQuestOnID != "noActivator")
			{
				haveActiveZone = true;			
				Invoke("AddActiveZone", 0.3f);
			}
			else
			{
				Debug.LogError("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDD >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");			
			}
		}

		iconPos = IconInGui.transform.position;	
		InitGameOjects();				
		inventar = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory>();	
		// Loaded now and again one second later; either run destroys the object if the quest is
		// already ended.
		LoadCurrentStep();
		Invoke("LoadCurrentStep", 1);	

		// The stored value defaults to TimeToAutoStart and becomes -1 once an auto start is
		// scheduled. Example: with a default of 5, the first session schedules AutoStart at 5 s
		// and writes -1, and later sessions read -1 and set the delay to 0.
		float load = PlayerPrefs.GetFloat(this.name + "_" + GameData.PlayerSaveKey, TimeToAutoStart);	
		if(load == -1)
		{
			TimeToAutoStart = 0;
		}
		
		if(TimeToAutoStart != 0)
		{
			PlayerPrefs.SetFloat(this.name + "_" + GameData.PlayerSaveKey, -1);
			Invoke("AutoStart", TimeToAutoStart);
		}		
	}

	void AddToHint()
	{
		// Adds the box collider center to the shared AutoHint list; DeleteHint removes that same
		// center, so coll has to be set here first.
		coll = (BoxCollider)this.collider;
		if(coll)
		{
			AutoHint.QuestsHintPosition.Add(coll.center);
		}		
	}

	void DeleteHint()
	{
		if(coll && AutoHint.QuestsHintPosition.Contains(coll.center))
		{
			AutoHint.QuestsHintPosition.Remove(coll.center);
		}
	}
	
	void AutoStart()
	{		
		MainLogic();
	}

	void InitGameOjects()
	{
		// GameObject.Find does not return an inactive TaskList, so the disabled-object lookup is
		// tried next.
		GameObject obj = GameObject.Find("TaskList");
		if(obj)
		{
			taskList = obj.GetComponent<TaskList>();
		}
		else
		{
			obj = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("TaskList", typeof(GameObject));
			if(obj)
			{
				taskList = obj.GetComponent<TaskList>();
			}
		}		
		if(!dialogWindow)
		{
			dialogWindow = GameObject.Find("DialogWindow").transform;
		}
		if(!PersText)
		{
			PersText = GameObject.Find("PersName").gameObject.GetComponent<exSpriteFont>();
		}
		if(!TaskText)
		{
			TaskText = GameObject.Find("MainText").gameObject.GetComponent<exSpriteFont>();
		}
			
		// The shared window starts hidden and opens only through ShowDialogWindow.
		if(dialogWindow.gameObject.activeInHierarchy)
		{
			dialogWindow.gameObject.SetActive(false);
		}
	}
	
	void ShowObjects()
	{
		for (int i = 0; i < showObjects.Length;i++)
		{
			// Each call adds a new AutoUpAlpha component that fades the object to alpha 1 at speed
			// 0.5.
			AutoUpAlpha addfade = showObjects[i].AddComponent<AutoUpAlpha>();
			addfade.newAlpha = 1;
			addfade.fadeSpeed = 0.5f;
		}
	}
	
	void EnableObjects()
	{			
		if(enabeObjects.Length > 0)
		{
			for (var i = 0; i < enabeObjects.Length; i++)  {
				enabeObjects[i].SetActive(true);
			}
		}
	}
	
	
	public void ShowNextWindow()
	{
		// An ended or finished quest makes this call the last one: it records hints, reveals
		// linked objects, saves and destroys the object. Destroy takes effect at the end of the
		// frame, so the rest of this method still runs.
		if(QuestEnded == 1 || QuestFinished == 1)
		{
			QuestEnded = 1;
			QuestFinished = 1;
			if(TextToTaskList2 != string.Empty && TaskNameToTaskList2 != string.Empty)
			{
				GlobalEffects.PlaySound("fine_kvest", false);
			}
			CloseDialogWindow(dialogWindow);
			if(hintActionIndexOnActivator != string.Empty)
			{
				// Each hint goes into the slot numbered by HintMap.FoundItemsCount, then the
				// counter is raised and saved. With a count of 3, the activator hint lands in slot
				// 3, hintActionIndex in slot 4, and the counter ends at 5.
				PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount +"_" + GameData.PlayerSaveKey, hintActionIndexOnActivator);
				HintMap.FoundItemsCount ++;
				PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);
				
				if(hintActionIndex != string.Empty)
				{
					PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount +"_" + GameData.PlayerSaveKey, hintActionIndex);
					HintMap.FoundItemsCount ++;
					PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);		
				}
			}
			EnableObjects();
			ShowObjects();			
			SaveCurrentStep();
			Destroy(gameObject);
		}
		
		if(!noEnableCollider && !this.collider.enabled)
		{
			this.collider.enabled = true;
		}

		// One-time pause after the first activator: the window closes, this method reruns after
		// TimeToAutoStart seconds, and the collider stays off meanwhile so OnMouseDown cannot
		// fire.
		if(TimeToAutoStart != 0 && firstActivatorActivated)
		{
			CloseDialogWindow(dialogWindow);
			Invoke("ShowNextWindow", TimeToAutoStart);
			TimeToAutoStart = 0;
			if(!noEnableCollider)
			{
				this.collider.enabled = false;
			}
			return;
		}
		
		if(!firstActivatorActivated)
		{		
			// Stage one shows the second, third and fourth texts in turn, clearing each slot after
			// showing it; once all are empty it adds the first task and closes.
			if(id_second_text != string.Empty)
			{
				SetTextMessage(id_text_name, id_second_text);
				id_second_text = string.Empty;
			}
			else if(id_third_text != string.Empty)
			{
				SetTextMessage(id_text_name, id_third_text);
				id_third_text = string.Empty;
			}
			else if(id_fourth_text != string.Empty)
			{
				SetTextMessage(id_text_name, id_fourth_text);
				id_fourth_text = string.Empty;
			}
			else
			{
				if(!taskList.IsAdded(TaskNameToTaskList) && TaskNameToTaskList != string.Empty)
				{					
					taskList.AddTask(TaskNameToTaskList, TextToTaskList, false, false, 0);
				}
				CloseDialogWindow(dialogWindow);
			}		
		}
		else
		{			
			// The first after-activator text reopens the window, because the timed pause above may
			// have closed it.
			if(id_first_after_activator_text != string.Empty)
			{
				ShowDialogWindow(dialogWindow);
				SetTextMessage(id_text_name, id_first_after_activator_text);
				id_first_after_activator_text = string.Empty;
				return;
			}	
			else if(id_second_after_activator_text != string.Empty)
			{
				SetTextMessage(id_text_name, id_second_after_activator_text);
				id_second_after_activator_text = string.Empty;
			}
			else
			{
				if(!taskList.IsAdded(TaskNameToTaskList2)&& TaskNameToTaskList2 != string.Empty)
				{					
					taskList.AddTask(TaskNameToTaskList2, TextToTaskList2, false, false, 0);
				}
				CloseDialogWindow(dialogWindow);
			}
		}		
	}
	
	void MainLogic()
	{	
		QuestFinished = PlayerPrefs.GetInt(this.actionIDFullActionsQuest + GameData.PlayerSaveKey, 0);
				
		firstStart = "false";		
		GameData.currentQuestClass = this;
		if(this.FinishQuestOnID == string.Empty)
		{
			// QuestIsFinish is evaluated first, so a held first activator is consumed even when
			// QuestFinished is already 1.
			if(QuestIsFinish(ActivatorName1, DeleteActivator1) || QuestFinished == 1)
			{
				ShowDialogWindow(dialogWindow);			
				SetTextMessage(id_text_name, id_final_text);
				if(!taskList.IsAdded(TaskNameToTaskList) && TaskNameToTaskList != string.Empty)
				{
					taskList.AddTask(TaskNameToTaskList, TextToTaskList, false, false, 0);
				}
				if(FinishQuestInTaskList)
				{
					taskList.TaskCompleted(TaskNameToTaskList);
				}
							
				// With a second activator the quest moves to stage two; otherwise it is ended, and
				// the next ShowNextWindow call destroys it.
				if(ActivatorName2 != string.Empty)
				{
					firstActivatorActivated = true;
				}
				else
				{
					QuestEnded = 1;
				}				
				// Clearing the repeat text stops the stage-one reminder from showing on later
				// clicks, and the save keeps it cleared.
				id_repeat_text = string.Empty;				
				SaveCurrentStep();				
				return;
			}
		}
		else
		{			
			// Here completion comes from a saved flag under FinishQuestOnID, not from a held item.
			int PlayerPrefsKeyState = PlayerPrefs.GetInt(this.FinishQuestOnID + GameData.PlayerSaveKey, 0);
			if(PlayerPrefsKeyState == 1)
			{
				ShowDialogWindow(dialogWindow);			
				SetTextMessage(id_text_name, id_final_text);
				if(!taskList.IsAdded(TaskNameToTaskList) && TaskNameToTaskList != string.Empty)
				{
					taskList.AddTask(TaskNameToTaskList, TextToTaskList, false, false, 0);
				}				
				if(FinishQuestInTaskList && TaskNameToTaskList != string.Empty)
				{
					taskList.TaskCompleted(TaskNameToTaskList);
				}
							
				if(ActivatorName2 != string.Empty)
				{
					firstActivatorActivated = true;
				}
				else
				{
					QuestEnded = 1;
				}				
				id_repeat_text = string.Empty;				
				SaveCurrentStep();				
				return;
			}
		}		
		
		
		if(ActivatorName2 != string.Empty)
		{
			// Stage two completes on the second activator: both tasks are added if missing,
			// completed when FinishQuestInTaskList is set, and the quest is ended.
			if(QuestIsFinish(ActivatorName2, DeleteActivator2) || QuestFinished == 1)
			{
				ShowDialogWindow(dialogWindow);
				SetTextMessage(id_text_name, id_final_activator_text);
				if(!taskList.IsAdded(TaskNameToTaskList)&& TaskNameToTaskList != string.Empty)
				{
					taskList.AddTask(TaskNameToTaskList, TextToTaskList, false, false, 0);
				}
				if(!taskList.IsAdded(TaskNameToTaskList2)&& TaskNameToTaskList2 != string.Empty)
				{
					taskList.AddTask(TaskNameToTaskList2, TextToTaskList2, false, false, 0);
				}
				if(FinishQuestInTaskList)
				{
					if(TaskNameToTaskList != string.Empty)
					{
						taskList.TaskCompleted(TaskNameToTaskList);
					}
					if(TaskNameToTaskList2 != string.Empty)
					{
						taskList.TaskCompleted(TaskNameToTaskList2);
					}
				}
				QuestEnded = 1;
				SaveCurrentStep();								
				return;
			}
		}
		
		// First meeting: this text shows once, plays a sound, records the hint and is cleared.
		if(id_first_text != string.Empty)
		{
			ShowDialogWindow(dialogWindow);
			SetTextMessage(id_text_name, id_first_text);
			id_first_text = string.Empty;
			GlobalEffects.PlaySound("fine_miniigra", false);

			if(hintActionIndex != string.Empty)
			{
				PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount +"_" + GameData.PlayerSaveKey, hintActionIndex);
				HintMap.FoundItemsCount ++;
				PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);				
			}
			SaveCurrentStep();		
			return;
		}
		// Shown on every click until a stage-one completion clears it.
		if(id_repeat_text != string.Empty)
		{
			ShowDialogWindow(dialogWindow);
			SetTextMessage(id_text_name, id_repeat_text);
			SaveCurrentStep();
			return;
		}
		
		// Reached only after the repeat text is cleared, and shown on every click until stage two
		// completes.
		if(id_repeat_activator_text != string.Empty)
		{
			ShowDialogWindow(dialogWindow);
			SetTextMessage(id_text_name, id_repeat_activator_text);
			SaveCurrentStep();
			return;
		}		
	}
	
	void EnableFullActionByID()
	{
		// A flag is written once its paired text slot has been shown and cleared; later closes
		// write 1 again.
		if(id_first_text == string.Empty && eanableFullActionID_1 != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_1, 1);
		}
		if(id_second_text == string.Empty && eanableFullActionID_2 != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_2, 1);
		}
		if(id_final_text == string.Empty && eanableFullActionID_f != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_f, 1);
		}
		
		
		if(id_first_after_activator_text == string.Empty && eanableFullActionID_1_2 != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_1_2, 1);
		}
		if(id_second_after_activator_text == string.Empty && eanableFullActionID_2_2 != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_2_2, 1);
		}
		if(id_final_activator_text == string.Empty && eanableFullActionID_f_2 != "none")
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + eanableFullActionID_f_2, 1);
		}		
		
		EventManager EM = new EventManager();
		EM.UpdateIvent();
	}
	
	void OnMouseDown()
	{
		if(GameData.BlockOnObjectFly || LoadScenePrefab.load)
		{
			return;
		}
		MainLogic();
	}
	
	bool QuestIsFinish(string ActivatorName ,bool DeleteActivator)
	{
		// The activator matches by the name in GameData.atachedObject, and a match releases the
		// held item by clearing that name.
		if (GameData.atachedObject == ActivatorName)
		{
			ShowTextPanel.notShow = true;
			GameData.atachedObject = string.Empty;

			if(DeleteActivator)
			{
				GameObject deleteObject = GameObject.Find(ActivatorName);
				InventaryItem inventoryItem = deleteObject.GetComponent<InventaryItem>();
				if(inventoryItem)
				{
					// Example: an item with activateCounter 2 survives its first use at 1; on the
					// second use it is removed from the inventory, recorded as deleted and
					// destroyed.
					inventoryItem.activateCounter --;
					if(inventoryItem.activateCounter <= 0)
					{
						inventar.deleteItem(deleteObject.GetComponent<InventaryItem>().ID, deleteObject);
						SaveLoad.SaveDeletedItems(deleteObject.GetComponent<InventaryItem>().ID, false);
						Destroy(deleteObject);
					}
				}
				else
				{
					// Without an inventory item there is no id to store or to take off the bar.
					Destroy(deleteObject);
				}					
			}
			return true;
		}
		
		return false;
	}
	
	void OnMouseUp()
	{
		
	}
	
	void LoadCurrentStep()
	{		
		QuestEnded = PlayerPrefs.GetInt(this.name + "QuestEnded_" + GameData.PlayerSaveKey, 0);
		
		// An ended quest only reveals its objects and removes itself on load.
		if(QuestEnded == 1)
		{
			EnableObjects();
			Destroy(this.gameObject);
		}
		
		QuestFinished = PlayerPrefs.GetInt(this.actionIDFullActionsQuest + GameData.PlayerSaveKey, 0);
		
		// Text fields are restored only after the quest was started once, so on first play the
		// inspector texts stand; the stored flag is kept, so SaveCurrentStep goes on saving texts.
		firstStart = PlayerPrefs.GetString(this.name + "_" + GameData.PlayerSaveKey + "_firstStart", "true");
		if(firstStart == "false")
		{
			string p0 = this.name + "_" + GameData.PlayerSaveKey + "_first";
			string p1 = this.name + "_" + GameData.PlayerSaveKey + "_second";
			string p2 = this.name + "_" + GameData.PlayerSaveKey + "_third";
			string p3 = this.name + "_" + GameData.PlayerSaveKey + "_fourth";
			string p4 = this.name + "_" + GameData.PlayerSaveKey + "_repeat";
			string p5 = this.name + "_" + GameData.PlayerSaveKey + "_final";
			
			this.id_first_text = PlayerPrefs.GetString(p0, string.Empty);
			this.id_second_text = PlayerPrefs.GetString(p1, string.Empty);
			this.id_third_text = PlayerPrefs.GetString(p2, string.Empty);
			this.id_fourth_text = PlayerPrefs.GetString(p3, string.Empty);
			this.id_repeat_text = PlayerPrefs.GetString(p4, string.Empty);
			this.id_final_text = PlayerPrefs.GetString(p5, string.Empty);	
						
			string p6 = this.name + "_" + GameData.PlayerSaveKey + "_id_first_after_activator_text";
			string p7 = this.name + "_" + GameData.PlayerSaveKey + "_id_second_after_activator_text";
			string p8 = this.name + "_" + GameData.PlayerSaveKey + "_id_repeat_activator_text";	
			string p9 = this.name + "_" + GameData.PlayerSaveKey + "_id_final_activator_text";
						
			this.id_first_after_activator_text = PlayerPrefs.GetString(p6, string.Empty);
			this.id_second_after_activator_text = PlayerPrefs.GetString(p7, string.Empty);
			this.id_repeat_activator_text = PlayerPrefs.GetString(p8, string.Empty);
			this.id_final_activator_text = PlayerPrefs.GetString(p9, string.Empty);
		}
	}
	
	void SaveCurrentStep()
	{		
		// QuestEnded and firstStart are stored on every call; the key names must match
		// LoadCurrentStep exactly or progress is not read back.
		PlayerPrefs.SetInt(this.name + "QuestEnded_" + GameData.PlayerSaveKey, this.QuestEnded);				
		PlayerPrefs.SetString(this.name + "_" + GameData.PlayerSaveKey + "_firstStart", firstStart);
				
		// Before the first MainLogic run the inspector texts stay unsaved, so a fresh save starts
		// from them.
		if(firstStart == "true")
		{
			return;
		}
		
		string p0 = this.name + "_" + GameData.PlayerSaveKey + "_first";
		string p1 = this.name + "_" + GameData.PlayerSaveKey + "_second";
		string p2 = this.name + "_" + GameData.PlayerSaveKey + "_third";
		string p3 = this.name + "_" + GameData.PlayerSaveKey + "_fourth";
		string p4 = this.name + "_" + GameData.PlayerSaveKey + "_repeat";
		string p5 = this.name + "_" + GameData.PlayerSaveKey + "_final";
		
		PlayerPrefs.SetString(p0, this.id_first_text);
		PlayerPrefs.SetString(p1, this.id_second_text);
		PlayerPrefs.SetString(p2, this.id_third_text);
		PlayerPrefs.SetString(p3, this.id_fourth_text);
		PlayerPrefs.SetString(p4, this.id_repeat_text);
		PlayerPrefs.SetString(p5, this.id_final_text);	
		
		string p6 = this.name + "_" + GameData.PlayerSaveKey + "_id_first_after_activator_text";
		string p7 = this.name + "_" + GameData.PlayerSaveKey + "_id_second_after_activator_text";
		string p8 = this.name + "_" + GameData.PlayerSaveKey + "_id_repeat_activator_text";	
		string p9 = this.name + "_" + GameData.PlayerSaveKey + "_id_final_activator_text";
		
		PlayerPrefs.SetString(p6, this.id_first_after_activator_text);
		PlayerPrefs.SetString(p7, this.id_second_after_activator_text);
		PlayerPrefs.SetString(p8, this.id_repeat_activator_text);
		PlayerPrefs.SetString(p9, this.id_final_activator_text);
	}	
	
	void DeleteActiveZone()
	{
		
		// ActiveZoneNum 0 means nothing was registered, so nothing is removed.
		if(ActiveZoneNum == 1)
		{
			ShowActiveZone.DeletePositionWindow(((BoxCollider)this.collider).center);
		}
		else if(ActiveZoneNum == 2)
		{
			ShowActiveZone.DeletePosition(transform.position);
		}
		else if(ActiveZoneNum == 3)
		{		
			ShowActiveZone.DeletePosition(((BoxCollider)this.collider).center);
		}
	}
	
	void AddActiveZone()
	{	
		// This is a substring check, so any name containing noActivator skips registration.
		if(ActivatorName1.Contains("noActivator"))
		{
			return;
		}
		
		// Registration happens only when ContainPosition returns false for the collider center.
		bool notContainPosition = ShowActiveZone.ContainPosition(((BoxCollider)this.collider).center, false);
		if(!notContainPosition)
		{
			// While a dialog window is open the collider center goes into the window array, with
			// ActiveZoneWinCount as the next free index.
			if(GameData.windowIsOpen)
			{				
				Vector3 newItemPosition = ((BoxCollider)this.collider).center;
				ShowActiveZone.ArrayActiveZonesPositionInWindows[ShowActiveZone.ActiveZoneWinCount] = newItemPosition;				
				ShowActiveZone.ActiveZoneWinCount ++;	
				ActiveZoneNum = 1;
				Debug.LogError("Zone FQ, " + this.name + " , state " + 1);
			}
			else
			{
				// An object with nonzero x and y registers its world position, otherwise its
				// collider center; a missing or disabled collider leaves ActiveZoneNum at 0.
				if(transform.position.x != 0 && transform.position.y != 0)
				{
					if(!this.collider)
					{
						return;
					}
					
					if(!this.collider.enabled)
					{
						return;
					}						
					Vector3 newItemPosition = transform.position;				
					ShowActiveZone.ArrayActiveZonesPosition[ShowActiveZone.ActiveZoneCount] = newItemPosition;	
					ShowActiveZone.ActiveZoneCount ++;	
					ActiveZoneNum = 2;
					Debug.LogError("Zone FQ, " + this.name + " , state " + 2);					
				}
				else
				{
					if(!this.collider)
					{
						return;
					}
					
					if(!this.collider.enabled)
					{
						return;
					}						
					Vector3 newItemPosition = ((BoxCollider)this.collider).center;				
					ShowActiveZone.ArrayActiveZonesPosition[ShowActiveZone.ActiveZoneCount] = newItemPosition;	
					ShowActiveZone.ActiveZoneCount ++;	
					ActiveZoneNum = 3;										
				}
			}
		}
	}
	
	void Update()
	{
		// Once both activator names are empty, the registered zone is removed a single time.
		if(ActivatorName1 == string.Empty && ActivatorName2 == string.Empty && haveActiveZone)
		{
			haveActiveZone = false;
			DeleteActiveZone();
		}
	}
	
	void OnDisable()
	{
		// Unity also calls OnDisable when the object is destroyed, so every Destroy path removes
		// the zone and saves.
		DeleteActiveZone();					
		SaveCurrentStep();		
	}
	
	void SetTextMessage(string name, string textId)
	{
		// Sets Language to match GameData.CurrentLang; any other code leaves the current language
		// as it is.
		if(GameData.CurrentLang == "ru")
		{
			Language.SwitchLanguage(LanguageCode.RU);
		}
		if(GameData.CurrentLang == "en")
		{
			Language.SwitchLanguage(LanguageCode.EN);
		}

		PersText.text = Language.Get(name);
		// The speaker name is a Language key; the text ID and 28 go to
		// GlobalTextFormating.createTextArray.
		TaskText.text = GlobalTextFormating.createTextArray(textId, 28);	
	}
	
	void ShowDialogWindow(Transform window)
	{
		// While GUI windows are blocked nothing opens and windowIsOpen stays false, but callers
		// still set the texts.
		if(GameData.BlockOnGUIWindow)
		{
			return;
		}
		window.gameObject.SetActive(true);
		
		if(IconInGui)
		{
			// The icon is placed 30 units above the position saved in Start and made opaque.
			IconInGui.transform.position = new Vector3(iconPos.x, iconPos.y + 30, iconPos.z);
			IconInGui.gameObject.GetComponent<exSprite>().color = new Color(1,1,1,1);
		}
		
		foreach (Transform child in window)
		{
			// Icon children are lit only when their name equals IconInGui's name, so only this
			// quest's icon shows.
			if(child.name.Contains("Icon"))
			{
				if(IconInGui.name == child.name)
				{
					child.gameObject.GetComponent<exSprite>().color = new Color(1,1,1,1);
				}
			}
			else
			{
				// These two children carry colliders that are switched on here and off in
				// CloseDialogWindow.
				if(child.name == "_def" || child.name == "DialogExSprite")
				{
					child.collider.enabled = true;
				}
				if(child.gameObject.GetComponent<exSprite>())
				{
					child.gameObject.GetComponent<exSprite>().color = new Color(1,1,1,1);
				}
			}
						
			if(child.gameObject.GetComponent<exSpriteFont>())
			{
				child.gameObject.GetComponent<exSpriteFont>().botColor = new Color(1,1,1,1);
				child.gameObject.GetComponent<exSpriteFont>().topColor = new Color(1,1,1,1);
			}
		}	
		
		GameData.windowIsOpen = true;
		GameData.BlockOnDialogWindow = true;		
	}
	
	void CloseDialogWindow(Transform window)
	{
		// Action flags are written before hiding, so every close records the texts shown so far.
		EnableFullActionByID();			
		if(IconInGui)
		{
			IconInGui.gameObject.GetComponent<exSprite>().color = new Color(1,1,1, 0);
		}
		// Every child, icons included, is faded to alpha 0, and the window is deactivated last.
		foreach (Transform child in window) 
		{
			if(child.name == "_def" || child.name == "DialogExSprite")
			{
				child.collider.enabled = false;
			}
			if(child.gameObject.GetComponent<exSprite>())
			{
				child.gameObject.GetComponent<exSprite>().color = new Color(1,1,1, 0);
			}
			if(child.gameObject.GetComponent<exSpriteFont>())
			{
				child.gameObject.GetComponent<exSpriteFont>().botColor = new Color(1,1,1, 0);
				child.gameObject.GetComponent<exSpriteFont>().topColor = new Color(1,1,1, 0);
			}			
		}
		GameData.windowIsOpen = false;	
		GameData.BlockOnDialogWindow = false;
		window.gameObject.SetActive(false);
	}
}
