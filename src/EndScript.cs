/*
 * Exposes a public ActionAtTheEnd method whose body is empty, so calling it has no effect.
 */
using UnityEngine;


public class EndScript : MonoBehaviour {

    public void ActionAtTheEnd()
    {
    }
}
