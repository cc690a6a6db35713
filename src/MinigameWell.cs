/*
 * Runs a well puzzle in which direction buttons nudge a rod to catch a coin and reach a goal. Each
 * TouchButton call sets the direction and restarts a 0.3 s window; during it, Update moves rodHi
 * at 5 units per second inside fixed bounds, so one press moves it about 1.5 units. Trigger
 * contacts drive the rest: touching the coin attaches it to the catcher through CatchCoin, and
 * touching the collider named "-1" calls Win.
 */
using System;
using UnityEngine;

public class MinigameWell : MonoBehaviour
{
    public GameObject enableObject;

    public GameObject enableCamera;

    public GameObject[] deleteObjects;

    private GameObject catcherOpened;

    private GameObject catcherClosed;

    private Transform rodHi;

    private float startTime;

    private bool moveRod;

    private string direction;

    private Transform coin;

    private Transform catcher;

    private Collider upCollider;

    private bool wearCoin;

    private MinigameSoundManager soundManager;

    private float moveKoef = 5f;

    public void CatchCoin()
    {
        // Runs once: the coin is hidden and parented to the catcher so it travels with it, the
        // catcher shows its closed sprite, and the collider at Bounds/0 is switched off.
        if (!this.wearCoin)
        {
            this.coin.renderer.enabled = false;
            this.coin.parent = this.catcher;
            this.catcherClosed.SetActive(true);
            this.catcherOpened.SetActive(false);
            this.wearCoin = true;
            this.upCollider.enabled = false;
            this.soundManager.Play("coin_rod", false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // A "-1" contact calls Win whether or not the coin has been caught.
        if (other.name == "-1")
        {
            this.Win();
        }
        else if (other.name == "goldcoin")
        {
            this.CatchCoin();
        }
    }

    private void Start()
    {
        this.soundManager = transform.GetComponent<MinigameSoundManager>();
        // Hides both well close-up objects if present; GameObject.Find returns only active
        // objects.
        if (GameObject.Find("well.closeup.fullwell"))
        {
            GameObject.Find("well.closeup.fullwell").SetActive(false);
        }
        if (GameObject.Find("well.closeup.emptywell"))
        {
            GameObject.Find("well.closeup.emptywell").SetActive(false);
        }
        this.rodHi = transform.FindChild("rodHi");
        this.coin = transform.FindChild("goldcoin");
        this.catcher = transform.FindChild("rodCatcher");
        this.catcherOpened = this.catcher.FindChild("opened").gameObject;
        this.catcherClosed = this.catcher.FindChild("closed").gameObject;
        this.catcherClosed.SetActive(false);
        this.upCollider = transform.FindChild("Bounds/0").collider;
    }

    public void TouchButton(string buttonName)
    {
        // A press during a running move just changes direction and restarts the 0.3 s window.
        if (!this.moveRod)
        {
            this.moveRod = true;
        }
        this.direction = buttonName;
        this.startTime = Time.time;
    }

    private void Update()
    {
        if (this.moveRod)
        {
            switch (this.direction)
            {
                case "up":
                {
                    // Each bound is checked before the step, so the rod can pass a limit by up to
                    // one frame's movement.
                    if (this.rodHi.localPosition.y < 1120f)
                    {
                        this.rodHi.Translate(0f, this.moveKoef * Time.deltaTime, 0f);
                    }
                    break;
                }
                case "down":
                {
                    if (this.rodHi.localPosition.y > 485f)
                    {
                        this.rodHi.Translate(0f, -this.moveKoef * Time.deltaTime, 0f);
                    }
                    break;
                }
                case "left":
                {
                    if (this.rodHi.localPosition.x > -150f)
                    {
                        this.rodHi.Translate(-this.moveKoef * Time.deltaTime, 0f, 0f);
                    }
                    break;
                }
                case "right":
                {
                    if (this.rodHi.localPosition.x < 300f)
                    {
                        this.rodHi.Translate(this.moveKoef * Time.deltaTime, 0f, 0f);
                    }
                    break;
                }
            }
            if (Time.time - this.startTime > 0.3f)
            {
                this.moveRod = false;
            }
        }
    }

    public void Win()
    {
        GlobalEffects.PlaySound("fine_games", false);
        this.enableObject.SetActive(true);
        for (int i = 0; i < this.deleteObjects.Length; i++)
        {
            Destroy(this.deleteObjects[i]);
        }
        GameData.windowIsOpen = false;
        Destroy(gameObject);
    }
}
