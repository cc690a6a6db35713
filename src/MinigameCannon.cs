/*
 * Runs a multi-step scene puzzle. Clicks routed by name through TouchObj advance several
 * flag-driven state machines that Update animates each frame. The cannon fires an acorn, which is
 * dragged onto dirt and grows a tree once the rain cloud drifts over it; a lightning bolt from the
 * other cloud can set the tree alight. The fire, or a dropped umbrella, can be handed to the
 * cannoneer. The wind control moves both clouds, and with fire in hand the cannoneer fires a ball
 * whose animation is picked by the cannon's angle. Hitting the sun's target while windLeft is
 * false solves the puzzle.
 */
using UnityEngine;

public class MinigameCannon : MonoBehaviour {
	public GameObject[] deleteObjects;
	public GameObject[] enableObjects;
	public GameObject[] enableColider;
	
	private GameObject tree;
	private GameObject handWithUmbrella;
	private GameObject handWOUmbrella;
	private GameObject handWithFire; 
	private GameObject handWOFire;
	
	private Transform nut;
	private Vector3 nutStartPlace;
	private Transform nutPlace1;
	private Transform nutPlace2;
	private Transform umbrella;
	private Transform fire;
	private Transform cloudZeus;
	private Transform cloudRain;
	private Transform flash;
	private Transform flashPlace;
	private Transform cannon;
	private Transform cannonBall;
	private Transform sun;
	private Transform target;
	private exSprite windChanger;
	
	private float startTime;
	private float startSunTime;
	
	private bool rotateCannon;
	private float startRotation;
	private bool rotateUp;
	
	/// <summary>
	/// Acorn stage: -1 hidden, 0 flying to nutPlace1, 1 resting and clickable, 2 dragged with the
	/// cursor, 3 planted at nutPlace2, 4 grown into the tree.
	/// </summary>
	private int moveNut = -1;
	/// <summary>
	/// Local x stops for the rain and Zeus clouds; each cloud's other stop is x 0.
	/// </summary>
	private float rainEndPosX = -460f;
	private float zeusEndPosX = 280f;
	/// <summary>
	/// Sign of cloud travel per frame: -1 or 1, or 0 once both clouds have stopped.
	/// </summary>
	private int moveClouds = -1;
	private bool moveFlash;
	private bool moveUmbrella;
	private bool moveFire;
	private bool windLeft = true;
	private bool moveSun = false;
	private bool moveSunUp = false;
	private bool moveCannonBall;
	/// <summary>
	/// Grab offset shared by the acorn, fire and umbrella drags.
	/// </summary>
	private float deltaX;
	private float deltaY;
	
	private MinigameSoundManager soundManager;
	
	
	void Start () {
		// These OpenCloseInventory flags are raised here; MiniGameIsActive is cleared again in
		// Win.
		OpenCloseInventory.panelIsClosed = true;
		
		OpenCloseInventory.MiniGameIsActive = true;
		
		soundManager = transform.GetComponent<MinigameSoundManager>();
		
		tree = transform.FindChild("tree").gameObject;
		handWithUmbrella = transform.FindChild("umbrellainhand").gameObject;
		handWOUmbrella = transform.FindChild("handumbrella").gameObject;
		handWithFire = transform.FindChild("handfire2").gameObject;
		handWOFire = transform.FindChild("handfire1").gameObject;
		
		nut = transform.FindChild("nut");
		nutStartPlace = nut.localPosition;
		nutPlace1 = transform.FindChild("nutPlace1");
		nutPlace2 = transform.FindChild("nutPlace2");
		umbrella = transform.FindChild("umbrella");
		fire = transform.FindChild("fireontree");
		cloudZeus = transform.FindChild("clouds");
		cloudRain = transform.FindChild("storm");
		flash = cloudZeus.FindChild("zeus.bolt");
		flashPlace = cloudZeus.FindChild("flashPlace");
		cannon = transform.FindChild("cannon");
		cannonBall = transform.FindChild("cannonball");
		sun = transform.FindChild("sun");
		target = sun.FindChild("target");
		windChanger = transform.FindChild("wind").GetComponent<exSprite>();
		
		// Initial scene: no acorn, umbrella, fire or tree, and the cannoneer's hands are empty.
		nut.gameObject.SetActive(false);
		umbrella.gameObject.SetActive(false);
		fire.gameObject.SetActive(false);
		tree.SetActive(false);
		handWithUmbrella.SetActive(false); 
		handWithFire.SetActive(false);
		handWOUmbrella.SetActive(true);
		handWOFire.SetActive(true);
	}
	
