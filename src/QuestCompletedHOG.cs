/*
 * Shows the results screen when the static count of remaining items reaches zero, then restores
 * the count to 8 for the next round.
 */
using UnityEngine;

class QuestCompletedHOG : MonoBehaviour {
	public static int itemsCount = 8;
    
	GameObject finalWindow;

	void Start () {
	
		finalWindow = GameObject.Find ("HUD.HOG.resultscreen");
		// The results screen starts fully transparent and inactive, so activating it later reveals
		// it at zero alpha.
		finalWindow.GetComponent<exSprite> ().color = new Color (1, 1, 1, 0);
		finalWindow.SetActive (false);
	}
	void Update () {
		if (itemsCount <= 0) {
			finalWindow.SetActive(true);
			itemsCount = 8;
		}
	}
}
