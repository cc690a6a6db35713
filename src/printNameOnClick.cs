using UnityEngine;

/// <summary>
/// OnClick is an empty handler, so click messages sent to this object are received and do nothing.
/// </summary>
public class printNameOnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick () {
	}
}
