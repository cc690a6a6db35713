/*
 * `GamePlay` is false while an object with this component exists after its `Start`, and true again
 * once it is destroyed.
 */
using UnityEngine;

public class IsGamePlay : MonoBehaviour {

    public static bool GamePlay = true;
	// Use this for initialization
	void Start () {
        GamePlay = false;
	}
    void OnDestroy()
    {
        GamePlay = true;
    }
}
