using UnityEngine;

public class LoadScenePrefab : MonoBehaviour {
	bool hintOnce = false;
	public bool resetData = false;
	public bool DeleteInventarItems = false;
	
	public bool onTutorial = false;
	
	public string prefabName;
	
	public static string currentPrefab = string.Empty;
	
	bool fadeUp = false;
	
	static exSprite fadeObj;
	static exSprite fadeObjGUI;
	
	public bool disableMainGUI = false;
	public bool enableMainGUI = false;
	public bool hog = false;
	
	public bool OnAnimEnd = false;
	
	exSpriteAnimation anim;
	static GameObject mainGUI;
	float CameraOrigSize;
	public Transform pointToMove;
	public bool SoundOfSteps = false;
	bool start = false;
	public float newCameraSizeValue = 300;
	public float zoomSpeed = 150;
	public float camMoveSpeed = 250;
	Vector3 cameraNewPosition;
	
	public bool ZoomOnly = false;
	
	public int BlockedLevel = -1;
	
	public static bool isHog = false;
	
	static bool zoom = false;
	
	
	BoxCollider coll;
	[SerializeField] public Transform photoLentaPrefab;
	
	
	/// <summary>
	/// BlockedLevel 1 to 4 checks whether the flag from Part1Unlocked to Part4Unlocked equals 1,
	/// and -1 is always open. Any other value returns false.
	/// </summary>
	bool CheckOpenedGame()
	{
		if (BlockedLevel == 1)
		{
			if (PlayerPrefs.GetInt("Part1Unlocked", 0) == 1)
				return true;
			else 
				return false;
		}
		else if (BlockedLevel == 2)
		{
			if (PlayerPrefs.GetInt("Part2Unlocked", 0) == 1)
				return true;
			else 
				return false;
		}
		else if (BlockedLevel == 3)
		{
			if (PlayerPrefs.GetInt("Part3Unlocked", 0) == 1)
				return true;
			else 
				return false;
		}
		else if (BlockedLevel == 4)
		{
			if (PlayerPrefs.GetInt("Part4Unlocked", 0) == 1)
				return true;
			else 
				return false;
		}
		else if (BlockedLevel == -1)
		{
			return true;	
		}
		
		return false;
	}

	void AddHint()
	{
		// Only a BoxCollider gives a hint position; any other collider or none adds nothing.
		if (collider && collider.GetType() == typeof(SphereCollider))
			return;

		if (collider is BoxCollider)
		{
			coll = (BoxCollider)collider;
		}
		else
			return;

		Vector3 pos;
		
		// A zero collider center falls back to the transform position; the center is an offset
		// from it.
		if (coll.center != Vector3.zero)
			pos = transform.position + coll.center;
		else
			pos = transform.position;
		
		AutoHint.NextSceneHintPositions.Add(pos);
	}
	
	/// <summary>
	/// Because mainGUI is static, the first instance with either flag finds it and later instances
	/// reuse it. enableMainGUI uses the disabled-object search, because GUI_G can be inactive when
	/// it has to be turned back on.
	/// </summary>
	void Awake ()
	{
		load = false;
		
		if (DeleteInventarItems)
		{
			SaveLoad.DeleteInventarItemFromPrefs ();
		}
		
		if (disableMainGUI && mainGUI == null)
		{
			mainGUI = GameObject.Find("GUI_G");
		}
		if (enableMainGUI && mainGUI == null)
		{
			mainGUI = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("GUI_G", typeof(GameObject));
		}
	}
	/// <summary>
	/// Starts the same transition as a click, but skips the lock, save and zoom-guard checks and
	/// fixes the target zoom size at 384. It does nothing while the hint window is open or
	/// GameData.windowIsOpen is set.
	/// </summary>
	public void AutoLoad(string prefabName)
	{
		this.prefabName = prefabName;
		newCameraSizeValue = 384f;

		
		if (ShowHintWindow.hintWinOpen)
			return;
			
		if (!GameData.windowIsOpen)
		{
			if (!ZoomOnly)
				start = true;
			GameData.LoadingNewLevel = true;
			fadeUp = true;
			
			if (disableMainGUI)
				mainGUI.SetActive(false);
			if (enableMainGUI)
				mainGUI.SetActive(true);
		}
	}
	
