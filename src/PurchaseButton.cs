/*
 * Shows one of four child images, "0" to "3", as the button's visual state. Child 3 is shown at
 * rest and child 2 on hover; pressing shows 1 briefly, then 0, and releasing shows 1 briefly, then
 * 3. The press flag blocks the hover handlers from the press until SetActive3 runs after release.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour
{
    private float delay = 0.05f;
    private bool press;
    private GameObject[] states;

    private void Start()
    {
        // FindChild needs children named "0" to "3"; only "3" is left active at start.
        this.states = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            this.states[i] = this.transform.FindChild(i.ToString()).gameObject;
            if (i != 3)
            {
                this.states[i].SetActive(false);
            }
        }
    }

    private void OnMouseDown()
    {
        this.press = true;
        if (this.states[3].activeSelf)
        {
            this.states[3].SetActive(false);
        }
        this.states[2].SetActive(false);
        this.states[1].SetActive(true);
        // SetActive0 and SetActive3 are invoked by name after the 0.05 s delay.
        Invoke("SetActive0", this.delay);
    }

    private void OnMouseEnter()
    {
        if (!this.press)
        {
            this.states[3].SetActive(false);
            this.states[2].SetActive(true);
        }
    }

    private void OnMouseExit()
    {
        if (!this.press)
        {
            this.states[3].SetActive(true);
            this.states[2].SetActive(false);
        }
    }

    private void OnMouseOver()
    {
        // This repeats the hover swap every frame the pointer is over the button. After SetActive3
        // restores state 3, the hover image returns without a new enter event.
        if (!this.press)
        {
            if (this.states[3].activeSelf)
            {
                this.states[3].SetActive(false);
            }
            if (!this.states[2].activeSelf)
            {
                this.states[2].SetActive(true);
            }
        }
    }

    private void OnMouseUp()
    {
        this.states[0].SetActive(false);
        this.states[1].SetActive(true);
        Invoke("SetActive3", this.delay);
    }

    private void SetActive0()
    {
        if (this.states[3].activeSelf)
        {
            this.states[3].SetActive(false);
        }
        this.states[1].SetActive(false);
        this.states[0].SetActive(true);
    }

    private void SetActive3()
    {
        this.states[1].SetActive(false);
        this.states[3].SetActive(true);
        // Clearing press here, not in OnMouseUp, keeps hover changes blocked until the released
        // image has been shown.
        this.press = false;
    }
}
