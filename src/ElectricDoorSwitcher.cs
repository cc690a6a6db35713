/*
 * Passes a click on this switch to the ElectricDoorMinigame on its grandparent, along with a
 * number taken from the parent's name.
 */
using UnityEngine;

public class ElectricDoorSwitcher : MonoBehaviour
{

    private ElectricDoorMinigame parentScript;
    private int number;

    // Use this for initialization
    void Start()
    {
        parentScript = transform.parent.parent.GetComponent<ElectricDoorMinigame>();
        // Only the last character is parsed, so a parent named Switch3 gives 3; a non-digit ending
        // makes int.Parse throw.
        number = int.Parse(transform.parent.name.Substring(transform.parent.name.Length - 1));
    }

    void OnMouseDown()
    {

        parentScript.TouchSwitcher(number);

    }

}
