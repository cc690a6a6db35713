using UnityEngine;

/// <summary>
/// No behaviour; its presence on an object is all it provides.
/// </summary>
public class CloseHogLoadPrefab : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
