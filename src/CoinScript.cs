/*
 * Stores a per-coin enabled flag in PlayerPrefs under a key built from the object name and the
 * player profile key, and restores it on demand.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
   public bool enabled = false;

   void Start()
   {
   }
	public void LoadData(){
		// The flag defaults to 0, so a coin with no saved entry stays disabled; this method only
		// ever turns the flag on, never off.
		int flag = PlayerPrefs.GetInt ("Coin_" + name + "_enabled_" + GameData.PlayerSaveKey , 0);
		if(flag == 1)
		{
			EnableCoin();
		}
	}
   public void EnableCoin()
   {
	   enabled = true;
	   // Writing 1 here is what lets a later LoadData call with the same profile restore the coin
	   // as enabled.
	   PlayerPrefs.SetInt ("Coin_" + name + "_enabled_" + GameData.PlayerSaveKey , 1);
   }

}
