/*
 * Defines a hint-refresh event and the per-item behavior of collectible inventory objects. Each
 * item persists across scenes and keeps a use counter in PlayerPrefs. At start it turns itself on
 * only if its ID is found in the shared GameData.Items slots. When it is destroyed it saves the
 * counter, removes itself from the Inventory, records the deletion, and raises the static hint
 * event so hint windows refresh.
 */
using UnityEngine;
using System.Collections.Generic;


public class HintEventManager {

	public delegate void UpdateHintWindowHandler();
	public static event UpdateHintWindowHandler updateHintWindow;
	public void UpdateIvent(){

		// Raising a static event with no subscribers would throw, so the null check guards the
		// call.
		if (updateHintWindow != null) {

				updateHintWindow();
		}
	}

}
public class InventaryItem : MonoBehaviour
{
    public int ID = -1;
	public int activateCounter = 1;
    private bool firstStart = true;
	private static HintEventManager eventManager;

	private string countKey;
	void Awake(){
		// Places the item on layer 10 and keeps it alive across scene loads.
		gameObject.layer = 10;
		DontDestroyOnLoad (gameObject);
		
		countKey = "Object Counter. Name :"+ name+". Profile " + GameData.PlayerSaveKey;
		// Only items whose inspector counter differs from 1 read a saved value; with 1 the counter
		// stays at 1 and the key is never read here.
		if (activateCounter != 1) {
						activateCounter = loadCounter ();
				}
		
    }
    void FoundPosition(string hintName)
    {
        // Creates the shared scene list on first use so the search below does not run on null;
        // matches by sceneName are appended to scenesDataList.
        if (SceneHint.allScenes == null)
        {
            SceneHint.allScenes = new List<HintSceneObject>();
        }
        HintSceneObject hso = SceneHint.allScenes.Find(obj => obj.sceneName == hintName);
        if (hso != null)
        {
            SceneHint.scenesDataList.Add(hso);
        }
    }
	int loadCounter(){
		
		return PlayerPrefs.GetInt (countKey, activateCounter);
		
	}
	public void saveCounter(){
		
		PlayerPrefs.SetInt (countKey, activateCounter);
		
	}
	void OnEnable ()
    {
        firstStart = false;    
    }
    void Update()
    {
		// A counter of zero or less is persisted first, so the next load reads a value below 1 and
		// Start destroys the item again.
		if (activateCounter <= 0) {
			Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + name);
			saveCounter();
			Destroy (gameObject);
				}
    }
    void Start()
    {
		// The manager is shared by all items and is created by whichever item starts first.
		if (eventManager == null) {
				eventManager = new HintEventManager();
		}
		if (activateCounter <= 0) {
			Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! " + name);
			Destroy (gameObject);
		}
		// Scans slots 0 to 24 and stops at the first slot holding this positive ID; each
		// non-matching slot before it sets the object inactive, so an item with no slot ends up
		// disabled.
		for (int i = 0; i < 25; i++)
        {
            if (GameData.Items != null)
            {
                if (GameData.Items[i] == ID && GameData.Items[i] > 0)
                {
					gameObject.SetActive(true);
					
					break;
                }

                else
                {
					gameObject.SetActive(false);
                }
            }
            else
            {
				Debug.LogError("GameData.Items == null");
            }
        }
    }

	void OnDestroy(){
		if (activateCounter > 0) {
			saveCounter ();
		}
		// Inventory cleanup runs only for items with an assigned ID and only while an object named
		// HUD exists.
		if (ID != -1) {
						if (GameObject.Find ("HUD")) {
								Inventory invent = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
								SaveLoad.SaveDeletedItems(ID, false);
								invent.deleteItem (ID, gameObject);
								eventManager.UpdateIvent ();
						}
				}
		}
}
