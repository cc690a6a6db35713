/*
 * Runs a two-lever coin mini-game. Clicking this object while the matching inventory item is
 * attached calls StartPlay, and so does enabling it when a saved start flag is set. StartPlay
 * finds the child parts and lets Update animate them. The right lever moves the mechanism one step
 * per second-long move, and the left lever drops a coin. While the drop animation plays,
 * CheckForWin tests the step and the coin's height. A win enables and saves objects, turns on
 * colliders, hides and saves others, and removes this component.
 */
using UnityEngine;

public class Gadalka : MonoBehaviour
{
	public GameObject SkipMiniGame;
	public GameObject[] EnableColider, EnableObjects, EnableObjectsOnStart, disableObjects;	//объекты, для воторых включается коллайдер и объекты, которые включаются после сбора комбинации
	public GameObject Activator;
	public string ActivatorName;
	public GameObject eyes;
	public GameObject EnableSkipGame;
	
	private bool playNow;
	private GameObject eyesFiery, eyesOpen;
	private Transform mouth, mechanism, rightButton, leftButton;
	private Transform[] gears;
	private Animation coinAnim;
	private Transform coin;
	
	private bool moveMech;
	private float startTime;
	private int direction = -1;
	/// <summary>
	/// Step counter starting at 4. Each move adds direction, which flips at -1 and at 5, so the
	/// steps run 3, 2, 1, 0, -1, then up to 5 and back, passing the winning step 3 twice per sweep.
	/// </summary>
	private int position = 4;
	private bool rotLeft;
	private float startLeftTime;

	private MinigameSoundManager soundManager;
	
	string pref = "gadalka.minigame.5.";
	
	/// <summary>
	/// Must run before the lever handlers, which use coinAnim and soundManager set here; playNow is
	/// set last and gates everything in Update.
	/// </summary>
	void StartPlay ()
	{
		for (int i = 0; i < EnableObjectsOnStart.Length; i++) {
			if (EnableObjectsOnStart [i]) {
				EnableObjectsOnStart [i].SetActive (true);
				SaveLoad.SaveEnabledObjects (EnableObjectsOnStart [i].name);
			}
		}
		
		if (SkipMiniGame) SkipMiniGame.SetActive (true);
		
		soundManager = transform.GetComponent<MinigameSoundManager> ();
		
		eyesFiery = transform.FindChild (pref + "eyes_fiery").gameObject;
		eyesOpen = transform.FindChild (pref + "eyes_open").gameObject; eyesOpen.SetActive (true);
		mouth = transform.FindChild (pref + "lower_jaw");
		leftButton = transform.FindChild (pref + "lewer_01");
		rightButton = transform.FindChild (pref + "lewer_02");
		mechanism = transform.FindChild (pref + "mechanizm");
		gears = new Transform[5];
		for (int i = 0; i < 5; i++) gears [i] = mechanism.FindChild (pref + "pinion" + (i + 1).ToString ());
		coin = mechanism.FindChild (pref + "cooper");
		coinAnim = coin.animation;
		playNow = true;
	}
	
	void Update ()
	{
		if (playNow) {
			// Jaw y swings between -30 and 0, taking two seconds each way.
			mouth.localPosition = new Vector3 (0, -30 + Mathf.PingPong (15 * Time.time, 30), mouth.localPosition.z);
			
			if (moveMech) {
				mechanism.Translate (0, 10 * direction * Time.deltaTime, 0);
				rightButton.Rotate (0, 0, -45 * Time.deltaTime);
				for (int i = 0; i < 5; i++)
					gears [i].Rotate (0, 0, (i % 2 == 0 ? 1 : -1) * 45 * Time.deltaTime);
				// The step ends on the first frame past one second. Position changes only then,
				// and PressRightButton ignores presses until moveMech clears.
				if (Time.time - startTime > 1) {
					moveMech = false;
					position += direction;
					if (position < 0) direction = 1;
					else if (position > 4) direction = -1;
				}
			}
			
			if (rotLeft) {
				// Swings the left lever to 100 degrees and back over two seconds, then stops.
				leftButton.rotation = Quaternion.Euler (0, 0, 100 * Mathf.PingPong (Time.time - startLeftTime, 1));
				if (Time.time - startLeftTime > 2) {
					rotLeft = false;
				}
			}
			
			if (coinAnim.IsPlaying ("coinfall")) {
				CheckForWin ();
			}
		}
	}
	
	public void PressLeftButton ()
	{
		if (!coinAnim.IsPlaying ("coinfall")) {
			coin.gameObject.SetActive (true);
			coinAnim.Play ("coinfall");
			rotLeft = true;
			startLeftTime = Time.time;
			soundManager.Play("left_stick", false);
		}
	}
	
	public void PressRightButton ()
	{
		if (!moveMech) {
			moveMech = true;
			startTime = Time.time;
			soundManager.Play("right_stick", false);
		}
	}
	
	void CheckForWin ()
	{
		// A win needs the mechanism at step 3 and the coin's local y strictly between 22 and 60.
		if (position == 3) {
			if (coin.localPosition.y < 60)
				if (coin.localPosition.y > 22) {
					eyesFiery.SetActive (true);
					coin.gameObject.SetActive (false);
					Win ();
				}
		}
	}
	
	void OnMouseDown ()
	{
		if (!Activator) Activator = GameObject.Find (ActivatorName);
		// Only the currently attached activator item starts the game. The item is marked deleted
		// and destroyed, and the MiniGame__ flag lets LoadData resume the game on a later enable.
		if (Activator && Activator.name == GameData.atachedObject) {
			SaveLoad.SaveDeletedItems(Activator.GetComponent<InventaryItem>().ID, false);
			
			OpenCloseInventory.panelIsClosed = true;
			OpenCloseInventory.MiniGameIsActive = true;
			GameData.atachedObject = string.Empty;
			
			Inventory inv = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
			Destroy (Activator);
			
			eyes.SetActive (true);
			EnableSkipGame.SetActive (true);
			StartPlay ();
			PlayerPrefs.SetInt("MiniGame__"+GameData.PlayerSaveKey, 1);
		}
		
		
	}
	
	 void OnEnable ()
	{
		LoadData ();
	}
	
	 void LoadData ()
	{
		int MiniGame = PlayerPrefs.GetInt("MiniGame__"+GameData.PlayerSaveKey, 0);
		
		if (MiniGame == 1) {
			Destroy (Activator);
			eyes.SetActive (true);
			StartPlay ();
		}
	}
	
	/// <summary>
	/// Null entries are skipped only in EnableObjects. Destroying this component stops Update, so
	/// no further win checks run.
	/// </summary>
	void Win ()
	{
		GlobalEffects.PlaySound ("fine_games", false);
		
		for (int i = 0; i < EnableObjects.Length; i++) {
			if (EnableObjects [i]) {
				EnableObjects [i].SetActive (true);
				SaveLoad.SaveEnabledObjects (EnableObjects [i].name);
			}
		}
		
		for (int i = 0; i < EnableColider.Length; i++) {
			if (EnableColider [i].collider) {
				EnableColider [i].collider.enabled = true;
			}
		}
		for (int i = 0; i < disableObjects.Length; i++) {
			disableObjects [i].SetActive (false);
			SaveLoad.SaveDisableObjects (disableObjects [i].name);
		}
		OpenCloseInventory.MiniGameIsActive = false;
		Destroy (this);
	}

}
