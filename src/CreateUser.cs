/*
 * Creates a user profile when its object is clicked, from the name typed in EnterName and the
 * chosen difficulty. OnMouseDown lets one creation through per enable, runs Create, then has the
 * ProfilesEditor reread the stored profiles. Create finds the first free slot among four
 * PlayerPrefs name keys. It refuses a name already stored in any slot by showing a notice window,
 * and otherwise hands the name and slot to ProfilesSystem. The other two methods write profile
 * keys into PlayerPrefs directly.
 */
using UnityEngine;

public class CreateUser : MonoBehaviour {

	public ProfilesEditor profiles;

	private GameObject profileExistWin;
	/// <summary>
	/// Set on the first click and cleared on each enable, so repeated clicks while the object stays
	/// enabled create nothing more.
	/// </summary>
	private bool create = false;
	private bool onDevice = false;

	void OnEnable() {
		
		create = false;
	}

	void OnMouseDown () {
		
		if(create){
			return;
		}
		
		create = true;
		
		Create();
		
		profiles.ReadProfilesData();
	}
	
	void Create () {
		
		onDevice = true;
		
		// At most four profiles; at four, only readData is raised.
		if(GameData.ProfilesCount < 4){
			
			int nextNumber = -1;
			// Slots are numbered 1 to 4. A slot is free when its name key is missing or holds the
			// localized empty-profile text, which GetString also returns as the default. With
			// slots 1 and 2 used, nextNumber becomes 3; with none free it stays -1.
			for(int i = 1; i < 5; i++){
				
				string name = PlayerPrefs.GetString("player_name_" + i, Language.Get("EmptyProfileText"));
				
				//если нашли номер пустого профиля
				if(name == Language.Get("EmptyProfileText")){
					
					nextNumber = i;
					break;
				}
			}
			
			if(onDevice){
				
				//проверить не создавали ли профиль только что с таким же именем
				bool profileExist = false;
				
				// Scans all four slots with exact string comparison, so a name differing only in
				// case or spacing counts as new.
				for(int i = 1; i < 5; i++){
					
					string pName = PlayerPrefs.GetString("player_name_" + i, Language.Get("EmptyProfileText"));
					
					print(pName == EnterName.UserNameText);
					if(pName == EnterName.UserNameText){
						profileExist = true;
					}
				}

				if(profileExist){

					// The notice window is looked up by name once and cached for later clicks.
					if(!profileExistWin){
						profileExistWin = ObjectsRef.FindDisabledObjectOnPlayMode("user_exist", typeof(GameObject)) as GameObject;
					}

					if(profileExistWin){
						profileExistWin.SetActive(true);
					}

					// Returning here also skips setting ProfilesEditor.readData.
					return;
				}

				if(profileExist){ return; }
				
				GameData.CurrentProfileName = EnterName.UserNameText;
			}
			else{
				GameData.CurrentProfileName = "User_" + nextNumber;
			}
			
			UserProfle profile = new UserProfle();
			
			profile.name = GameData.CurrentProfileName;
			profile.difficult = SelectDifficult.Difficult;

			ProfilesSystem.CreateUserData(GameData.CurrentProfileName, nextNumber);
			ProfilesEditor.SetProfileName();
		}
		ProfilesEditor.readData = true;
	}
	
	/// <summary>
	/// Writes three linked keys: slot to name, name to number, and number to key. For name Ann, num
	/// 2 and key 3, this stores player_name_3 = Ann, player_num_Ann = 2 and player_saves_key_2 = 3.
	/// </summary>
	void SaveUserData (string name, int num, int key) {
		
		print(name + " name");
		print(num +  " num"  );
		print(key + " key" );
		
		PlayerPrefs.SetString("player_name_" + key.ToString(), name);
		PlayerPrefs.SetInt("player_num_" + name, num);
		PlayerPrefs.SetInt("player_saves_key_" + num.ToString(), key);
	}
	
	void CreateProfile () {

		GameData.ProfilesCount ++;
		PlayerPrefs.SetInt("profile_count", GameData.ProfilesCount);
		
		//name
		int nextNumber = -1;
		// Here a slot counts as free when its name reads Guest, the default for a missing key.
		for(int i = 1; i < 5; i++){
			
			string name = PlayerPrefs.GetString("player_name_" + i, "Guest");
			
			//если нашли номер пустого профиля
			if(name == "Guest"){
				
				nextNumber = i;
				break;
			}
		}
		
		GameData.CurrentProfileName = "User_" + nextNumber;
		
		UserProfle profile = new UserProfle();
		
		profile.name = GameData.CurrentProfileName;
		profile.difficult = SelectDifficult.Difficult;
		
		PlayerPrefs.SetString("player_name_" + nextNumber, profile.name);
		PlayerPrefs.SetInt("player_name_" + profile.name, nextNumber);
		

		// all_players_count only grows, so each profile gets a fresh number even when a slot is
		// reused. If it was 4 and slot 2 is free, it becomes 5, All_profile_Count2 holds 5 and the
		// save key 5_User_2 is stored under player_saves_key2_5.
		int getAllPlayersCount = PlayerPrefs.GetInt("all_players_count", 0);

		getAllPlayersCount++;
		
		PlayerPrefs.SetInt("all_players_count", getAllPlayersCount);

		//записали глобальный ключ для имени игрока
		
		PlayerPrefs.SetInt("All_profile_Count" + nextNumber.ToString(), getAllPlayersCount);

		PlayerPrefs.SetString("player_saves_key" + nextNumber.ToString() + "_" + getAllPlayersCount.ToString(), getAllPlayersCount + "_" + profile.name);
		print("player_saves_key" + nextNumber.ToString() + "_" + getAllPlayersCount.ToString());
		print(getAllPlayersCount + "_" + profile.name + " -------------------<<<<<<<<<<<<<<<<<<<<<");
		
		//записали глобальный ключ для сохранения игрока
		GameData.PlayerSaveKey = getAllPlayersCount + "_" + profile.name;
		
		//difficult
		PlayerPrefs.SetString("player_difficult_" + nextNumber, profile.difficult);

		print (profile.name + " " + profile.difficult + " " + nextNumber);

		// New profiles start with both volumes at half.
		PlayerPrefs.SetFloat("player_sfx_vol_" + nextNumber, 0.5f);
		PlayerPrefs.SetFloat("player_music_vol_" + nextNumber, 0.5f);
	}
}
