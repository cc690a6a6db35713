/*
 * Passes clicks to TouchSlider of the lock two levels up, with an index parsed from this object's
 * name, such as "2".
 */
using UnityEngine;

public class MinigameMagnetLockSlider : MonoBehaviour
{
    private MinigameMagnetLock parentScript;

    private int number;

    private void OnMouseDown()
    {
        this.parentScript.TouchSlider(this.number);
    }

    private void Start()
    {
        this.parentScript = transform.parent.parent.GetComponent<MinigameMagnetLock>();
        this.number = int.Parse(name);
    }
}
