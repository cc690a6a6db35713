/*
 * Runs a four-step item chain driven by a counter saved per player profile. Each UpdateIcon call
 * with a stored ID lowers the counter, and isLastItem swaps items according to the new value: at 3
 * the item in ID is removed and SecondItemId is granted, at 2 the second becomes ThirdItemId, and
 * at 1 the third becomes LastItemId.
 */
using UnityEngine;

public class WoodQ : MonoBehaviour {
	private Inventory invent;
	public  int SecondItemId = -1;
	public  int ThirdItemId = -1;
	public  int LastItemId = -1;

	/// <summary>
	/// Static state is shared with other code that sets the ID before calling UpdateIcon; both
	/// values are saved on disable and reloaded on start.
	/// </summary>
	public static  int ID = -1;
	public  static int counter = 4;

	void Start () {
		counter = PlayerPrefs.GetInt ("WoodQ_Count_" + GameData.PlayerSaveKey, 4);
		// The current static value is the fallback, so with no save entry ID keeps whatever it
		// held before.
		ID = PlayerPrefs.GetInt ("WoodQ_Last_ID_" + GameData.PlayerSaveKey, ID);
		invent = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
				
	}
	void OnDisable(){
		PlayerPrefs.SetInt ("WoodQ_Count_" + GameData.PlayerSaveKey, counter);
		PlayerPrefs.SetInt ("WoodQ_Last_ID_" + GameData.PlayerSaveKey, ID);
	}
	public void UpdateIcon(){
		if (ID != -1) {
						print ("invent.deleteItem(ID) " + ID);
						// The counter drops only when an ID is stored, so a call with ID at -1
						// still runs isLastItem but leaves the counter as it was.
						counter--;
						PlayerPrefs.SetInt ("WoodQ_Count_" + GameData.PlayerSaveKey, counter);
						// The stored ID item is removed only on the first step, from 4 to 3.
						if (counter == 3) {
								invent.deleteItem (ID);
							SaveLoad.SaveDeletedItems(ID, false);
						}
				}
		isLastItem ();
	}
	public void isLastItem(){
	
		// The checks are exclusive by value, so each call grants at most one item, and the same
		// counter value grants it again if repeated.
		if (counter == 1) {
			invent.addItemToInventory(LastItemId);
			SaveLoad.SaveInventarItemToPrefs(LastItemId, false);
			SaveLoad.SaveDeletedItems(ThirdItemId, false);
			invent.deleteItem(ThirdItemId);
		}
		if (counter == 2) {
			invent.addItemToInventory(ThirdItemId);
			SaveLoad.SaveInventarItemToPrefs(ThirdItemId, false);
			SaveLoad.SaveDeletedItems(SecondItemId, false);
			invent.deleteItem(SecondItemId);
		}
		if (counter == 3) {
			invent.addItemToInventory(SecondItemId);
			SaveLoad.SaveInventarItemToPrefs(SecondItemId, false);

		}
	}
}
