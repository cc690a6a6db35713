/*
 * Drives a rod button's three sprite states: "in" at rest, "ac" on hover and "pr" while pressed.
 * It sends its lowercased name, such as "up", to TouchButton of the MinigameWell two levels up.
 */
using System;
using UnityEngine;

public class MinigameWellButton : MonoBehaviour
{
    private MinigameWell parentScript;

    private string buttonName;

    private GameObject acBtn;

    private GameObject inBtn;

    private GameObject prBtn;

    private void ButtonUp()
    {
        this.acBtn.SetActive(true);
        this.prBtn.SetActive(false);
    }

    private void OnMouseDown()
    {
        this.parentScript.TouchButton(this.buttonName);
        this.acBtn.SetActive(false);
        this.prBtn.SetActive(true);
        // The pressed sprite shows for 0.05 s, after which ButtonUp returns to the hover sprite.
        Invoke("ButtonUp", 0.05f);
    }

    private void OnMouseEnter()
    {
        this.acBtn.SetActive(true);
        this.inBtn.SetActive(false);
    }

    private void OnMouseExit()
    {
        this.acBtn.SetActive(false);
        this.inBtn.SetActive(true);
    }

    private void Start()
    {
        this.parentScript = transform.parent.parent.GetComponent<MinigameWell>();
        this.buttonName = name.ToLower();
        this.acBtn = transform.FindChild("ac").gameObject;
        this.inBtn = transform.FindChild("in").gameObject;
        this.prBtn = transform.FindChild("pr").gameObject;
        // Only "in" stays visible at start.
        this.acBtn.SetActive(false);
        this.prBtn.SetActive(false);
    }
}
