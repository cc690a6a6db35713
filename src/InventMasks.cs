/*
 * Merges five mask pieces into one final inventory item once all of them are present. Other code
 * sets the static added flag after picking something up; Update consumes the flag and, if all five
 * mask objects are active, removes each from the inventory, records its deletion in the save data,
 * destroys it, and then grants finalObj_ID.
 */
using UnityEngine;

public class InventMasks : MonoBehaviour {
	
	public GameObject mask_402;
	public GameObject mask_403;
	public GameObject mask_404;
	public GameObject mask_405;
	public GameObject mask_406;
	private Inventory invent;
	public int finalObj_ID = 407;
	public static bool added = false;

	void Start () {
		 
		
		
			// Depends on an object named _inventoreBehavior with an Inventory component existing
			// when this starts.
			invent = GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
			
	
		}
	void Update () {
	
		if (added) {
			
			// The flag is cleared before the check, so each pickup triggers exactly one test,
			// whether or not the set is complete.
			added = false;
			if(mask_402.activeInHierarchy && 
			mask_403.activeInHierarchy && 
			mask_404.activeInHierarchy && 
			mask_405.activeInHierarchy && 
			mask_406.activeInHierarchy){
			
			
				// The overload taking a GameObject only updates the lists and slots; the pieces
				// are destroyed explicitly below.
				invent.deleteItem(402, mask_402);
				invent.deleteItem(403, mask_403);
				invent.deleteItem(404, mask_404);
				invent.deleteItem(405, mask_405);
				invent.deleteItem(406, mask_406);
				SaveLoad.SaveDeletedItems(402, false);
				SaveLoad.SaveDeletedItems(403, false);
				SaveLoad.SaveDeletedItems(404, false);
				SaveLoad.SaveDeletedItems(405, false);
				SaveLoad.SaveDeletedItems(406, false);
				Destroy(mask_402);
				Destroy(mask_403);
				Destroy(mask_404);
				Destroy(mask_405);
				Destroy(mask_406);
				Add();
		
			
				}
		}
	}
	void Add(){
		if (invent) {
			invent.addItemToInventory(finalObj_ID);
			SaveLoad.SaveInventarItemToPrefs(finalObj_ID, false);
		}
		// Removes only this component, so the merge cannot run a second time while the game object
		// remains.
		Destroy (this);
		
	}
}
