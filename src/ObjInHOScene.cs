/*
 * Animates a hidden object being collected into its HUD slot. A tap releases it from its parent,
 * removes its shadow, disables its collider and plays a pickup sound. Update then lifts it 30
 * units above its start, moves it toward the HUD icon and fades it out; once transparent, or if it
 * leaves the screen while moving, it marks the slot finished, saves the object as removed and
 * destroys itself.
 */
using UnityEngine;

public class ObjInHOScene : MonoBehaviour {
	public exSprite objectInHud;
	public float newPositionZ;
	private GameObject shadow;
	private bool move;
	private bool moveToFinish;
	private exSprite mainSprite;

	private ObjFoundCell finish;

	private BoxCollider bc;
	private Vector2 upPoint;

	/// <summary>
	/// Shared by all instances, so the clip is loaded from Resources only once.
	/// </summary>
	private static AudioClip sound;
	private AudioSource aSource;

	private float smooth = 1000f;
	private float smoothUp = 1000f;
	private float step;

	public float fadeSpeed = 0.85f;

	private float spriteAlpha = 1f;
	void Start(){
		if (sound == null) {
			sound = Resources.Load ("Sounds/take_items") as AudioClip;
		}

		if (sound) {
			aSource = gameObject.AddComponent<AudioSource>();
			aSource.clip = sound;
			aSource.volume = GameData.SfxVolume;
		}

		// The first child, if there is one, is treated as the shadow and destroyed when the object
		// is taken.
		if (transform.GetChildCount() > 0) {
			shadow = transform.GetChild (0).gameObject;
		}

		bc = (BoxCollider) collider;
		mainSprite = gameObject.GetComponent<exSprite>();
		// The lift target is 30 units above where the object starts; the HUD target is set
		// separately in moveToObject.
		upPoint = new Vector2 (transform.position.x, transform.position.y + 30);
		finish = objectInHud.transform.parent.GetComponent<ObjFoundCell>();
	}
	void Update(){
		MainMusic.UpdateVolume(GameData.SfxVolume, aSource);
		if (move) {
			moveToObject();
			if (moveToFinish ) {
				Color col = mainSprite.color;
				// The alpha drops by fadeSpeed per frame, not per second: with 0.85 it reaches
				// 0.15 after one frame and -0.7 after the next, at which point the object is
				// finished.
				if (col.a > 0) {
					mainSprite.color = new Color (1, 1, 1,
				                              spriteAlpha -= fadeSpeed);
				    }
				if (mainSprite.color.a <= 0) {
						finish.end = true;
					SaveLoad.SaveDeletedObjects (gameObject.name);
					Destroy (gameObject);
				}
			}
		}

		// The lift phase ends once the object is within 1 unit below the lift point, which
		// switches moveToObject to the HUD target.
		if (transform.position.y > upPoint.y - 1f) {
			moveToFinish = true;
		}
	}
	/// <summary>
	/// Ends the collection early if the moving object goes off camera, with the same save and
	/// destroy as the fade path.
	/// </summary>
	void OnBecameInvisible(){
		if (move) {
			finish.end = true;
			SaveLoad.SaveDeletedObjects (gameObject.name);
			Destroy (gameObject);
		}
	}
	void OnMouseUp(){

		// A tap is ignored when more than one finger is down and the first finger is moving, so
		// pinches and drags do not collect objects.
		if (Input.touchCount > 1) {
			if(Input.GetTouch (0).phase == TouchPhase.Moved)
			return;
		}
		// The slot is looked up again here in case Start has not set it yet.
		if(finish == null){
			finish = objectInHud.transform.parent.GetComponent<ObjFoundCell>();
		}
		finish.SaveData();
		Destroy (shadow);
		collider.enabled = false;
		transform.position = new Vector3(transform.position.x, transform.position.y, newPositionZ);
		move = true;
		transform.parent = null;
		aSource.Play();
	}
	void moveToObject(){
		Vector3 pos;
		if (!moveToFinish) {
			pos = new Vector3 (upPoint.x, upPoint.y, newPositionZ);
			step = smoothUp * Time.deltaTime;
		} else {
			// The HUD target is shifted by the collider center and 150 units lower, so the object
			// lines up with its icon rather than with its own pivot.
			pos = new Vector3(objectInHud.transform.position.x - bc.center.x,objectInHud.transform.position.y - bc.center.y - 150,newPositionZ);
			step = smooth * Time.deltaTime;
		}
		transform.position = Vector3.MoveTowards(transform.position, pos, step);
	}
}
