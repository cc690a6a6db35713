/*
 * Opens a photo-strip prefab when this object is clicked in a menu and the game is not the full
 * version. Start hands the BlockedLevel and the prefab to the LoadScenePrefab on the same object.
 * During gameplay the prefab appears only while the level's unlock flag in PlayerPrefs is still
 * unset.
 */
using UnityEngine;

public class OpenPhotoLenta : MonoBehaviour {
	
	public bool inMenu;
	public bool inGameplay;
	
	[SerializeField]
	private Transform photoLentaPrefab;
	
	private LoadScenePrefab sceneLader;

	public int BlockedLevel = -1;

	void Start () {
		// Requires a LoadScenePrefab on this GameObject; values are copied once, so later changes
		// to BlockedLevel are not passed on.
		sceneLader = GetComponent<LoadScenePrefab>();
		
		sceneLader.BlockedLevel = BlockedLevel;
		sceneLader.photoLentaPrefab = photoLentaPrefab;
		
	}
	
	
	void OnMouseDown()
	{
		if(!inMenu)
		{
			return;
		}
		
		// In the full version the click does nothing.
		if(!GetMainData.isFullVersion)
		{
			if(!inGameplay)
			{
				Instantiate(photoLentaPrefab, new Vector3(0, 0, -1550), Quaternion.identity);
				print ("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
			}
			else
			{
				print ("zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz");
				print (PlayerPrefs.GetInt("Part1Unlocked", 0) +" pt");
				print (PlayerPrefs.GetInt("Part2Unlocked", 0) +" pt");
				print (PlayerPrefs.GetInt("Part3Unlocked", 0) +" pt");
				print (PlayerPrefs.GetInt("Part4Unlocked", 0) +" pt");
				
				if(!CheckOpenedGame())
				{
					print ("zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz "+1);
					Instantiate(photoLentaPrefab, new Vector3(0, 0, -1550), Quaternion.identity);
				}
				else
				{
					print ("zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz "+2);
				}


			}
		}
		
		
	}


	/// <summary>
	/// BlockedLevel 1 to 4 checks whether the matching PartNUnlocked key equals 1, -1 counts as
	/// opened, and any other value counts as locked. For example, BlockedLevel 3 with Part3Unlocked
	/// at 0 returns false, so OnMouseDown shows the prefab.
	/// </summary>
	bool CheckOpenedGame()
	{
		print (BlockedLevel);


		if(BlockedLevel == 1)
		{
			if (PlayerPrefs.GetInt("Part1Unlocked", 0) == 1)
			{		
				return true;
			}
			return false;
		}

		if(BlockedLevel == 2)
		{
			if (PlayerPrefs.GetInt("Part2Unlocked", 0) == 1)
			{
				return true;
			}
			return false;
		}

	
		if(BlockedLevel == 3)
		{
			if (PlayerPrefs.GetInt("Part3Unlocked", 0) == 1)
			{
				return true;
			}
			return false;
		}


		if(BlockedLevel == 4)
		{
			if (PlayerPrefs.GetInt("Part4Unlocked", 0) == 1)
			{
				return true;
			}
			return false;
		}

		if(BlockedLevel == -1)
		{
			return true;
		}

		return false;
	}

}
