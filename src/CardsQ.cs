/*
 * Steps a three-stage card item in the inventory through a counter and ID shared by all instances.
 * Each UpdateIcon call, once ID is set, counts down, and isLastItem swaps the inventory item to
 * match. Counter and ID are loaded in Start and saved on disable.
 */
using UnityEngine;

public class CardsQ : MonoBehaviour {	
	
	private Inventory invent;
	public int SecondItemId=-1;
	public int LastItemId=-1;
	public static int counter;
	public static int ID=-1;
	
	// Use this for initialization
	void Start () {
		invent=GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
		counter=PlayerPrefs.GetInt("CardsQ_Count_"+GameData.PlayerSaveKey,3);
		ID=PlayerPrefs.GetInt("CardsQ_Last_ID"+GameData.PlayerSaveKey,ID);
	}
	
	void OnDisable(){		
		PlayerPrefs.SetInt("CardsQ_Count_"+GameData.PlayerSaveKey,counter);
		PlayerPrefs.SetInt("CardsQ_Last_ID"+GameData.PlayerSaveKey,ID);
	}
	
	
	/// <summary>
	/// Traced from the default 3: the first call gives 2, deletes item ID and adds SecondItemId;
	/// the next gives 1, adding LastItemId and deleting SecondItemId.
	/// </summary>
	public void UpdateIcon(){	
		//delete last in inventar
		if(ID!=-1){
			counter--;			
		PlayerPrefs.SetInt("CardsQ_Count_"+GameData.PlayerSaveKey,counter);
						
			if(counter==2){
			invent.deleteItem(ID);
			SaveLoad.SaveDeletedItems(ID,false);
			}
		}
		isLastItem();	
			
	}
	
	public void isLastItem(){
		
		if(counter==1){
			
			invent.addItemToInventory(LastItemId);
			SaveLoad.SaveInventarItemToPrefs (LastItemId,false);
			//remove second
			invent.deleteItem(SecondItemId);
			SaveLoad.SaveDeletedItems(SecondItemId,false);
		}
		if(counter==2){
			
			invent.addItemToInventory(SecondItemId);
			SaveLoad.SaveInventarItemToPrefs (SecondItemId,false);
		}
	}
}
