/*
 * Moves this object along x by each frame's touch delta while it is held, but only to positions
 * strictly between LeftX and RightX. OnGUI prints the last delta x on screen.
 */
using UnityEngine;

public class TrackBar : MonoBehaviour {

	public float LeftX;
	public float RightX;

	private bool mouseDown;
	
	private Touch toch;
	private Vector2 tochPos;

	void Start () {
	
		toch = new Touch();
		tochPos = new Vector2();
	}
	
	void Update () {
	
		if(mouseDown && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				tochPos = Input.GetTouch(0).deltaPosition;
				// The delta is already this frame's move, so the knob follows the finger.
				float posX = this.transform.position.x + tochPos.x;

				// A move that would reach or pass a bound is dropped entirely, so the knob stops
				// short of the bound rather than landing on it.
				if(LeftX < posX && RightX > posX){
					this.transform.position = new Vector3(posX, this.transform.position.y, this.transform.position.z);
				}
			}
		}
	}

	void OnMouseDown () {
		mouseDown = true;
	}

	void OnMouseUp () {
		mouseDown = false;
	}

	void OnGUI () {
		GUI.Label(new Rect(300, 150, 200, 32), tochPos.x.ToString());
	}
}
