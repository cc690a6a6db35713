/*
 * Passes clicks on this object to TouchHandle of the MinigameMagnetLock on its parent.
 */
using UnityEngine;

public class MinigameMagnetLockHandle : MonoBehaviour
{
    private MinigameMagnetLock parentScript;

    private void OnMouseDown()
    {
        this.parentScript.TouchHandle();
    }

    private void Start()
    {
        this.parentScript = transform.parent.GetComponent<MinigameMagnetLock>();
    }
}
