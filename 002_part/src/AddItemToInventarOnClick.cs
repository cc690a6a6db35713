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
	/// The swap is repeated on destroy, after the save call here, so the save sees the list as it
	/// was before this swap.
	/// </summary>
	void OnDestroy(){
		SaveLoad.SaveEnabledHOGS();
		GameData.activHogs.Remove(DisableHogName);
		GameData.activHogs.Add(EnableHogName);
		GameData.currentHog=string.Empty;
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
