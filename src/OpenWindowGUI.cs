/*
 * Opens a hidden window on click and fades its children in over half a second. Start finds the
 * window by name when none is assigned. OnMouseDown activates it, flags GameData.windowIsOpen and
 * starts the fade. Update raises the alpha of each child sprite, or sprite font when haveExFont is
 * set, until the fade ends.
 */
using UnityEngine;

public class OpenWindowGUI : MonoBehaviour {

	public Transform win;
	public string winName;
	public bool haveExFont;
	private float alpha;
	private bool fadeUp;
	private float startTime;

	void Start () {
		if(win == null){
			win = (ObjectsRef.FindDisabledObjectOnPlayMode(winName, typeof(GameObject))as GameObject).transform;
		}
	}

	void Update () {

		if(fadeUp){

			if(!win){ fadeUp = false; return; }

			int winChildCount = win.GetChildCount();
			int count = 0;

			foreach(Transform t in win){

				exSprite sp = t.GetComponent<exSprite>();
				exSpriteFont exTf = null;
				if(!sp && haveExFont){
					exTf = t.GetComponent<exSpriteFont>();
				}
				if(exTf){
					// Alpha is a Lerp of elapsed time times two, clamped by Lerp, so 0.25 s gives
					// 0.5 and 0.5 s gives full.
					exTf.topColor = new Color(exTf.topColor.r, exTf.topColor.g, exTf.topColor.b, Mathf.Lerp(0f, 1f, (Time.time - startTime) * 2f));
					exTf.botColor = new Color(exTf.botColor.r, exTf.botColor.g, exTf.botColor.b, Mathf.Lerp(0f, 1f, (Time.time - startTime) * 2f));
				}

				if(sp){

					if(t.name != "_FadeObjectWinGUI"){
						sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, Mathf.Lerp(0f, 1f, (Time.time - startTime) * 2f));
					}
					else{
						// The backdrop child only reaches 0.3, e.g. 0.15 after a quarter second.
						sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, Mathf.Lerp(0f, 0.3f, (Time.time - startTime) * 2f));
					}

					// The fade ends when any sprite reaches full alpha.
					if(sp.color.a >= 1){

						fadeUp = false;
					}
				}
			}
			// Windows of only sprite fonts or the backdrop end the fade once its half second is over.
			if((Time.time - startTime) * 2f >= 1f){
				fadeUp = false;
			}
		}
	}
	
	void OnMouseDown () {

		// Clicks during a fade, or while the window is already shown, do nothing.
		if(!fadeUp && win && !win.gameObject.activeInHierarchy){

			GameData.windowIsOpen = true;

			win.gameObject.SetActive(true);
			fadeUp = true;
			startTime = Time.time;
		}
	}
}
