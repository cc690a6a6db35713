/*
 * Tracks which items the player holds and lays them out in the HUD bar. Awake collects every child
 * of FindedObjects as a candidate item. Adding an item writes its ID into the first empty slot of
 * the shared GameData.Items array, shows the matching object and appends it to the static
 * objInInvent list. Deleting clears the slot and removes the object from both lists. Both paths
 * end in UpdateItemList, which spaces all held items from the start marker, so list order decides
 * screen order.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	private Transform itemsParent;
	private List<GameObject> allItems;
	/// <summary>
	/// Static state is shared by every Inventory instance and read directly by other components
	/// such as the panel drag code.
	/// </summary>
	public static bool inventIsReady = false;
    public int itemsCount = 0;
	private Transform firstItemPositionObject;
    public static int ItemsInBag = 0;
    public static List< GameObject> objInInvent;
    void Awake()
    {

        itemsParent = GameObject.Find("FindedObjects").transform;
		firstItemPositionObject = GameObject.Find ("SetItemStartPosition").transform;
        // The bag has a fixed 25 slots; every slot loop in this class is bounded by this value.
        itemsCount = 25;
        allItems = new List<GameObject>();
        objInInvent = new List<GameObject>();
        if (itemsParent)
        {

            foreach (Transform item in itemsParent)
            {
                if (item)
                    allItems.Add(item.gameObject);
            }

        }
    }
    public void addItemToInventory(int itemId)
    {
        // An ID of 0 is rejected because 0 marks an empty slot in GameData.Items.
        if (itemId == 0) return;

		int savedId = 0;
        //save ID to Array
        for (int i = 0; i < itemsCount; i++)
        {
            // Takes the first empty slot. If none is empty, savedId stays 0 and the item is still
            // shown, but its ID is not written to any slot.
            if (GameData.Items[i] == 0)
            {
                GameData.Items[i] = itemId;
				savedId = i;
                break;
            }
        }
        //Show Object

        foreach (GameObject go in allItems)
        {
            // Every candidate with a matching ID is shown and appended to objInInvent, so
            // duplicate IDs in the scene all appear.
            if (go.GetComponent<InventaryItem>())
            {
                if (go.GetComponent<InventaryItem>().ID == itemId)
                {
                    objInInvent.Add(go);
                    go.SetActive(true);
					// The x taken from the cell object is later replaced by UpdateItemList, which
					// sets x for every held item.
					GameObject cell = GameObject.Find("HUD.GAME.cell" + savedId);
					if(cell){
						float x = cell.transform.position.x;
						float y = cell.transform.position.y;
						Vector3 pos = new Vector3(x, go.transform.position.y, go.transform.position.z);
						go.transform.position = pos;
					}
                }
            }
        }

        ItemsInBag++;
        UpdateItemList();

    }

	public void deleteItem(int id)
	{

        GameObject deleted = null;
		// There is no break, so when several objects share the ID, the last one found is the one
		// removed.
		foreach (GameObject go in allItems)
		{
            InventaryItem  i = go.GetComponent<InventaryItem>();
            if (i != null)
            {
                if (i.ID == id)
                {
                    deleted = go;
                }
            }
		}
		// When no object matches, deleted stays null and these removals leave both lists
		// unchanged.
		allItems.Remove (deleted);
        objInInvent.Remove(deleted);
        if(deleted != null && deleted.gameObject)
        Destroy(deleted.gameObject);

		// Clears only the first slot holding the ID, so an ID stored twice keeps one slot.
		for(int i = 0; i < itemsCount; i++)
        {
			if(GameData.Items[i] == id)
            {
				GameData.Items[i] = 0;
				break;
        	}
		}
        // ItemsInBag never drops below 5 through deletion.
        if (ItemsInBag > 5)
        ItemsInBag--;
        
        UpdateItemList();

	}
    /// <summary>
    /// Removes the given object from both lists and clears its slot but does not destroy it; the
    /// caller owns that step.
    /// </summary>
    public void deleteItem(int itemId, GameObject go)
    {
        allItems.Remove(go);
        objInInvent.Remove(go);
        for (int i = 0; i < itemsCount; i++)
        {
            if (GameData.Items[i] == itemId)
            {
                GameData.Items[i] = 0;
                break;
            }
        }
        if (ItemsInBag > 5)
        ItemsInBag--;
       
        UpdateItemList();
    }
    /// <summary>
    /// Places held items 85 units apart from the start marker: the item at index 2 gets x equal to
    /// the marker x plus 170, while y and z are kept.
    /// </summary>
    void UpdateItemList()
    {

        int counter = 0;
        foreach (GameObject obj in objInInvent)
        {
            obj.transform.position = new Vector3(firstItemPositionObject.position.x + (85 * counter),  obj.transform.position.y, obj.transform.position.z); 
            counter++;
        }

    }

}
