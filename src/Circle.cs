/*
 * Forwards clicks on one ring to the parent CirclesMinigame.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
    private int number;
    private CirclesMinigame parentScript;

    void Start () 
    {
        // The last character of the name is parsed as the ring number; a non-digit makes int.Parse
        // throw.
        number = int.Parse(name.Substring(name.Length - 1));
        parentScript = transform.parent.GetComponent<CirclesMinigame>();
    }
    
    void OnMouseDown()
    {
        parentScript.TouchCircle(number);
    }
}
