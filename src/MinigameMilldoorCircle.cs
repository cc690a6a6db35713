/*
 * Relays clicks and hover on this circle to the parent MinigameMilldoor, numbered by its name's
 * last character. The vane sound plays on every click, even one that TouchCircle ignores during a
 * turn.
 */
using UnityEngine;

public class MinigameMilldoorCircle : MonoBehaviour
{
    private MinigameMilldoor parentScript;

    private int number;

    private void OnMouseDown()
    {
        this.parentScript.TouchCircle(this.number);
        GlobalEffects.PlaySound("turning_vanes", false);
    }

    private void OnMouseEnter()
    {
        this.parentScript.LightCircle(this.number, true);
    }

    private void OnMouseExit()
    {
        this.parentScript.LightCircle(this.number, false);
    }

    private void Start()
    {
        this.parentScript = transform.parent.GetComponent<MinigameMilldoor>();
        this.number = int.Parse(name.Substring(name.Length - 1));
    }
}
