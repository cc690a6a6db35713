/*
 * Runs a puzzle of three circles, each paired with an arrow, that is won when every circle stands
 * at a set angle to its arrow. A click on circle n turns arrow n together with the two other
 * circles by 40 degrees, leaving circle n still, so each move changes all three pairings. Update
 * animates the turn for half a second and then calls CheckForWin, which shows an answer marker on
 * each circle that is in place and calls Win when all three are. rotateCircle tracks the turn, so
 * only one runs at a time.
 */
using System;
using UnityEngine;

public class MinigameMilldoor : MonoBehaviour
{
    public AudioClip winClip;

    public GameObject[] deleteObjects;

    public GameObject[] enableObjects;

    private GameObject answer1;

    private GameObject answer2;

    private GameObject answer3;

    private Transform arrow1;

    private Transform arrow2;

    private Transform arrow3;

    private Transform circle1;

    private Transform circle2;

    private Transform circle3;

    private Transform rotArrow;

    private Transform rotCircle1;

    private Transform rotCircle2;

    private float startArrowRotation;

    private float startCircle1Rotation;

    private float startCircle2Rotation;

    private float startTime;

    private MinigameSoundManager soundManager;

    private int rotateCircle = -1;

    /// <summary>
    /// The test uses the raw difference of angles that read back in [0, 360). Circle1 at 40 with
    /// arrow1 at 320 gives -280 and passes, but circle1 at 80 with arrow1 at 0 gives 80 and fails,
    /// though the relative angle matches.
    /// </summary>
    private void CheckForWin()
    {
        this.answer1.SetActive(Mathf.RoundToInt(this.circle1.eulerAngles.z - this.arrow1.eulerAngles.z) == -280);
        this.answer2.SetActive(Mathf.RoundToInt(this.circle2.eulerAngles.z - this.arrow2.eulerAngles.z) == -80);
        this.answer3.SetActive(Mathf.RoundToInt(this.circle3.eulerAngles.z - this.arrow3.eulerAngles.z) == 240);
        if (this.answer1.activeSelf && this.answer2.activeSelf && this.answer3.activeSelf)
        {
            this.Win();
        }
    }

    /// <summary>
    /// Hover feedback for arrow numb: shows its "ac" child and hides "in", or the reverse; numbers
    /// other than 1 to 3 do nothing.
    /// </summary>
    public void LightCircle(int numb, bool on)
    {
        switch (numb)
        {
            case 1:
            {
                this.arrow1.FindChild("in").gameObject.SetActive(!on);
                this.arrow1.FindChild("ac").gameObject.SetActive(on);
                break;
            }
            case 2:
            {
                this.arrow2.FindChild("in").gameObject.SetActive(!on);
                this.arrow2.FindChild("ac").gameObject.SetActive(on);
                break;
            }
            case 3:
            {
                this.arrow3.FindChild("in").gameObject.SetActive(!on);
                this.arrow3.FindChild("ac").gameObject.SetActive(on);
                break;
            }
        }
    }

    private void Start()
    {
        this.soundManager = transform.GetComponent<MinigameSoundManager>();
        this.arrow1 = transform.FindChild("arrow1");
        this.arrow2 = transform.FindChild("arrow2");
        this.arrow3 = transform.FindChild("arrow3");
        this.circle1 = transform.FindChild("circle1");
        this.circle2 = transform.FindChild("circle2");
        this.circle3 = transform.FindChild("circle3");
        this.answer1 = this.circle1.FindChild("answer1").gameObject;
        this.answer2 = this.circle2.FindChild("answer2").gameObject;
        this.answer3 = this.circle3.FindChild("answer3").gameObject;
        this.answer1.SetActive(false);
        this.answer2.SetActive(false);
        this.answer3.SetActive(false);
    }

    public void TouchCircle(int numb)
    {
        // Clicks during a running turn are ignored; markers are hidden when a turn starts and
        // re-evaluated when it ends.
        if (this.rotateCircle == -1)
        {
            this.answer1.SetActive(false);
            this.answer2.SetActive(false);
            this.answer3.SetActive(false);
            switch (numb)
            {
                case 1:
                {
                    this.rotArrow = this.arrow1;
                    this.rotCircle1 = this.circle2;
                    this.rotCircle2 = this.circle3;
                    break;
                }
                case 2:
                {
                    this.rotArrow = this.arrow2;
                    this.rotCircle1 = this.circle1;
                    this.rotCircle2 = this.circle3;
                    break;
                }
                case 3:
                {
                    this.rotArrow = this.arrow3;
                    this.rotCircle1 = this.circle1;
                    this.rotCircle2 = this.circle2;
                    break;
                }
            }
            // Start angles are stored so Update can lerp each part 40 degrees down from where it
            // was; with 40-degree steps every part returns to its angle after nine turns.
            this.startArrowRotation = this.rotArrow.eulerAngles.z;
            this.startCircle1Rotation = this.rotCircle1.eulerAngles.z;
            this.startCircle2Rotation = this.rotCircle2.eulerAngles.z;
            this.rotateCircle = numb;
            this.startTime = Time.time;
        }
    }

    private void Update()
    {
        if (this.rotateCircle != -1)
        {
            // The factor 2 * elapsed reaches 1 at 0.5 s and is clamped there, so the last frame
            // puts each part exactly 40 degrees on.
            this.rotArrow.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(this.startArrowRotation, this.startArrowRotation - 40f, 2f * (Time.time - this.startTime)));
            this.rotCircle1.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(this.startCircle1Rotation, this.startCircle1Rotation - 40f, 2f * (Time.time - this.startTime)));
            this.rotCircle2.localRotation = Quaternion.Euler(0f, 0f, Mathf.LerpAngle(this.startCircle2Rotation, this.startCircle2Rotation - 40f, 2f * (Time.time - this.startTime)));
            if (Time.time - this.startTime > 0.5f)
            {
                this.rotateCircle = -1;
                this.CheckForWin();
            }
        }
    }

    /// <summary>
    /// Each enabled object's name goes to SaveLoad.SaveEnabledObjects; the sound still plays,
    /// because Destroy defers removal to the end of the frame.
    /// </summary>
    private void Win()
    {
        print("you win!!!!!!!!!!!! Mill door minigame");
        for (int i = 0; i < this.enableObjects.Length; i++)
        {
            print(this.enableObjects[i].name);
            this.enableObjects[i].SetActive(true);
            SaveLoad.SaveEnabledObjects(this.enableObjects[i].name);
        }
        for (int j = 0; j < this.deleteObjects.Length; j++)
        {
            Destroy(this.deleteObjects[j]);
        }
        Destroy(gameObject);
        GlobalEffects.PlaySound("fine_games", false);
    }
}
