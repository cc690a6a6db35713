/*
 * Drags a slider knob along x by touch and turns its position into a music or sfx volume from 0 to
 * 1. Start picks menu or level bounds. While the knob is pressed, Update moves it to the pointer
 * and derives the volume, then clamps it into bounds every frame. The knob position is saved on
 * disable and restored on enable, keyed by object name and GameData.PlayerSaveKey. OnMouseUp saves
 * both volumes under that key.
 */
using UnityEngine;

public class SoundSlider : MonoBehaviour {

	public bool music;
	public bool sfx;

	private Vector2 touchDeltaPosition;

	private bool pressed;
	private float val_pos;
	private float range, percent;
	private Vector3 touchPosition;
	private bool isChange;

	public bool inGame;
	public Camera inGameCamera;

	private float min, max;
	private float val = 0.5f;
	private Vector3 pos = new Vector3();

	/// <summary>
	/// World x bounds are 2025 to 2270 in a level and -130 to 110 in the menu.
	/// </summary>
	private float lvlMin = 2025;
	private float lvlMax = 2270;
	private float menuMin = -130;
	private float menuMax = 110;
	string reset = string.Empty;

	// Use this for initialization
	void Start () {
	
		if(!inGame){
			min = menuMin;
			max = menuMax;
		}
		else{
			min = lvlMin;
			max = lvlMax;
		}
			
		// range is negative (-240 in the menu), so percent is -2.4.
		range = min - max; //distance between min and max

		percent = range / 100; //working value percentage

	}

	void OnEnable () {

		float pos_x_new = PlayerPrefs.GetFloat( this.name + " _OldPosX, " + "profile: " + GameData.PlayerSaveKey, this.transform.position.x);

		// The default is the current x, so a missing key leaves the knob where it is; a stored 0
		// is also ignored.
		if(pos_x_new != 0){
			this.transform.position = new Vector3(pos_x_new, this.transform.position.y, this.transform.position.z);
		}
	}

	void OnDisable () {
		if(isChange){
			PlayerPrefs.SetFloat(this.name + " _OldPosX, " + "profile: " + GameData.PlayerSaveKey, this.transform.position.x);
		}
	}

	void Update () {
	
		if(pressed && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Moved ){

				if(!isChange){
					isChange = true;
				}

				pos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);

				if(!inGame){
					pos.x = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x;
				}
				else{
					pos.x = inGameCamera.ScreenToWorldPoint(Input.mousePosition).x;
				}
				// The knob follows the pointer only while the finger moves toward a bound the knob
				// has not passed; any overshoot is undone by the clamp below.
				if(min < pos.x){
					if(Input.GetTouch(0).deltaPosition.x < 0){
						if(min < this.transform.position.x){
							this.transform.position = pos;
						}
					}
				}
				if(max > pos.x){
					if(Input.GetTouch(0).deltaPosition.x > 0){
						if(max > this.transform.position.x){
							this.transform.position = pos;
						}
					}
				}

				//100 max value
				val = ((this.transform.localPosition.x - min) / percent) / 100;
				// val is the knob's share of the way from min to max, made negative by the
				// negative percent. In the menu, x = -10 gives (120 / -2.4) / 100 = -0.5, stored
				// as volume 0.5; x = 110 gives 1 and x = -130 gives 0.
				if(music){
					GameData.SoundVolume = -val;
				}
				if(sfx){
					GameData.SfxVolume = -val;
				}
			}
		}

		// Clamping runs every frame even when the knob is not pressed, so a restored position
		// outside the bounds is pulled back.
		if(max < this.transform.position.x){
			reset = "max reset";
			pos.x = max;
			this.transform.position = pos;
		}

		if(min > this.transform.position.x){
			reset = "min reset";
			pos.x = min;
			this.transform.position = pos;
		}
	}

	/// <summary>
	/// Both volumes are saved on release, whichever one this slider drives.
	/// </summary>
	void OnMouseUp () {
		pressed = false;
			PlayerPrefs.SetFloat("player_music_vol_" + GameData.PlayerSaveKey, GameData.SoundVolume);
			PlayerPrefs.SetFloat("player_sfx_vol_" + GameData.PlayerSaveKey, GameData.SfxVolume);
	}

	void OnMouseDown () {
		pressed = true;		
	}
}