	AudioSource aSource;
	/// <summary>
	/// Each new instance clears the window and loading flags and the shared zoom guard, so clicks
	/// are accepted again after a level is loaded.
	/// </summary>
	void Start ()
	{
		GameData.windowIsOpen = false;
		GameData.LoadingNewLevel = false;
		
		zoom = false;
		
		if (enableMainGUI)
		{
			if (sound == null)
				sound = Resources.Load("Sounds/button_click", typeof(AudioClip)) as AudioClip;
			if (sound)
			{
				aSource = gameObject.AddComponent<AudioSource>();
				aSource.clip = sound;
				aSource.volume = GameData.SfxVolume;
			}
		}
		
		
		anim = gameObject.GetComponent<exSpriteAnimation>();
		
		
		// When no transition has run yet, the name is taken from the first child of @Scene plus
		// "(Clone)", the same form an instance created in LoadPrefab gets.
		if (currentPrefab == string.Empty)
			currentPrefab = GameObject.Find("@Scene").transform.GetChild(0).name + "(Clone)";
		
		
		// The camera keeps its own z; only x and y move, toward pointToMove or, if none is set,
		// toward this object.
		if (pointToMove)
			cameraNewPosition = new Vector3 (pointToMove.position.x, pointToMove.position.y, Camera.main.transform.position.z);
		else
			cameraNewPosition = new Vector3 (transform.position.x, transform.position.y, Camera.main.transform.position.z);
		
		
		CameraOrigSize = Camera.main.orthographicSize;
		
		if (!fadeObj)
		{
			fadeObj = GameObject.Find("FadeObject").GetComponent<exSprite>();			
		}
		
		if (!fadeObjGUI)
		{
			fadeObjGUI = GameObject.Find("GUI_FADE").GetComponent<exSprite>();
		}
	}
	
	void Update ()
	{
		if (aSource)
			MainMusic.UpdateVolume(GameData.SfxVolume, aSource);
			
		if (start)
		{
			// Zooming and moving continue only while the size is above the target. For example,
			// with zoomSpeed 150 at 60 fps the size drops 2.5 per frame, so going from 384 to 300
			// takes about 34 frames.
			if (Camera.main.orthographicSize > newCameraSizeValue)
			{
				Camera.main.orthographicSize -= 1 * zoomSpeed * Time.deltaTime;
				float step = camMoveSpeed * Time.deltaTime;
				
				Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, cameraNewPosition, step);
			}
		}
			
		
		if (fadeUp)
		{
			if (fadeObj)
			{
				// Once FadeUpExSprite returns true, fadeUp clears and the prefab loads in the same
				// frame. The GUI fade copies the same color, so both layers fade together.
				fadeUp = !GlobalEffects.FadeUpExSprite(fadeObj, 1, 5);
				
				fadeObjGUI.color = fadeObj.color;
			}
			else
				fadeUp = false;
		
			if (!fadeUp)
			{
				LoadPrefab();
			}
		}
		
		if (fadeUp && ZoomOnly)
		{
			if (fadeObj)
			{
				fadeUp = !GlobalEffects.FadeUpExSprite(fadeObj, 1, 5);
				
				fadeObjGUI.color = fadeObj.color;
			}
			else
				fadeUp = false;
			
			if (!fadeUp)
			{
				LoadPrefab();
			}
		}
		
