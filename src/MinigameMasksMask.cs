/*
 * Passes clicks to TouchMask of the parent, numbered by the name's last character, so "mask3"
 * gives 3.
 */
using UnityEngine;

public class MinigameMasksMask : MonoBehaviour
{
    private MinigameMasks parentScript;

    private int number;

    private void OnMouseDown()
    {
        this.parentScript.TouchMask(this.number);
    }

    private void Start()
    {
        this.parentScript = transform.parent.GetComponent<MinigameMasks>();
        this.number = int.Parse(name.Substring(name.Length - 1));
    }
}
