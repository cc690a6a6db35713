/*
 * Stores game progress in PlayerPrefs, with every key suffixed by GameData.PlayerSaveKey.
 * Inventory items and deleted item ids are kept in indexed lists made of a count key plus one key
 * per index; each save reads the count, writes at that index and stores the count plus one. Names
 * of objects to enable, disable or delete on load are kept per scene prefab, using counters held
 * in LoadObjectsState. The Load methods replay these lists by finding objects by name and changing
 * their state. Start runs LoadItems once per session, guarded by the static readData flag.
 */
using UnityEngine;
using System;
using System.Security.Policy;
using System.Collections.Generic;


public class SaveLoad : MonoBehaviour
{
	
	public static int DeletedItemsCount = 0;
	public static int DeletedItemsCountNew = 0;
	public static List<int> deletedItemsList = null;
	
	
	/// <summary>
	/// Set by the first Start, so later SaveLoad instances skip reloading the inventory.
	/// </summary>
	public static bool readData = false;
	
	public static int InventarItemsCount = 0;
	void Start()
	{
		
		// ShowLoading hides its loading screen 0.7 seconds after it sees this flag in Update.
		ShowLoading.DisableLoadingScreen = true;
		
		if(!readData )
		{
			readData = true;
			
			Debug.LogError("Try Load Invenar Items");
			
			 LoadItems();
		}
		
		
		}
		
		
		private static int  itemsCount = 0;
		
		
		private static int  deletedItemsCount = 0;
		/// <summary>
		/// Filled by LoadAllDeletedObjects; while it is still null, SaveDeletedItems(int, bool)
		/// returns without saving.
		/// </summary>
		static List<int> deletedItems=null;
		/// <summary>
		/// Appends id to the zero-based "ItemInInventar_" list; for example, a stored count of 2
		/// writes index 2 and stores 3.
		/// </summary>
		public static void SaveInventarItemToPrefs(int id,bool asd)
		{
		        itemsCount=PlayerPrefs.GetInt("AddedItemsCount_"+GameData.PlayerSaveKey,0);
		        
		      
		        PlayerPrefs.SetInt("ItemInInventar_"+GameData.PlayerSaveKey+"_"+itemsCount,id);
		   
		        
		       itemsCount++;
		        
		        PlayerPrefs.SetInt("AddedItemsCount_"+GameData.PlayerSaveKey,itemsCount);
		        
			PlayerPrefs.Save();
		}
		/// <summary>
		/// Rebuilds the inventory on start. It loads the deleted ids first, then adds each saved
		/// "ItemInInventar_" entry whose id is not among them, through the Inventory on
		/// "_inventoreBehavior".
		/// </summary>
		void LoadItems()
	{
		LoadAllDeletedObjects();
		 int adedItemsCount=PlayerPrefs.GetInt("AddedItemsCount_"+GameData.PlayerSaveKey,0);
		
		Inventory inventarObject = GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
		
		for( int i = 0; i< adedItemsCount ;i++)
		{
			
			 int curentAddedItem=PlayerPrefs.GetInt("ItemInInventar_"+GameData.PlayerSaveKey+"_"+i,-1);
			
				if(!deletedItems.Contains(curentAddedItem))
				{
					print(curentAddedItem +" load to invent _____________________________>>>>>>>>>>>>");
					inventarObject.addItemToInventory(curentAddedItem);
				}
			
		}
	
		
		
		
	}
	/// <summary>
	/// Replaces the in-memory deleted set with the saved "DeletedItem_" list; missing entries read
	/// back as -1.
	/// </summary>
	void LoadAllDeletedObjects()
		{
			
			deletedItems= new List<int>();
			 int deletedItemsCount=PlayerPrefs.GetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,0);
			