	void Update () {
		if (moveNut == 0) {
			nut.localPosition = Vector3.MoveTowards(nut.localPosition, nutPlace1.localPosition, 500*Time.deltaTime);
			// Arrival puts the acorn in stage 1 so that TouchNut can pick it up.
			if (nut.localPosition == nutPlace1.localPosition) moveNut = 1;
		} else if (moveNut == 2) {
			Vector3 v = nut.position;
			v.x = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-deltaX;
			v.y = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-deltaY;
			nut.position = v;
		}
		if (rotateCannon) {
			// Turns 9 degrees up or down from startRotation over 0.5 s; LerpAngle takes the short
			// way across 0/360.
			cannon.localRotation = Quaternion.Euler(0, 0, Mathf.LerpAngle(startRotation, startRotation+(9*((rotateUp) ? 1f : -1f)), 2*(Time.time-startTime)));
			if (Time.time-startTime > 0.5f) rotateCannon = false;
		}
		// Each cloud moves at 200 units per second until it reaches its stop for the current wind.
		// When both have stopped and windLeft is false, the sun starts bobbing if the cannoneer
		// holds fire.
		if (moveClouds != 0) {
			bool cloudsEnd = false;
			if ((windLeft && cloudZeus.localPosition.x > 0) || (!windLeft && cloudZeus.localPosition.x < zeusEndPosX)) cloudZeus.Translate(200*moveClouds*Time.deltaTime, 0, 0);
			else cloudsEnd = true;
			if ((windLeft && cloudRain.localPosition.x > rainEndPosX) || (!windLeft && cloudRain.localPosition.x < 0)) cloudRain.Translate(200*moveClouds*Time.deltaTime, 0, 0);
			else if (cloudsEnd) {
				moveClouds = 0;
				if (!windLeft) {
					if (handWithFire.activeSelf) {
						moveSun = true;
						startSunTime = Time.time;
					}
					soundManager.Play("cloud_appeared", false);
				}
			}
			// Rain over the tree (rain x above -40) puts out the burning tree and cancels its
			// drag. Otherwise, rain past x -250 puts out the cannoneer's fire unless the cannoneer
			// holds the umbrella.
			if (fire.gameObject.activeSelf && cloudRain.localPosition.x > -40) {
				moveFire = false;
				fire.gameObject.SetActive(false);
			} else if (handWithFire.activeSelf && !handWithUmbrella.activeSelf) {
				if (cloudRain.localPosition.x > -250) handWithFire.SetActive(false);
			}
		}
		if (moveFlash) {
			flash.localPosition = Vector3.MoveTowards(flash.localPosition, flashPlace.localPosition, 500*Time.deltaTime);
			// On arrival the bolt returns to its start. It sends a planted acorn back to stage -1,
			// or it sets the tree alight when fire is being dragged or the tree is grown and the
			// cannoneer holds no fire. Setting the tree alight also drops the umbrella if the
			// cannoneer lacks it.
			if (flash.localPosition == flashPlace.localPosition) {
				moveFlash = false;
				flash.localPosition = new Vector3(0, 0, -3);
				if (moveNut == 3) {
					nut.localPosition = nutStartPlace;
					moveNut = -1;
					nut.gameObject.SetActive(false);
					nut.collider.enabled = true;
				}
				else if (moveFire || (moveNut == 4 && !handWithFire.activeSelf)) {
					moveFire = false;
					fire.localPosition = new Vector3(0f, -41f, -47f);
					fire.gameObject.SetActive(true);
					fire.collider.enabled = true;
					if (!handWithUmbrella.activeSelf) {
						umbrella.gameObject.SetActive(true);
						soundManager.Play("down_umbrella", false);
					}
					soundManager.Play("tree_fire", true);
				}
			}
		}
		// Rain over the planted acorn (x above -50) grows the tree and hides the acorn at its
		// start place with its collider enabled again.
		if (moveNut == 3) {
			if (cloudRain.localPosition.x > -50) {
				tree.SetActive(true);
				nut.localPosition = nutStartPlace;
				moveNut = 4;
				nut.gameObject.SetActive(false);
				nut.collider.enabled = true;
				soundManager.Play("tree", false);
			}
		}
		if (moveFire) {
			Vector3 v = fire.position;
			v.x = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-deltaX;
			v.y = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-deltaY;
			fire.position = v;
		}
		if (moveUmbrella) {
			Vector3 v = umbrella.position;
			v.x = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-deltaX;
			v.y = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-deltaY;
			umbrella.position = v;
		} else if (!handWithUmbrella.activeSelf && !handWithFire.activeSelf) {
			if (cloudRain.localPosition.x > -250) {
				handWithFire.SetActive(false);
				handWOFire.SetActive(true);
				fire.localPosition = new Vector3(0f, -41f, -47f);
			}
		}
		// The sun rises at 100 units per second until y passes -40; a pending bob then restarts
		// its clock.
		if (moveSunUp) {
			sun.Translate(100*Vector3.up*Time.deltaTime, Space.Self);
			if (sun.localPosition.y > -40f) {
				moveSunUp = false;
				if (moveSun) {
					startSunTime = Time.time;
				}
			}
		} else if (moveSun) {
			// Bobs y between -41 and -151 via PingPong(50t, 110); for example, t = 1 s gives -91,
			// and t = 3 s gives -41 - 70 = -111.
			sun.localPosition = new Vector3(0f, -41f-Mathf.PingPong(50f*(Time.time-startSunTime), 110f), -46f);
		}
		// The shot ends when the animation stops. While windLeft is false, a ball within
		// sqrt(1000), about 31.6 units, of the sun's target wins.
		if (moveCannonBall) {
			if (!cannonBall.animation.isPlaying) moveCannonBall = false;
			else if (!windLeft && Vector3.SqrMagnitude(target.position - cannonBall.position) < 1000f) {	
				moveCannonBall = false;
				Win();
			}
		}
	}
	
