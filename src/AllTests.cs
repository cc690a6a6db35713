using UnityEngine;

public class AllTests : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // A value of -1 leaves the frame rate at the platform default.
        Application.targetFrameRate = -1;
        Screen.SetResolution(1024, 780, true);

	}
}
