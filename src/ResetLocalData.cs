/*
 * Declares a MonoBehaviour whose Start, Update and OnMouseDown methods are empty.
 */
using UnityEngine;

public class ResetLocalData : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

    void OnMouseDown()
    {
    }
}
