/*
 * Manages the profile screen's four name labels, held in static fields shared by every instance of
 * this component, together with their stored names under player_name_ keys. On enable it fills
 * empty labels from storage and reorders them. Clicks run rename, select, delete or highlight
 * depending on which public flags an instance has set. Deleting clears the matching stored names
 * and lowers profile_count, and SetObjectsOnPosition moves the labels to four fixed heights so
 * filled names come first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfilesEditor : MonoBehaviour {

	/// <summary>
	/// SelectedProfile is static, so a slot chosen through one label's instance is the one the
	/// delete and rename buttons' instances act on.
	/// </summary>
	public static int SelectedProfile = 0; public bool SelectUser;
	public int DeleteNum;  public bool DeleteButton;
    public bool RenameProfile;
	/// <summary>
	/// The four label heights in world y, from top to bottom; SetBackButtonOnPos compares them
	/// after truncating to int, so 141.04 and -71.29 become 141 and -71.
	/// </summary>
	private const float first = 141.04f; private const float second = 33.04f; private const float third = -71.29f; private const float fourth = -173.81f;
	private static exSpriteFont profile_1; private static exSpriteFont profile_2; private static exSpriteFont profile_3; private static exSpriteFont profile_4; 
	private int profilesCount; 	private string activatedProfile;
	private GameObject inBtn;											 private static GameObject LastActivatedProfile;
	public static bool readData;
	private static GameObject lastDiactivatedButton;					 private static List<ProfileData> profilesObjects;
    public static GameObject profileExistWin;
	private static GameObject daectiveBack;								private static GameObject bg_1; private static GameObject bg_2; private static GameObject bg_3; private static GameObject bg_4;
	private static bool setProfileName;

	/// <summary>
	/// Labels are looked up only while the static field is unset, but their text is reset to the
	/// empty-profile text on every Awake, before OnEnable reloads the names.
	/// </summary>
	private void Awake() {
		
		if(!profile_1) {
			profile_1 = GameObject.Find("ProfleName_1").GetComponent<exSpriteFont>();
		}
		if(!profile_2) {
			profile_2 = GameObject.Find("ProfleName_2").GetComponent<exSpriteFont>();
		}
		if(!profile_3) {
			profile_3 = GameObject.Find("ProfleName_3").GetComponent<exSpriteFont>();
		}
		if(!profile_4) {
			profile_4 = GameObject.Find("ProfleName_4").GetComponent<exSpriteFont>();
		}
		profile_1.text = Language.Get("EmptyProfileText");
		profile_2.text = Language.Get("EmptyProfileText");
		profile_3.text = Language.Get("EmptyProfileText");
		profile_4.text = Language.Get("EmptyProfileText");
		
		
		InitProfilesList();
	}

	/// <summary>
	/// List order, not the label's name, decides each label's height; the list starts as labels 1
	/// to 4, and SetObjectsOnPosition swaps its entries in place.
	/// </summary>
	private void InitProfilesList(){
		if(profilesObjects != null){
			profilesObjects.Clear();
		}
		profilesObjects = new List<ProfileData>();
		ProfileData newData = new ProfileData();
		newData.objTransform = profile_1.transform;
		newData.text = profile_1;
		profilesObjects.Add(newData);
		
		newData = new ProfileData();
		newData.objTransform = profile_2.transform;
		newData.text = profile_2;
		profilesObjects.Add(newData);
		
		newData = new ProfileData();
		newData.objTransform = profile_3.transform;
		newData.text = profile_3;
		profilesObjects.Add(newData);
		
		newData = new ProfileData();
		newData.objTransform = profile_4.transform;
		newData.text = profile_4;
		profilesObjects.Add(newData);
	}
	private void Start()
	{
		LastActivatedProfile = null;
		// A slot label's instance keeps its highlight background, found by the name with the .in
		// suffix.
		if(DeleteNum != 0) {
			inBtn = GameObject.Find("ProfleName_"+DeleteNum.ToString()+".in");
		}
	}
	
	private void OnEnable() {
		GameData.ProfilesCount = PlayerPrefs.GetInt("profile_count", 0);
		
		SetProfileName();
	}
	
	public static void UpdateData(){
	}
	
	/// <summary>
	/// Clears the label and every stored name equal to it, then lowers the count by one when a
	/// stored profile was removed.
	/// </summary>
	private void DeleteProfile(int DeleteNumber) {
		GameData.ProfilesCount = PlayerPrefs.GetInt("profile_count", 0);
		
		string profileName = string.Empty;
		switch(DeleteNumber){
		case 1:
			profileName = profile_1.text;
			profile_1.text = Language.Get("EmptyProfileText");
			break;
		case 2:
			profileName = profile_2.text;
			profile_2.text = Language.Get("EmptyProfileText");
			break;
		case 3:
			profileName = profile_3.text;
			profile_3.text = Language.Get("EmptyProfileText");
			break;
		case 4:
			profileName = profile_4.text;
			profile_4.text = Language.Get("EmptyProfileText");
			break;
		}
		print("Delete profile - " + profileName );
		bool removed = false;
		// Slots 0 to 4 are scanned, so a name stored in several slots is cleared in each, yet the
		// count drops by at most one.
		for(int i = 0; i < 5; i++){
			string compareName = PlayerPrefs.GetString("player_name_"+i, Language.Get("EmptyProfileText"));
			if(compareName == profileName) {
				PlayerPrefs.SetString("player_name_"+i, Language.Get("EmptyProfileText"));
				removed = profileName != Language.Get("EmptyProfileText");
			}
		}
		if(removed)
			GameData.ProfilesCount --;
		PlayerPrefs.SetInt("profile_count", GameData.ProfilesCount);
		if(lastDiactivatedButton)
			lastDiactivatedButton.SetActive(true);
        SetObjectsOnPosition();		
	}
	
	/// <summary>
	/// Flags are handled in order: rename, then select (which returns), then slot choice, delete
	/// and highlight; an instance with several flags runs each part that applies.
	/// </summary>
	private void OnMouseDown() {
		if(RenameProfile){
            // A name already stored in slots 1 to 4 opens the user_exist window and stops the
            // rename.
            for(int i = 1; i < 5; i++){
				string justTest = PlayerPrefs.GetString("player_name_"+i, Language.Get("EmptyProfileText"));
                if(justTest == EnterName.UserNameText) {
                    if(!profileExistWin) profileExistWin = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("user_exist", typeof(GameObject));
					if(profileExistWin) profileExistWin.SetActive(true);
					return;
				}
			}
            print(EnterName.UserNameText);
			ProfilesSystem.RenameUser(EnterName.UserNameText, SelectedProfile);
			SetProfileNameOnRename(SelectedProfile);
		}
		if(SelectUser){
			print(SelectedProfile);
			ProfilesSystem.ReadUserData(SelectedProfile);
			return;
		}
		
		if(DeleteNum != 0){
			string checkName =  GameObject.Find("ProfleName_"+DeleteNum.ToString()).GetComponent<exSpriteFont>().text;
			
			// Guest and empty slots cannot be chosen, so SelectedProfile keeps its previous value.
			if(checkName != "Guest" && checkName != Language.Get("EmptyProfileText")){
				SelectedProfile = DeleteNum;
			}
		}
		if(DeleteButton) {
			DeleteProfile(SelectedProfile);
		}
		
		if(inBtn){
			string checkName = GameObject.Find("ProfleName_"+DeleteNum.ToString()).GetComponent<exSpriteFont>().text;
			PrintProfileInfo();
			if(checkName == Language.Get("EmptyProfileText")) {
				return;
			}
			if(LastActivatedProfile != inBtn) {
				SetBackButtonOnPos(inBtn);
			}
			LastActivatedProfile  = inBtn;
			lastDiactivatedButton = inBtn;
		}
	}
	
	/// <summary>
	/// Hides the .in background of the slot whose height matches this object's y and re-shows the
	/// one hidden last time, so only one is hidden at a time. GameObject.Find cannot reach inactive
	/// objects, so the cached bg fields keep them reachable while hidden.
	/// </summary>
	private void SetBackButtonOnPos(GameObject obj){
		if(daectiveBack) {
			daectiveBack.SetActive(true);
		}
		if((int)gameObject.transform.position.y == (int)first){
			if(!bg_1) {	bg_1 = GameObject.Find("ProfleName_1.in"); }
			daectiveBack = bg_1;
			bg_1.SetActive(false);
		}
		if((int)gameObject.transform.position.y == (int)second){
			if(!bg_2) {	bg_2 = GameObject.Find("ProfleName_2.in"); }
			daectiveBack = bg_2;
			bg_2.SetActive(false);
		}
		if((int)gameObject.transform.position.y == (int)third){
			if(!bg_3) {	bg_3 = GameObject.Find("ProfleName_3.in"); }
			daectiveBack = bg_3;
			bg_3.SetActive(false);
		}
		if((int)gameObject.transform.position.y == (int)fourth){
			if(!bg_4) {	bg_4 = GameObject.Find("ProfleName_4.in"); }
			daectiveBack = bg_4;
			bg_4.SetActive(false);
		}
	}
	
	private void PrintProfileInfo(){
	}
	/// <summary>
	/// Refreshes one label from storage after a rename; numbers outside 1 to 4 change nothing.
	/// </summary>
	public void SetProfileNameOnRename(int num) {
	    if(num == 1) {
			profile_1.text = PlayerPrefs.GetString("player_name_"+1, Language.Get("EmptyProfileText"));
		}
		if(num == 2) {
			profile_2.text = PlayerPrefs.GetString("player_name_"+2, Language.Get("EmptyProfileText"));
		}
		if(num == 3) {
			profile_3.text = PlayerPrefs.GetString("player_name_"+3, Language.Get("EmptyProfileText"));
		}
		if(num == 4) {
			profile_4.text = PlayerPrefs.GetString("player_name_"+4, Language.Get("EmptyProfileText"));
		}
	}
	
	/// <summary>
	/// Only labels still showing the empty-profile text are reloaded from player_name_1 to
	/// player_name_4, then the labels are reordered.
	/// </summary>
	public static void SetProfileName(){
		if(!setProfileName){
			setProfileName = true;
		}
		if(profile_1.text == Language.Get("EmptyProfileText")) {
			profile_1.text = PlayerPrefs.GetString("player_name_"+1, Language.Get("EmptyProfileText"));
		}
		if(profile_2.text == Language.Get("EmptyProfileText")) {
			profile_2.text = PlayerPrefs.GetString("player_name_"+2, Language.Get("EmptyProfileText"));
		}
		if(profile_3.text == Language.Get("EmptyProfileText")) {
			profile_3.text = PlayerPrefs.GetString("player_name_"+3, Language.Get("EmptyProfileText"));
		}
		if(profile_4.text == Language.Get("EmptyProfileText")) {
			profile_4.text = PlayerPrefs.GetString("player_name_"+4, Language.Get("EmptyProfileText"));
		}
		SetObjectsOnPosition();
	}
	
    /// <summary>
    /// A single bubble pass: every non-empty, non-Guest entry behind an empty one swaps one step
    /// up, so names keep their order. One call fixes at most one gap per entry, e.g. names in slots
    /// 3 and 4 move to slots 2 and 3.
    /// </summary>
    public static void SetObjectsOnPosition() {
		// tmp takes the first label's x and z, so every label keeps that column and only y
		// changes.
		Vector3 tmp = profile_1.transform.position;
		// Returns before any move if InitProfilesList has not run yet.
		if(profilesObjects == null) return;
		
		for (int i = 0; i < profilesObjects.Count; i++){
			// For example, empty, empty, A, empty becomes empty, A, empty, empty, so a second call
			// is needed to lift A to the top.
			if( profilesObjects[i].text.text != Language.Get("EmptyProfileText") && 
			    profilesObjects[i].text.text != "Guest" && 
				i != 0 && profilesObjects[i-1].text.text == Language.Get("EmptyProfileText")){
				ProfileData tempData = profilesObjects[i];
				profilesObjects[i] = profilesObjects[i-1];
				profilesObjects[i-1] = tempData;
			}
		}
		
		for (int i = 0; i < profilesObjects.Count; i++) {
			switch (i) {
			case 0:
				tmp.y = first;
				profilesObjects[0].objTransform.position = tmp;
				break;
			case 1:
				tmp.y = second;
				profilesObjects[1].objTransform.position = tmp;
				break;
			case 2:
				tmp.y = third;
				profilesObjects[2].objTransform.position = tmp;
				break;
			case 3:
				tmp.y = fourth;
				profilesObjects[3].objTransform.position = tmp;
				break;
			}
		}
	}

	
	/// <summary>
	/// Fills the labels in order with stored slots 1 to 4, skipping Guest, and gives the empty text
	/// to labels left over; for example, stored A, Guest, B, C yields A, B, C and an empty fourth
	/// label.
	/// </summary>
	public void ReadProfilesData() {
		print("ReadProfilesData");
		profilesCount  = PlayerPrefs.GetInt("profile_count", 0 );
		activatedProfile = GameData.CurrentProfileName;
		int j = 1; 
		for (int i = 1; i<5; i++) {
			string str = PlayerPrefs.GetString("player_name_"+i, Language.Get("EmptyProfileText"));
			if(str != "Guest") {
				switch (j) {
				case 1:
					profile_1.text = str;
					break;
				case 2:
					profile_2.text = str;
					break;
				case 3:
					profile_3.text = str;
					break;
				case 4:
					profile_4.text = str;
					break;
				}
				j++;
			}
		}
		string empty = Language.Get("EmptyProfileText");
		for (; j<5; j++) {
			switch (j) {
			case 1:
				profile_1.text = empty;
				break;
			case 2:
				profile_2.text = empty;
				break;
			case 3:
				profile_3.text = empty;
				break;
			case 4:
				profile_4.text = empty;
				break;
			}
		}
	}

}