		// With OnAnimEnd, fading starts once the default animation has stopped past its first
		// frame, and it keeps stepping every frame while that holds.
		if (OnAnimEnd && anim && !anim.IsPlaying(anim.defaultAnimation.name) && anim.GetCurFrameIndex() > 0)
		{
			if (fadeObj)
			{
				fadeUp = !GlobalEffects.FadeUpExSprite(fadeObj, 1, 5);
				
				fadeObjGUI.color = fadeObj.color;
			}
			else
				fadeUp = false;
			
			if (!fadeUp)
			{
				LoadPrefab();
			}
		}
	}

	void AddHintPosition()
	{
		if (!AutoHint.HogsObjectsHintPositions.Contains(this.transform.position))
			AutoHint.HogsObjectsHintPositions.Add(this.transform.position);
	}
	
	void DeleteHintPosition()
	{
		if (AutoHint.HogsObjectsHintPositions.Contains(this.transform.position))
			AutoHint.HogsObjectsHintPositions.Remove(this.transform.position);
	}
	
	void OnMouseUp()
	{
		if (GameData.BlockOnObjectFly)
			return;

		// In the non-full version, a locked part shows photoLentaPrefab at a fixed point and stops
		// before anything is saved or the zoom guard is set.
		if (!GetMainData.isFullVersion && !CheckOpenedGame())
		{
			Instantiate(photoLentaPrefab, new Vector3(0, 0, -1550), Quaternion.identity);
			
			return;
		}
		
		// The static zoom flag lets only one click start a transition until the next Start resets
		// it; a click that starts none clears it again.
		if (zoom)
			return;
		
		zoom = true;
		
		ShowTextPanel.closeNow = true;
		if (SoundOfSteps)
			GlobalEffects.PlaySound("ho_step", false);

		// On the tutorial path the transition starts even when the hint window is open, and the
		// zoom guard stays set because it is reset to onTutorial.
		if (onTutorial)
		{
			if (!ZoomOnly)
				start = true;
			GameData.LoadingNewLevel = true;
			fadeUp = true;
			if (disableMainGUI)
			{
				isHog = true;
				mainGUI.SetActive(false);
			}
			if (enableMainGUI)
			{
				isHog = false;
				mainGUI.SetActive(true);
			}
			
		}
		
		if (ShowHintWindow.hintWinOpen)
		{
			zoom = onTutorial;
			return;
		}
		
		// Stores the scene name without its suffix: splitting "Room(Clone)" on the parentheses
		// gives "Room" at index 0.
		PlayerPrefs.SetString("Last_Scene_Name_" + GameData.PlayerSaveKey, LoadScenePrefab.currentPrefab.Split(new char[] {'(', ')'})[0]);
		
		LoadObjectsState.SaveData ();
		
		if (resetData)
			AutoHint.Init();
			
		
		AddItemToInventarAndEnableHOG hogInv = GetComponent<AddItemToInventarAndEnableHOG>();
			
		// When an AddItemToInventarAndEnableHOG component is on this object, the transition starts
		// even if a window is open or an object is flying.
		if ((!GameData.windowIsOpen && !GameData.BlockOnObjectFly) || hogInv)
		{
			if (!ZoomOnly)
					start = true;
				GameData.LoadingNewLevel = true;
				load = true;
				fadeUp = true;
			if (disableMainGUI)
			{
				mainGUI.SetActive(false);
				isHog = true;
			}
			// When leaving a hidden-object scene, only the click sound plays here; the GUI itself
			// is switched back on in LoadPrefab after the fade.
			if (enableMainGUI)
			{
				if (mainGUI)
				{
					if (aSource)
					{
						aSource.Play();
					}
					else
						Debug.LogError("Sound Error - on exit from hog");
					isHog = false;
				}
				else
					Debug.LogError("MainGui not found");
			}
		}
		else
		{
			// Clearing the guard lets a later click try again, except in the tutorial, where the
			// guard stays set.
			zoom = onTutorial;
			Debug.LogError("Errog ! Load scene prefab. GameData.windowIsOpen - " + GameData.windowIsOpen + ", GameData.BlockOnObjectFly - " + GameData.BlockOnObjectFly);
		}
		
		AutoHint.resetHints = true;
	}
	
	static AudioClip sound;
	static GameObject win;
	public static bool load = false;
	/// <summary>
	/// An empty prefabName skips the swap. ShowActiveZone data is cleared before the old level is
	/// removed.
	/// </summary>
	void LoadPrefab()
	{
		if (prefabName != string.Empty)
		{
			if (hog)
			{
				SaveLoad.LoadEnabledHOGS();
			}
			
			if (enableMainGUI)
			{
				if (mainGUI)
				{
					mainGUI.SetActive(true);
				}
			}
			
			ShowActiveZone.ClearData();
			
			GameObject scene = GameObject.Find("@Scene");
			
			GameObject ObjToDestroy = null;
			
			if (scene.transform.childCount > 0)
			{
				// The loop leaves ObjToDestroy at the last child, so only that child is destroyed
				// and any others stay.
				foreach (Transform child in scene.transform)
				{
					ObjToDestroy = child.gameObject;
				}
			}
			
			Destroy(ObjToDestroy);
			Resources.UnloadUnusedAssets();
			
			GameObject pref = (Resources.Load(prefabName)) as GameObject;
				
			GameObject level = (GameObject) Instantiate (pref, Vector3.zero, Quaternion.identity);
			level.transform.parent = scene.transform;
			// Recording the instance name keeps currentPrefab in the "Name(Clone)" form that the
			// save in OnMouseUp strips.
			currentPrefab = level.name;
			
			if (hog)
			{
				// A HOG level is placed at its parent's origin rather than at world zero.
				level.transform.localPosition = Vector3.zero;
			}
		}
	}
}
