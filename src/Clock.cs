/*
 * Forwards clicks on the clock to the parent ClocksMinigame's TouchClock.
 */
using UnityEngine;

public class Clock : MonoBehaviour {

    private ClocksMinigame parentScript;

    void Start () {
        parentScript = transform.parent.GetComponent<ClocksMinigame>();	
    }
    
    void OnMouseDown()
    {
        parentScript.TouchClock();
    }
}
