/*
 * A clickable object that, depending on which hidden-object scene is current, gives one of up to
 * three inventory items and moves the active HOG list on. Each numbered field group is checked
 * against GameData.currentHog. A matching group adds and saves its item, replaces the current HOG
 * with its EnableHogName in GameData.activHogs, flags its action in PlayerPrefs and may record a
 * hint. Start must have found the Inventory before any click. After the checks the HOG list is
 * saved and the component removes itself.
 */
using UnityEngine;

public class AddItemToInventarAndEnableHOG : MonoBehaviour {
	private Inventory inventarClass;
	public string HOG_Name_Result_1=string.Empty;	
	public int ObjectID_Result_1=-1;
	public string EnableHogName_1=string.Empty;
	public string EnableFullActionID_1=string.Empty;
	
	public string hintActionIndex_1=string.Empty;
	
	
	
	public string HOG_Name_Result_2=string.Empty;	
	public int ObjectID_Result_2=-1;
	public string EnableHogName_2=string.Empty;
	public string EnableFullActionID_2=string.Empty;
	
	public string hintActionIndex_2=string.Empty;
	
	
	public string HOG_Name_Result_3=string.Empty;	
	public int ObjectID_Result_3=-1;
	public string EnableHogName_3=string.Empty;
	public string EnableFullActionID_3=string.Empty;
	
	public string hintActionIndex_3=string.Empty;
	// Use this for initialization
	void Start () { 
		inventarClass = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
	}
	
	void OnMouseDown(){   
		
		EventManager evM=new EventManager();
		
		//if result 1 
		if(HOG_Name_Result_1==GameData.currentHog){
			//save inventar     
           	inventarClass.addItemToInventory(ObjectID_Result_1);
			SaveLoad.SaveInventarItemToPrefs (ObjectID_Result_1,false);
			
			//set hog show
			GameData.activHogs.Remove(GameData.currentHog);
			// The groups are not exclusive: Remove only edits the list and leaves currentHog
			// unchanged, so a later group with the same HOG name also matches and runs.
			GameData.activHogs.Add(EnableHogName_1);
			PlayerPrefs.SetInt(GameData.PlayerSaveKey +"_"+EnableFullActionID_1,1);
			evM.UpdateIvent();
			
			if(hintActionIndex_1!=string.Empty){
				
				// Hints are appended in order: with FoundItemsCount at 2 the value goes under
				// hintActionIndex_2_<save key>, the count becomes 3 and is saved, so the next hint
				// takes slot 3.
				PlayerPrefs.SetString( "hintActionIndex_"+HintMap.FoundItemsCount +"_"+GameData.PlayerSaveKey , hintActionIndex_1);
				HintMap.FoundItemsCount++;
				PlayerPrefs.SetInt("hintActionIndexCounter_"+GameData.PlayerSaveKey,HintMap.FoundItemsCount);
			}
		}
		
		if(HOG_Name_Result_2==GameData.currentHog){
			//save inventar     
           	inventarClass.addItemToInventory(ObjectID_Result_2);
			SaveLoad.SaveInventarItemToPrefs (ObjectID_Result_2,false);
			
			//set hog show
			GameData.activHogs.Remove(GameData.currentHog);
			GameData.activHogs.Add(EnableHogName_2);
			PlayerPrefs.SetInt(GameData.PlayerSaveKey +"_"+EnableFullActionID_2,1);
			evM.UpdateIvent();
						
			if(hintActionIndex_2!=string.Empty){
				
				PlayerPrefs.SetString( "hintActionIndex_"+HintMap.FoundItemsCount+"_"+GameData.PlayerSaveKey , hintActionIndex_2);
				HintMap.FoundItemsCount++;
				PlayerPrefs.SetInt("hintActionIndexCounter_"+GameData.PlayerSaveKey,HintMap.FoundItemsCount);
			}
		}
		
		if(HOG_Name_Result_3==GameData.currentHog){
			//save inventar     
           	inventarClass.addItemToInventory(ObjectID_Result_3);
			SaveLoad.SaveInventarItemToPrefs (ObjectID_Result_3,false);
			
			//set hog show
			GameData.activHogs.Remove(GameData.currentHog);
			GameData.activHogs.Add(EnableHogName_3);
			PlayerPrefs.SetInt(GameData.PlayerSaveKey +"_"+EnableFullActionID_3,1);
			evM.UpdateIvent(); 
			
			if(hintActionIndex_3!=string.Empty){
				
				PlayerPrefs.SetString( "hintActionIndex_"+HintMap.FoundItemsCount +"_"+GameData.PlayerSaveKey , hintActionIndex_3);
				HintMap.FoundItemsCount++;
				PlayerPrefs.SetInt("hintActionIndexCounter_"+GameData.PlayerSaveKey,HintMap.FoundItemsCount);
			}
		}
		
		SaveLoad.SaveEnabledHOGS();
		// Destroy(this) removes only this component; the object stays, but later clicks no longer
		// reach this handler.
		Destroy(this);			
	}
	
}