	/// <summary>
	/// Flips the wind and sets the cloud direction; a bobbing sun is stopped and sent back up.
	/// </summary>
	void TouchWindChanger() {
		if (moveSun) {
			moveSun = false;
			moveSunUp = true;
			startSunTime = Time.time;
		}
		windLeft = !windLeft;
		moveClouds = (windLeft) ? -1 : 1;
		windChanger.HFlip();
		soundManager.Play("use_wind", false);
	}
	
	void TouchZeus() {
		if (!moveFlash) {
			// The bolt can only fire while the Zeus cloud sits at its x 0 stop.
			if (cloudZeus.localPosition.x < 1f) {
				moveFlash = true;
				startTime = Time.time;
				soundManager.Play("use_upiter", false);
			}
		}
	}
	
	/// <summary>
	/// The first click loads the acorn and resets the barrel to 0 degrees; later clicks step the
	/// barrel by 9 degrees, reversing at the ends.
	/// </summary>
	void TouchCannon() {
		if (moveNut == -1) {
			nut.gameObject.SetActive(true);
			moveNut = 0;
			startTime = Time.time;
			cannon.localRotation = Quaternion.Euler(0, 0, 0);
			rotateUp = false;
			
			soundManager.Play("gun_acorn", false);
		} else if (!rotateCannon) {
			rotateCannon = true;
			startRotation = cannon.eulerAngles.z;
			// Direction flips at 0 and above 80 degrees. From 0 the barrel climbs 0, 9, ..., 81
			// and then steps back down, giving ten angles for ten shots.
			if (startRotation < 1 || startRotation > 80) rotateUp = !rotateUp;
			startTime = Time.time;
			
			soundManager.Play("use_richag_02", false);
		}
	}
	
