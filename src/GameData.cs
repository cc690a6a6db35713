/*
 * Holds game-wide state in static fields: profile, save key, coins, quest flags, volumes, language
 * and the inventory selection. Awake keeps the screen awake, starts plugins, reads the active
 * user, allocates 25 item slots and fills the active hog list once. Start picks the language and
 * loads coins under a key built from PlayerSaveKey, so that key must be set first. Update handles
 * display hotkeys, a throttled Escape and clicks that clear the selection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-profile record; both volumes default to 0.5.
/// </summary>
public class UserProfle
{
	public string name;
    public string difficult;
	public float sfxVolume = 0.5f;
	public float soundVolume = 0.5f;
}

public class GameData : MonoBehaviour {
	/// <summary>
	/// Built in Start as PlayerSaveKey plus "_CoinsCount", e.g. save key "3" gives "3_CoinsCount".
	/// </summary>
	private string CoinsCountKey;
	public static int CoinsCount;

	public static int CurrentProfileNum = 0; //tekushii profile
	public static string CurrentProfileName = string.Empty; //tekushii profile
	public static string Difficult = string.Empty; //slog
	public static string PlayerSaveKey;
	public static int ProfilesCount = 0;
	public static int AllPlayerCount;
	
	/// <summary>
	/// Room for five profiles; entries stay null until assigned.
	/// </summary>
	public static UserProfle[] AllProfiles = new UserProfle[5];
	
	public static bool LoadingNewLevel = false;
	public static string currentHog = string.Empty;
	public static bool BlockOnObjectFly = false;
	public static bool BlockOnDialogWindow = false;
	public static bool BlockOnGUIWindow = false;
	public static float timeToHint = 0;
	public static float timeToActiveHint = 0;
	public static string atachedObject = string.Empty;
	public static string prewiorsAtachedObject = string.Empty;
	public static bool windowIsOpen = false;
	
	public static GameObject askQuitWin;
	public static GameObject menuWindowGO;
	public static MenuWindows menuWindow;
	/// <summary>
	/// Set on Escape and cleared 0.5 seconds later through Invoke, so a held Escape acts about
	/// twice a second.
	/// </summary>
	private bool openWinDelay;
	
	public static List<string> activHogs;
	public static GameObject SelectedObjectInHUD;
	public static FullQuest currentQuestClass;
	public static int[] Items; //vse obj chto est
	public static int KnifeCounter = 2; //vse knifes
	
	public static bool guardQuestCompleted = false;
	public static bool aptekarFirstTask = false; //start false ogranichitel ogranichitel
	public static bool aptekarSecondTask = false; //start false voda
	public static bool backeryFirstTask = false;
	public static bool backeryQuestCompleted = false;
	public static bool QuestCompleted = false;
	public static string CurrentQuest = string.Empty;

	public static float SoundVolume = 0.5f;
	public static float SfxVolume = 0.5f;
	public static float IdeotizmVolume = 0.5f;

	public static string CurrentLang = "ru";
	public Inventory inventarClass;
	
	public static exSprite inventarSprite = null;
	public static GameObject inventarGO = null;
	public static bool InventarObjectIsActive = false;

	/// <summary>
	/// Chains three lookups, each with a default: active user name ("Guest"), then its profile
	/// number (0), then that profile's save key (0). A Guest keeps the current difficulty and
	/// volumes.
	/// </summary>
	private void ReadProfilesData ()
	{
		ProfilesCount = PlayerPrefs.GetInt("profile_count", 0);
		CurrentProfileName = PlayerPrefs.GetString("Active_User", "Guest");
		CurrentProfileNum = PlayerPrefs.GetInt("player_num_" + CurrentProfileName, 0);
		
		PlayerSaveKey = PlayerPrefs.GetInt("player_saves_key_" + CurrentProfileNum.ToString(), 0).ToString();
		print (CurrentProfileName + " GameData.CurrentProfileName");
		print (CurrentProfileNum + " GameData.CurrentProfileNum");
		print (PlayerSaveKey + " GameData.PlayerSaveKey");
		
		if (CurrentProfileName != "Guest")
		{
			Difficult = PlayerPrefs.GetString("player_difficult_" + PlayerSaveKey, "easy");
			SoundVolume = PlayerPrefs.GetFloat("player_music_vol_" + PlayerSaveKey, 0.5f);
			SfxVolume = PlayerPrefs.GetFloat("player_sfx_vol_" + PlayerSaveKey, 0.5f);
		}
	}
	
	/// <summary>
	/// Replaces the list on each call; Awake calls it only while the static list is null, so later
	/// GameData instances keep the existing list.
	/// </summary>
	public static void initActiveHogList()
	{
		activHogs = new List<string>();
		activHogs.Add("gadalka.hog.kletka");
		activHogs.Add("market.hog.cart");
		activHogs.Add("mill.hog.crossbow");
		activHogs.Add("electric.hog.leg");
		activHogs.Add("lighter");
		activHogs.Add("shtopor");
		activHogs.Add("rod");
		activHogs.Add("whirl");
		activHogs.Add("ladder");
	}

	private void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DalvetraPlagins.InitPlagins();
		ProfilesSystem.ReadActiveUserData();
		Items = new int[25];
		
		if (activHogs == null)
			initActiveHogList();
	}

	private void Start ()
	{
		SystemLanguage temp = Application.systemLanguage;
		// Compares the enum name; any system language other than Russian selects English.
		if (temp.ToString () == "Russian")
		{
			CurrentLang = "ru";
		}
		else
		{
			CurrentLang = "en";
		}
		CoinsCountKey = PlayerSaveKey + "_CoinsCount";
		CoinsCount = PlayerPrefs.GetInt (CoinsCountKey, 0);
		
	}
	
	private void ResetOpenWinDelay()
	{
		openWinDelay = false;
	}

	private void Update ()
	{
		if (Input.GetKeyDown ("space"))
		{
			 Screen.fullScreen = !Screen.fullScreen;
		}
		
		if (Input.GetKeyDown ("1"))
			Screen.SetResolution(1280, 720, false);
			
		if (Input.GetKeyDown ("2"))
			Screen.SetResolution(1024, 768, false);
		if (Input.GetKey (KeyCode.Escape) && !openWinDelay)
		{
			openWinDelay = true;
			Invoke("ResetOpenWinDelay", 0.5f);
			// During gameplay Escape runs the in-game menu action; otherwise it shows the quit
			// question window unless it is already active.
			if (IsGamePlay.GamePlay)
			{
				//ищим меню
				if (menuWindowGO == null)
					menuWindowGO = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("_OpenInGameMenu", typeof(GameObject));
				if (!menuWindow)
					menuWindow = menuWindowGO.GetComponent<MenuWindows>();
				menuWindow.DoAction();
			}
			else
			{
				//ищим окно
				if (askQuitWin == null)
				{
					askQuitWin = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("AskWin_esc", typeof(GameObject));
					print(askQuitWin);
				}
				if (!askQuitWin.activeInHierarchy)
				{
					askQuitWin.SetActive(true);
					print(askQuitWin.activeInHierarchy);
				}
			}
		}		
		
		if (Input.GetMouseButtonDown(0))
			ClickOnCorectObject();

	}
	
	/// <summary>
	/// Called on every left click. Drops the attached object and HUD selection, and resets the
	/// inventory sprite to opaque white. It also re-enables the sprite's collider, and for an
	/// ObjInHUD hides the shared active HUD object, its name and its collider.
	/// </summary>
	public static void ClickOnCorectObject()
	{
		atachedObject = string.Empty;
		SelectedObjectInHUD = null;
		if (inventarSprite)
			 inventarSprite.color = new Color(1f, 1f, 1f, 1f);
								
		if (inventarGO)
		{
			inventarGO.collider.enabled = true;
			
			if (inventarGO.GetComponent<ObjInHUD>())
			{
				var scInHud = inventarGO.GetComponent<ObjInHUD>();
				ObjInHUD.ActiveObjectInHud.SetActive(false);
				scInHud.HideObjectName();
				scInHud.DisableCollider();
			}
		}
	}
	
	/// <summary>
	/// Resets the guard quest flag and writes the active user name to disk.
	/// </summary>
	private void OnDestroy()
	{
		guardQuestCompleted = false;
		PlayerPrefs.SetString("Active_User", CurrentProfileName);
		PlayerPrefs.Save();
	}
}
