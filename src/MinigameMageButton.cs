/*
 * Drives a rod-direction button: its lowercased name is the direction sent to the MinigameMage on
 * its grandparent. Hovering swaps the "in" and "ac" children, and a click shows "pr" for 0.05 s
 * before switching back to "ac".
 */
using UnityEngine;

public class MinigameMageButton : MonoBehaviour 
{
    private MinigameMage parentScript;
    private string buttonName;
    private GameObject acBtn;
    private GameObject inBtn;
    private GameObject prBtn;

    private void Start()
    {
        parentScript = transform.parent.parent.GetComponent<MinigameMage>();
        buttonName = name.ToLower();
        acBtn = transform.FindChild("ac").gameObject;
		inBtn = transform.FindChild("in").gameObject;
		prBtn = transform.FindChild("pr").gameObject;
        acBtn.SetActive(false);
        prBtn.SetActive(false);
    }

    private void OnMouseDown()
    {
        parentScript.TouchButton(buttonName);
        acBtn.SetActive(false);
        prBtn.SetActive(true);
        Invoke("ButtonUp", 0.05f);
    }

    private void OnMouseEnter()
    {
        acBtn.SetActive(true);
        inBtn.SetActive(false);
    }

    private void OnMouseExit()
    {
        acBtn.SetActive(false);
        inBtn.SetActive(true);
    }

    private void ButtonUp()
    {
        acBtn.SetActive(true);
        prBtn.SetActive(false);
    }
}