			 for( int j =0; j<deletedItemsCount;j++)
		        {
		        	
		        	int addIt=PlayerPrefs.GetInt("DeletedItem_"+GameData.PlayerSaveKey+"_"+j,-1);
		        	deletedItems.Add(addIt);
		        }
			
		}
		/// <summary>
		/// Reports whether the item with this id is saved in the inventory and in the deleted list.
		/// </summary>
		public static bool isDeletedItem(int id)
		{
				 // Scans the inventory list, so an id found only in the deleted list gives false;
				 // the in-memory deleted set must already be loaded by LoadAllDeletedObjects.
				 int deletedItemsCount=PlayerPrefs.GetInt("AddedItemsCount_"+GameData.PlayerSaveKey,0);
		        
			 for( int j =0; j<deletedItemsCount;j++)
		        {
		        	
		        	int addIt=PlayerPrefs.GetInt("ItemInInventar_"+GameData.PlayerSaveKey+"_"+j,-1);
		        	if(addIt == id && deletedItems.Contains(addIt))
					return true;
		        }
			
			return false;
		}
		
		/// <summary>
		/// Adds id to the in-memory set, so isDeletedItem sees it at once, and to the stored list;
		/// for example, a stored count of 4 puts id at index 4 and saves 5.
		/// </summary>
		public static void SaveDeletedItems(int id,bool newF)
		{
			 if(deletedItems==null)
				return;
			
			deletedItems.Add(id);
			
		deletedItemsCount=PlayerPrefs.GetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,0);
		
		
	       
		PlayerPrefs.SetInt("DeletedItem_"+GameData.PlayerSaveKey+"_"+deletedItemsCount,id);
		   
		  
	        deletedItemsCount++;
		        
		PlayerPrefs.SetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,deletedItemsCount);
		        
		PlayerPrefs.Save();
			
		}
		/// <summary>
		/// Reads the zero-based "DeletedItem_" list written above, indexes 0 to DeletedItemsCount - 1.
		/// </summary>
		List<int> GetDeletedItems()
		{
			List<int> deletedItems = new List<int>();
			
			 for(int i=0;i<DeletedItemsCount;i++)
		        {
		        	
		        	// Missing entries default to 0 here, while the other readers of this list use
		        	// -1.
		        	int newDeletedItem=PlayerPrefs.GetInt("DeletedItem_"+GameData.PlayerSaveKey+"_"+i,0);
		        	
		        	deletedItems.Add(newDeletedItem);
		        	
		        }
			 
			 return deletedItems;
		}
		
		
		/// <summary>
		/// Refreshes the static counts from PlayerPrefs, then loads the inventory from the separate
		/// one-based "InventarItem_" list, filtered by the deleted ids.
		/// </summary>
		void ReadData()
		{
			
			
			 InventarItemsCount = PlayerPrefs.GetInt("InventarItemsCount_"+GameData.PlayerSaveKey,0);
			 DeletedItemsCount = PlayerPrefs.GetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,0);
			
		
			 deletedItemsList = GetDeletedItems();
			
			 LoadInventarItemd();
			
			
		}
		
		
		
		
		/// <summary>
		/// Saves the deleted items: appends to the same zero-based list as the two-argument form.
		/// </summary>
		public static void SaveDeletedItems(int  ID)
		{
			// Ids of zero or below are not recorded.
			if(ID<=0)
				return;
			
			DeletedItemsCount=PlayerPrefs.GetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,0);
			
			PlayerPrefs.SetInt("DeletedItem_"+GameData.PlayerSaveKey+"_"+DeletedItemsCount,ID);
			
			DeletedItemsCount++;
			
			PlayerPrefs.SetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,DeletedItemsCount);
			PlayerPrefs.Save();
			
		}
		
		/// <summary>
		/// Reads straight from PlayerPrefs, so it does not need the in-memory set to be loaded; it
		/// makes one lookup per stored entry until it finds a match.
		/// </summary>
		public static bool IsItemDeleted(int ID)
		{
			
			int deletedItemsCount=PlayerPrefs.GetInt("DeletedItemsCount_"+GameData.PlayerSaveKey,0);
			
			 for(int i=0;i<deletedItemsCount;i++)
		        {
		        	int	newDeletedItem=PlayerPrefs.GetInt("DeletedItem_"+GameData.PlayerSaveKey+"_"+i,-1);
		        	if(newDeletedItem == ID)
				        	return true;
			       
		        }
			return false;
		}
		/// <summary>
		/// This list is one-based: the count is raised before the write, so the first item goes to
		/// index 1 and the stored count becomes 1. It starts from the static InventarItemsCount,
		/// which ReadData loads from PlayerPrefs.
		/// </summary>
		public static void SaveInventarItemToPrefs(int ObjectID)
		{
			InventarItemsCount++;
		
			PlayerPrefs.SetInt("InventarItem_"+GameData.PlayerSaveKey+"_"+InventarItemsCount,ObjectID);
		
			PlayerPrefs.SetInt("InventarItemsCount_"+GameData.PlayerSaveKey,InventarItemsCount);
		
			
			
		}
		
		
		public static void DeleteInventarItemFromPrefs()
		{
		}
		
		
		
		
		
		
		
		
		
		
		
		public static void LoadInventarItemd()
		{
			
		
			
			
			 int inventarItemsCount=PlayerPrefs.GetInt("InventarItemsCount_"+GameData.PlayerSaveKey,0);
			
			
			
			
			Inventory inventarObject = GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
			
			
			// Indexes 1 to the count match the one-based writes of SaveInventarItemToPrefs(int);
			// for example, a count of 3 reads 1, 2 and 3. deletedItemsList must already be set by
			// ReadData.
			for(int i=1;i<inventarItemsCount +1;i++)
		        {
		        	
		        	int newInventarItemID=PlayerPrefs.GetInt("InventarItem_"+GameData.PlayerSaveKey+"_"+i,0);
		        	
		        	if(!deletedItemsList.Contains(newInventarItemID))
						inventarObject.addItemToInventory(newInventarItemID);
			        else
			        {
			        	print ("No add object id: "+newInventarItemID);
			        }
			        	
		        }
			
			
		}
		
		
		
		/// <summary>
		/// Scene prefab name used in the object-state keys, or "tutorial(Clone)" when
		/// LoadScenePrefab.currentPrefab is empty.
		/// </summary>
		public static string getCurrentPrefabName()
		{
			if(LoadScenePrefab.currentPrefab!=string.Empty)
			{
				return LoadScenePrefab.currentPrefab;
			}
			else
			{
				return "tutorial(Clone)";
			}
			
		}
		public static void ReadEnabledObjects(string ObjectName)
		{
			
			
		}
		/// <summary>
		/// Deactivates each saved object name for the current prefab. Objects tagged
		/// "DontDisableOnSave" stay active and get FullActions.CheckState instead, and entries that
		/// read "none" or are not found are skipped.
		/// </summary>
		public static void LoadDisabledObjects()
		{
			if(LoadObjectsState.DisableOnStart != 0)
			{
				string prefName=getCurrentPrefabName();
				
				
				for( int i = 0; i < LoadObjectsState.DisableOnStart; i++)
				{
					
					
					
					
					// The key has a doubled underscore, which SaveDisableObjects writes the same
					// way, so both must change together.
					string curentDiactiveObject=PlayerPrefs.GetString("DisableOnStart_"+"_"+prefName+"_"+i+"_"+GameData.PlayerSaveKey,"none");
					if(curentDiactiveObject!="none")
					{
						
						
						
						// GameObject.Find sees only active objects, which is enough here because
						// this pass only deactivates.
						GameObject obj2SetInactive = GameObject.Find(curentDiactiveObject);
						
						if(obj2SetInactive)
						{
							if(obj2SetInactive.tag != "DontDisableOnSave")
							{
								
								
								
								obj2SetInactive.SetActive(false);
								
								
								
								
							}
							
							else
							{
						
							
							
							FullActions scriptFullActions=obj2SetInactive.GetComponent<FullActions>();
								
								scriptFullActions.CheckState();
							
							}
							
							
						}
						
					}
				}
			}
			
			
			
		}
		
		/// <summary>
		/// Destroys each object saved for the current prefab, searching inactive objects through
		/// ObjectsRef when GameObject.Find misses it.
		/// </summary>
		public static void LoadDeletedObjects()
		{
			
			
			if(LoadObjectsState.deletedObjectsOnPrefs !=0)
			{
				
				
				string prefName=getCurrentPrefabName();
				
				
				
				for( int i = 0; i < LoadObjectsState.deletedObjectsOnPrefs; i++)
				{
				string deletedObject=PlayerPrefs.GetString("DeleteOnStart_"+prefName+"_"+i+"_"+GameData.PlayerSaveKey,"none");
					if(deletedObject!="none")
					{
						
						
							GameObject del = GameObject.Find(deletedObject);
							
							if(del)
								{	Destroy(del);
								}
							else
							{
								
									del = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(deletedObject,typeof(GameObject));
									
									if(del)
										Destroy(del);
								
								
								
								
								
							}
							
							
						
						
					}
				}
				
				
				
				
			}
       
            
			
		}
		
		
		/// <summary>
		/// Activates saved objects except names containing "HOG", which LoadLastHogEnabledObjects
		/// handles; objects whose names contain "_complete" are also marked static.
		/// </summary>
		public static void LoadEnabledObjects()
		{
			 if(LoadObjectsState.ObjectsOnPrefs !=0)
			{
				
				
				string prefName=getCurrentPrefabName();
				
				
				
				for( int i = 0; i < LoadObjectsState.ObjectsOnPrefs; i++)
				{
				string enabledObject=PlayerPrefs.GetString("enableOnStart_"+prefName+"_"+i+"_"+GameData.PlayerSaveKey,"none");
				
					// The two ifs nest, so only names that lack "HOG" and are not "none" get
					// through.
					if(!enabledObject.Contains("HOG"))
					if(enabledObject!="none")
						{
						
						
						
									GameObject del = (GameObject)ObjectsRef.FindDisabledObject(enabledObject,typeof(GameObject));
								
									if(del)
									{
										if(del.activeInHierarchy ==false)
										{
									del.SetActive(true);
									                       
									if(del.name.Contains("_complete"))
									del.isStatic=true;
										}
									}
							
						}
				}
			}
		}
		/// <summary>
		/// Replays only the entries containing "HOG" whose names also contain GameData.currentHog.
		/// </summary>
		public static void LoadLastHogEnabledObjects()
		{
			 if(LoadObjectsState.ObjectsOnPrefs !=0)
			{
				
				string prefName=getCurrentPrefabName();
				
				
				for( int i = 0; i < LoadObjectsState.ObjectsOnPrefs; i++)
				{
				string enabledObject=PlayerPrefs.GetString("enableOnStart_"+prefName+"_"+i+"_"+GameData.PlayerSaveKey,"none");
				
				
					if(enabledObject.Contains("HOG"))
						if(enabledObject.Contains(GameData.currentHog))
						{
							LoadHOGObjects(enabledObject);
							
						}
				}
			}
		}
		/// <summary>
		/// Expects space-separated names, with word 0 as the object and word 2 as the HOG name; for
		/// example, "key in hog3" gives object "key" and HOG "hog3". The object is enabled only
		/// when that HOG exactly equals GameData.currentHog, a stricter test than the Contains
		/// check in the caller.
		/// </summary>
		static void LoadHOGObjects(string name)
		{
			string[] splitName = name.Split(new char[]{' '});
			
			string objname=string.Empty;
			string hogName = string.Empty;
			
			for( int i = 0; i < splitName.Length; i++)
			{
				if(i==0)
				objname=splitName[i];
				
				if(i==2)
				hogName=splitName[i];
				
				
				
			}
			
			GameObject obj;
			
			ActivateHog.debug+='\n'+objname+" "+hogName+" "+GameData.currentHog;
			
			if(hogName==GameData.currentHog)
			{
			obj = (GameObject)ObjectsRef.FindDisabledObject(objname,typeof(GameObject));
			
				if(obj)
				{
					obj.SetActive(true);
					
					
					obj.isStatic=true;
				}
			}
		}
		public static void SaveEnabledObjectsInHog(string ObjectName)
		{
			// Entries go to the list LoadLastHogEnabledObjects reads, whose names carry "HOG".
			SaveEnabledObjects(ObjectName);
			
			
				
		}
		/// <summary>
		/// Writes ObjectName at index LoadObjectsState.ObjectsOnPrefs and saves the raised count;
		/// for example, a counter of 7 writes index 7 and stores 8. The counter is shared by all
		/// prefabs while the entries are per prefab, so one prefab's indexes can have gaps, which
		/// read back as "none" and are skipped by the loaders.
		/// </summary>
		public static void SaveEnabledObjects(string ObjectName)
		{
			{
				string prefName=getCurrentPrefabName();
				
				PlayerPrefs.SetString("enableOnStart_"+prefName+"_"+LoadObjectsState.ObjectsOnPrefs+"_"+GameData.PlayerSaveKey, ObjectName);
				
				
				LoadObjectsState.ObjectsOnPrefs++;
				
				PlayerPrefs.SetInt("LoadObjectsState.ObjectsOnPrefs_"+GameData.PlayerSaveKey, LoadObjectsState.ObjectsOnPrefs);
			}
			
			
				
		}
		
		/// <summary>
		/// Same append pattern for the disable list, with the doubled underscore that
		/// LoadDisabledObjects expects.
		/// </summary>
		public static void SaveDisableObjects(string ObjectName)
		{
			{
				string prefName=getCurrentPrefabName();
				PlayerPrefs.SetString("DisableOnStart_"+"_"+prefName+"_"+LoadObjectsState.DisableOnStart+"_"+GameData.PlayerSaveKey, ObjectName);
				
				
				LoadObjectsState.DisableOnStart++;
				
				PlayerPrefs.SetInt("LoadObjectsState.DisableOnStart_"+GameData.PlayerSaveKey, LoadObjectsState.DisableOnStart);
			}
			
			
				
		}
		/// <summary>
		/// Same append pattern for the delete list that LoadDeletedObjects reads.
		/// </summary>
		public static void SaveDeletedObjects(string ObjectName)
		{
			{
				string prefName=getCurrentPrefabName();
				PlayerPrefs.SetString("DeleteOnStart_"+prefName+"_"+LoadObjectsState.deletedObjectsOnPrefs+"_"+GameData.PlayerSaveKey, ObjectName);
				
				
				LoadObjectsState.deletedObjectsOnPrefs++;
				PlayerPrefs.SetInt("LoadObjectsState.deletedObjectsOnPrefs_"+GameData.PlayerSaveKey, LoadObjectsState.deletedObjectsOnPrefs);
				
			}
			
			
				
		}
		
		/// <summary>
		/// Writes GameData.activHogs as a zero-based list followed by its count; an empty list
		/// stores a count of 0.
		/// </summary>
		public static void SaveEnabledHOGS()
		{
			int i = 0;
			
			foreach(string name in GameData.activHogs)
			{
				PlayerPrefs.SetString("hog_name_"+i+"_"+GameData.PlayerSaveKey,name);
				i++;
			}
			
			PlayerPrefs.SetInt("hogs_count_"+GameData.PlayerSaveKey,i);
		}
		
		
		/// <summary>
		/// A stored count of 0 or a missing key leaves GameData.activHogs unchanged; otherwise the
		/// list is replaced by the saved names.
		/// </summary>
		public static void LoadEnabledHOGS()
		{
			int count=PlayerPrefs.GetInt("hogs_count_"+GameData.PlayerSaveKey);
			
			if(count!=0)
			{
				GameData.activHogs.Clear();
				for( int i=0;i<count;i++)
				{
					GameData.activHogs.Add( PlayerPrefs.GetString("hog_name_"+i+"_"+GameData.PlayerSaveKey,"none"));
				}
			}
	}
}
