/*
 * Restores and saves per-player scene state through three PlayerPrefs counters keyed by
 * GameData.PlayerSaveKey. Start does nothing when a LoadScenePrefab sits on the same object.
 * Otherwise the first instance in the run also calls LoadData, guarded by the static read flag,
 * and every instance then calls LoadObjects. LoadObjects reloads the counters and has SaveLoad
 * apply the deleted, enabled and disabled objects. SaveData writes the counters back on disable
 * and destroy.
 */
using UnityEngine;

public class LoadObjectsState : MonoBehaviour {

	public static int deletedObjectsOnPrefs = 0;
	public static int DisableOnStart = 0;
	public static int ObjectsOnPrefs = 0;
    public static int ObjectsOnPrefsHOG = 0;

	public static bool read = false;
	bool load = false;

	// Use this for initialization
	void Awake ()
	{
		OpenCloseInventory.MiniGameIsActive = false;
	}

	void Start ()
	{
		if (gameObject.GetComponent<LoadScenePrefab>() == null) 
		{
			// Load data - set inventar items and other 
			if (!read)
			{
				load = true;
				read = true;
				LoadData();
			}
			
			// Load enable items and other
			LoadObjects();
		}
		
	}
	
	public static void SaveData ()
	{
		// A zero counter is not written, so an earlier nonzero value stays stored after the
		// counter drops to zero.
		if (ObjectsOnPrefs != 0)
		{
			PlayerPrefs.SetInt("LoadObjectsState.ObjectsOnPrefs_" + GameData.PlayerSaveKey, ObjectsOnPrefs);
		}
		if (deletedObjectsOnPrefs != 0)
		{
			PlayerPrefs.SetInt("LoadObjectsState.deletedObjectsOnPrefs_" + GameData.PlayerSaveKey, deletedObjectsOnPrefs);
		}
		if (DisableOnStart != 0)
		{
			PlayerPrefs.SetInt("LoadObjectsState.DisableOnStart_" + GameData.PlayerSaveKey, DisableOnStart);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Applies disabled objects before enabled ones, the reverse of LoadObjects. Because
	/// LoadObjects runs right after this on the first Start, an object named in both lists ends
	/// disabled.
	/// </summary>
	void LoadData ()
	{
		ObjectsOnPrefs = PlayerPrefs.GetInt("LoadObjectsState.ObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
		deletedObjectsOnPrefs = PlayerPrefs.GetInt("LoadObjectsState.deletedObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
		DisableOnStart = PlayerPrefs.GetInt("LoadObjectsState.DisableOnStart_" + GameData.PlayerSaveKey, 0);
		
		// Deleted objects from prefs
		if (deletedObjectsOnPrefs > 0) DeleteObjects();

		// Disable objects on start
		if (DisableOnStart > 0) SaveLoad.LoadDisabledObjects();
			
		// Enable objects from prefs
		if (ObjectsOnPrefs > 0) findObj();

	}

	void LoadObjects ()
	{
		ObjectsOnPrefs = PlayerPrefs.GetInt("LoadObjectsState.ObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
		deletedObjectsOnPrefs = PlayerPrefs.GetInt("LoadObjectsState.deletedObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
		DisableOnStart = PlayerPrefs.GetInt("LoadObjectsState.DisableOnStart_" + GameData.PlayerSaveKey, 0);
		
		// Deleted objects from prefs
		if (deletedObjectsOnPrefs > 0) DeleteObjects();
			
		// Enable objects from prefs
		if (ObjectsOnPrefs > 0) findObj();


		// Disable objects on start
		if (DisableOnStart > 0) SaveLoad.LoadDisabledObjects();
		
	}
	
	void DeleteObjects ()
	{
        SaveLoad.LoadDeletedObjects();
	}
	
	void findObj ()
	{
        SaveLoad.LoadEnabledObjects();
	}
	
	void OnDisable ()
	{
		SaveData ();
	}
	
	void OnDestroy ()
	{
		SaveData ();
		PlayerPrefs.Save();
	}
}
