/*
 * Runs a mini-game in which a searcher moves toward four places in turn and reveals one paper at
 * each. It moves only while SwitchCanMove has enabled it and a touch is held. Progress is saved
 * per player on disable and restored on start, which re-shows the papers already found. Reaching
 * the fourth place plays the win sound, adds a hint scene, enables and disables the configured
 * objects, and saves the disabled ones.
 */
using UnityEngine;

public class Gadanie : MonoBehaviour {
	public string AddObjToHintName = "Minigame.Seyf.btn";    //Название подсказки которая добавляется
	GameObject[] letters;
	Transform[] places;
	public GameObject[] enableObjects, disableObjects;
	Transform searcher;
	bool canMove;	
	int moveTo;
	
	MinigameSoundManager soundManager;
	
	string pref = "gadalka.minigame.3.";
	
	// функция добавляет подсказку
	private void AddHint()
	{
		if (AddObjToHintName != string.Empty)
                FoundPosition(AddObjToHintName);
	}
	
	/// <summary>
	/// Looks up the hint scene by name in SceneHint.allScenes, creating the list when it is null,
	/// and adds it to scenesDataList only when found; an unknown name adds nothing.
	/// </summary>
	private void FoundPosition(string hintName)
        {
            if (SceneHint.allScenes == null)
                SceneHint.allScenes = new System.Collections.Generic.List<HintSceneObject>();
					
					
            HintSceneObject found = SceneHint.allScenes.Find(delegate(HintSceneObject obj)
            {
                return obj.sceneName == hintName;
            });
			
            if (found != null)
			{
                SceneHint.scenesDataList.Add(found);
			}
        }
			private void OnDisable () {
	PlayerPrefs.SetInt(name+"_"+GameData.PlayerSaveKey, moveTo);
}
	void Start () {
		OpenCloseInventory.panelIsClosed = true;
		OpenCloseInventory.MiniGameIsActive = true;
		moveTo = PlayerPrefs.GetInt(name+"_"+GameData.PlayerSaveKey, 0);
		soundManager = transform.GetComponent<MinigameSoundManager> ();
		letters = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			letters [i] = GameObject.Find (pref+"paper_" + (i + 1).ToString ());
			letters [i].SetActive (false);
		}
		
		Transform placesParent = transform.FindChild ("Places");
		places = new Transform[4];
		for (int i = 0; i < 4; i++)
			places [i] = GameObject.Find (i.ToString ()).transform;
		
		searcher = GameObject.Find (pref+"searcher").transform;
		
		for (int i = 0; i < moveTo; i++) letters [i].SetActive (true);
	}
	
	void Update () {
		// Movement advances only during frames with a touch, at 120 units per second.
		if (canMove && Input.touchCount > 0) {
			searcher.position = Vector3.MoveTowards (searcher.position, places [moveTo].position, 120 * Time.deltaTime);
			// Exact equality holds because MoveTowards lands on the target once it is within one
			// step.
			if (searcher.position == places [moveTo].position) {
				letters [moveTo].SetActive (true);
				soundManager.Play ();
				moveTo ++;
				if (moveTo == 4) {
					canMove = false;
					Win ();
				}
			}
		}
	}
	
	public void SwitchCanMove (bool can) {
		if (moveTo < 4) {
			canMove = can;
		}
	}
	
	void Win () {
		
		
		GlobalEffects.PlaySound ("fine_games", false);
		OpenCloseInventory.MiniGameIsActive = false;
		
		AddHint ();
		
		for (int i = 0; i < enableObjects.Length; i++) enableObjects [i].SetActive (true);
		for (int i = 0; i < disableObjects.Length; i++) {
			disableObjects[i].SetActive(false);
			SaveLoad.SaveDisableObjects(disableObjects[i].name);
		}
	}
}
