using UnityEngine;

/// <summary>
/// Adds one item on click, swaps DisableHogName for EnableHogName, clears currentHog, then removes
/// itself.
/// </summary>
public class AddItemToInventarOnClick : MonoBehaviour {
	private Inventory inventarClass;
	public int ObjectID=-1;
	public string EnableHogName=string.Empty;
	public string DisableHogName=string.Empty;
	// Use this for initialization
	void Start () { 
		inventarClass = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
	}
	
	/// <summary>
	/// Only saves the list: the swap belongs to the click, not to an unload or the removal after it.
	/// </summary>
	void OnDestroy(){
		SaveLoad.SaveEnabledHOGS();
	}
	
	void OnMouseDown(){          
		inventarClass.addItemToInventory(ObjectID);
		GameData.activHogs.Remove(DisableHogName);
		GameData.activHogs.Add(EnableHogName);
		GameData.currentHog=string.Empty;
		SaveLoad.SaveEnabledHOGS();
		Destroy(this);			
	}
}
