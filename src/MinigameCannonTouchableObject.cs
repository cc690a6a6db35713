/*
 * Forwards each click on this object, by name, to the parent MinigameCannon.
 */
using UnityEngine;

public class MinigameCannonTouchableObject : MonoBehaviour {
	private MinigameCannon parentScript;

	void Start () {
		parentScript = transform.parent.GetComponent<MinigameCannon>();
	}

	void OnMouseDown () {
		parentScript.TouchObj(name);
	}
}
