/*
 * Stores and loads per-profile data in PlayerPrefs. Each slot number maps to a save key such as
 * key_3, and difficulty and volume settings are stored under that key. CreateUserData assigns a
 * new key, raises the counts and then activates the slot through ReadUserData. The active
 * profile's name, slot and key are kept under the Active_User entries, so ReadActiveUserData can
 * restore them into GameData on a later run.
 */
using UnityEngine;

public class ProfilesSystem : MonoBehaviour {

	private void Start()
	{
		SetDefaultKeys();
	}
	
	private void SetDefaultKeys()
	{
	
		string user1Key = PlayerPrefs.GetString("user_key_1", "user1_num_0");
		string user2Key = PlayerPrefs.GetString("user_key_2", "user1_num_0");
		string user3Key = PlayerPrefs.GetString("user_key_3", "user1_num_0");
		string user4Key = PlayerPrefs.GetString("user_key_4", "user1_num_0");
	
		int allUsersCount = PlayerPrefs.GetInt("all_players_count", 0);
		int allProfiles   = PlayerPrefs.GetInt("profile_count", 0);
	}

		/// <summary>
		/// Only the stored name changes; the save key and the settings stay with the slot.
		/// </summary>
		public static void RenameUser(string newName, int num)
	{
		PlayerPrefs.SetString("player_name_"+num.ToString(), newName);
	}	

	public static void CreateUserData(string name, int num)
	{
		print("trying create user , num : "+num);
		// all_players_count is raised by one on each creation, so a third creation yields key_3
		// whichever slot it uses.
		int allUsersCount = PlayerPrefs.GetInt("all_players_count", 0);
		allUsersCount++;
		PlayerPrefs.SetString("player_saves_key_"+num.ToString(),            "key_"+allUsersCount.ToString());
		
		GameData.ProfilesCount = PlayerPrefs.GetInt("profile_count", 0) + 1;
		PlayerPrefs.SetInt(   "profile_count",                  GameData.ProfilesCount);
		PlayerPrefs.SetInt(   "all_players_count",              allUsersCount);
		PlayerPrefs.SetString("player_name_"+num.ToString(),           name);
		// Difficulty is written twice, under the slot number and under the save key; the read
		// methods here use the save-key form.
		PlayerPrefs.SetString("player_difficult_"+num.ToString(),      SelectDifficult.Difficult);
	
		string userKey = "user_key_"+num;
		// user_key_N holds the name and the save key joined by a bar, such as name|key_3.
		string tmp = name+"|"+"key_"+allUsersCount.ToString();

		PlayerPrefs.SetString(userKey, tmp);
		
		// Reading back the key just written yields key_ plus the new count, and the settings below
		// are tied to it.
		GameData.PlayerSaveKey = PlayerPrefs.GetString("player_saves_key_"+num.ToString(), "key_");
		PlayerPrefs.SetString("player_difficult_"+GameData.PlayerSaveKey ,SelectDifficult.Difficult);
		// Volumes are stored under the save key too, where ReadUserData and SoundSlider read them.
		PlayerPrefs.SetFloat( "player_sfx_vol_"+GameData.PlayerSaveKey, 	0.5f);
		PlayerPrefs.SetFloat( "player_music_vol_"+GameData.PlayerSaveKey,   0.5f);
		// Makes the new profile the active one.
		ReadUserData(num);

		print("User Created!!!");
	}	

	public static void ReadActiveUserData()
	{
		// Fallbacks when nothing is stored: Guest, slot 0, an empty key, easy, and 0.5 for both
		// volumes.
		GameData.CurrentProfileName   = PlayerPrefs.GetString("Active_User" , "Guest");
		GameData.CurrentProfileNum    = PlayerPrefs.GetInt(   "Active_User_num" , 0);
		GameData.PlayerSaveKey        = PlayerPrefs.GetString("Active_User_key" , string.Empty);
		GameData.Difficult            = PlayerPrefs.GetString("player_difficult_"+GameData.PlayerSaveKey, "easy");
		GameData.SoundVolume          = PlayerPrefs.GetFloat( "player_music_vol_"+GameData.PlayerSaveKey, 0.5f);
		GameData.SfxVolume            = PlayerPrefs.GetFloat( "player_sfx_vol_"+GameData.PlayerSaveKey, 0.5f);
		print( GameData.CurrentProfileName + " -CurrentProfileName");
		print( GameData.ProfilesCount      + " -ProfilesCount");
		print( GameData.CurrentProfileNum  + " -CurrentProfileNum");
		print( GameData.PlayerSaveKey      + " -PlayerSaveKey" );
		
	}
	
	/// <summary>
	/// Activates slot num. The stored name (Guest if none) and save key (key_ if none) go into
	/// GameData and the Active_User entries, then difficulty and volumes are read under that key.
	/// </summary>
	public static void ReadUserData(int num)
	{
		GameData.CurrentProfileName  = PlayerPrefs.GetString("player_name_"+num.ToString(), "Guest");
		PlayerPrefs.SetString("Active_User",GameData.CurrentProfileName); 
		PlayerPrefs.SetInt("Active_User_num", num);

		
		GameData.ProfilesCount = PlayerPrefs.GetInt("profile_count", 0);
		
		GameData.CurrentProfileNum   = num;
		GameData.PlayerSaveKey       = PlayerPrefs.GetString("player_saves_key_"+num.ToString(), "key_");
		PlayerPrefs.SetString("Active_User_key", GameData.PlayerSaveKey);
		
		print("________________________>>>>>>>>>>>");
		print( GameData.CurrentProfileName + " -CurrentProfileName");
		print( GameData.ProfilesCount      + " -ProfilesCount");
		print( GameData.CurrentProfileNum  + " -CurrentProfileNum");
		print( GameData.PlayerSaveKey      + " -PlayerSaveKey" );

		if( GameData.CurrentProfileName == "Guest") {
			GameData.Difficult   = PlayerPrefs.GetString("player_difficult_"+GameData.PlayerSaveKey, "easy");
			GameData.SoundVolume = PlayerPrefs.GetFloat( "player_music_vol_"+GameData.PlayerSaveKey, 0.5f);
			GameData.SfxVolume   = PlayerPrefs.GetFloat( "player_sfx_vol_"+GameData.PlayerSaveKey, 0.5f);
		} else {
			GameData.Difficult   = PlayerPrefs.GetString("player_difficult_"+GameData.PlayerSaveKey, "easy");
			GameData.SoundVolume = PlayerPrefs.GetFloat( "player_music_vol_"+GameData.PlayerSaveKey, 0.5f);
			GameData.SfxVolume   = PlayerPrefs.GetFloat( "player_sfx_vol_"+GameData.PlayerSaveKey, 0.5f);
		}
	}

	public static void DeleteUserData(int num){

	}
}
