/*
 * Defines a component whose visibility callback has an empty body, so it does nothing.
 */
using UnityEngine;

public class Class1 : MonoBehaviour {

    void OnBecameVisible()
    {
    }

}
