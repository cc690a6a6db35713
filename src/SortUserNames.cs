/*
 * Reorders the shared profile labels each time this object is enabled.
 */
using UnityEngine;

public class SortUserNames : MonoBehaviour {

	void OnEnable () {
		ProfilesEditor.SetObjectsOnPosition();
	}
	
}