	void TouchNut() {
		if (moveNut == 1) {
			deltaX = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-nut.position.x;
			deltaY = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-nut.position.y;
			moveNut = 2;
			// With its collider off, the acorn no longer receives clicks while it follows the
			// cursor.
			nut.collider.enabled = false;
		}
	}
	
	void TouchDirt() {
		if (moveNut == 2) {
			moveNut = 3;
			// Dropping the dragged acorn on the dirt plants it at nutPlace2.
			nut.localPosition = nutPlace2.localPosition;
			
			soundManager.Play("use_acorn", false);
		}
	}
	
	void TouchFire() {
		if (!moveFire) {
			deltaX = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-fire.position.x;
			deltaY = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-fire.position.y;
			moveFire = true;
			fire.collider.enabled = false;
		}
	}
	
	void TouchUmbrella() {
		// Both drags write the shared deltaX and deltaY, so an umbrella drag cannot start while
		// fire is being dragged.
		if (!moveUmbrella && !moveFire) {
			deltaX = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-umbrella.position.x;
			deltaY = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-umbrella.position.y;
			moveUmbrella = true;
			umbrella.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Hands over whatever is being dragged, umbrella first; with nothing dragged and fire in hand,
	/// it fires the ball.
	/// </summary>
	void TouchSoldier() {
		if (moveUmbrella) {
			moveUmbrella = false;
			handWithUmbrella.SetActive(true);
			handWOUmbrella.SetActive(false);
			umbrella.gameObject.SetActive(false);
		} else if (moveFire) {
			moveFire = false;
			handWithFire.SetActive(true);
			handWOFire.SetActive(false);
			fire.gameObject.SetActive(false);
			soundManager.Play("use_fire", false);
		} else if (!moveCannonBall && handWithFire.activeSelf) {
			// The barrel angle in 9-degree steps picks the shot; for example, 27 degrees plays
			// cannonball3, after which cannonballReturn is queued.
			int dist = Mathf.RoundToInt(cannon.eulerAngles.z/9f);
			moveCannonBall = true;
			cannonBall.animation.Play("cannonball"+dist);
			cannonBall.animation.PlayQueued("cannonballReturn");
			soundManager.Play("shot", false);
		}
	}

	/// <summary>
	/// Names sent by MinigameCannonTouchableObject select the handler; unknown names are ignored.
	/// </summary>
	public void TouchObj(string objName) {
		switch (objName) {
		case "cannon": TouchCannon(); break;
		case "nut": TouchNut(); break;
		case "dirt": TouchDirt(); break;
		case "clouds": TouchZeus(); break;
		case "wind": TouchWindChanger(); break;
		case "fireontree": TouchFire(); break;
		case "umbrella": TouchUmbrella(); break;
		case "cannoneer": TouchSoldier(); break;
		}
	}
	
	void Win() {
		OpenCloseInventory.MiniGameIsActive = false;
		for (int i = 0; i < enableObjects.Length; i++) enableObjects[i].SetActive(true);
		for (int i = 0; i < enableColider.Length; i++) enableColider[i].collider.enabled = true;
		for (int i = 0; i < deleteObjects.Length; i++) {
			// Each name is passed to SaveLoad.SaveDeletedObjects before the object is destroyed.
			SaveLoad.SaveDeletedObjects(deleteObjects[i].name);
			Destroy(deleteObjects[i]);
		}
		Destroy(gameObject);
	}
}
