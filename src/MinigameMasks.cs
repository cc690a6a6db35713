/*
 * Runs a puzzle of five masks, each turned 45 degrees (decreasing z) per click, that is won when
 * all five reach set angles. Child handlers call TouchMask. Only one mask turns at a time: Update
 * animates it for half a second, then clears rotateMask and calls CheckForWin. Start and Win set
 * the shared OpenCloseInventory flags that mark a minigame as active.
 */
using System;
using UnityEngine;

public class MinigameMasks : MonoBehaviour
{
    public GameObject EnableObjects;

    public GameObject[] deleteObjects;

    private MinigameSoundManager soundManager;

    private Transform[] masks;

    private float startTime;

    private float startRotation;

    private int rotateMask = -1;

    /// <summary>
    /// eulerAngles.z reads back in [0, 360) and each turn subtracts 45, so a mask at 0 reads 315
    /// after one turn and 270 after two; rounding absorbs float error.
    /// </summary>
    private void CheckForWin()
    {
        if (Mathf.RoundToInt(this.masks[0].eulerAngles.z) == 270 && Mathf.RoundToInt(this.masks[1].eulerAngles.z) == 180 && Mathf.RoundToInt(this.masks[2].eulerAngles.z) == 270 && Mathf.RoundToInt(this.masks[3].eulerAngles.z) == 90 && Mathf.RoundToInt(this.masks[4].eulerAngles.z) == 180)
        {
            this.Win();
        }
    }

    private void Start()
    {
        OpenCloseInventory.panelIsClosed = true;
        OpenCloseInventory.MiniGameIsActive = true;
        this.soundManager = transform.GetComponent<MinigameSoundManager>();
        this.masks = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            this.masks[i] = transform.FindChild("mask" + (i + 1).ToString());
        }
    }

    public void TouchMask(int number)
    {
        // Clicks during a turn are ignored; the number is 1-based, from the mask's name.
        if (this.rotateMask == -1)
        {
            this.rotateMask = number - 1;
            this.startTime = Time.time;
            this.startRotation = this.masks[this.rotateMask].eulerAngles.z;
            this.soundManager.Play();
        }
    }

    private void Update()
    {
        if (this.rotateMask != -1)
        {
            // LerpAngle clamps its factor at 1, so after 0.5 s the mask rests exactly 45 degrees
            // below its start. This writes localRotation but reads eulerAngles, which agree only
            // while the parent is unrotated.
            this.masks[this.rotateMask].localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(this.startRotation, this.startRotation - 45f, 2f * (Time.time - this.startTime)));
            if (Time.time - this.startTime > 0.5f)
            {
                this.rotateMask = -1;
                this.CheckForWin();
            }
        }
    }

    private void Win()
    {
        GlobalEffects.PlaySound("fine_games", false);
        OpenCloseInventory.MiniGameIsActive = false;
        this.EnableObjects.SetActive(true);
        for (int i = 0; i < this.deleteObjects.Length; i++)
        {
            Destroy(this.deleteObjects[i]);
        }
        Destroy(gameObject);
    }
}
