/*
 * Declares a MonoBehaviour whose Start, Update and OnDestroy methods are empty.
 */
using UnityEngine;

public class Dermo : MonoBehaviour {

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }
}
