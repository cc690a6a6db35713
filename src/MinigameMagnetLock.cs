/*
 * Runs a lock puzzle in which pumping a pedal spins gears and chains, and a rising spin speed
 * lights a ladder of six flashes that only climbs past some steps while three sliders sit at set
 * positions. Child click handlers call TouchHandle and TouchSlider. Update decays the shared
 * rotateSpeed each frame, drives the gears, chains and flashes from it, and moves the bolt. The
 * bolt slides right only while every flash is lit and slides back left once the speed falls under
 * 450, so the pedal must be kept pumped until the bolt reaches its end. Win then enables
 * enableObjects and destroys this puzzle.
 */
using System;
using UnityEngine;

public class MinigameMagnetLock : MonoBehaviour
{
    public string actionID = string.Empty;

    public GameObject[] deleteObjects;

    /// <summary>
    /// Local distance one slider click moves a slider; with the end stops in TouchSlider this gives
    /// three stops per slider, such as 235, 250 and 265.
    /// </summary>
    private float dist = 15f;

    public GameObject enableObjects;

    private exSpriteAnimation chain1;

    private exSpriteAnimation chain2;

    /// <summary>
    /// Fraction of the current speed lost per second in Update, so speed and chain playback fall
    /// off exponentially: 500 drops to about 452 after one second.
    /// </summary>
    private float deccKoef = 0.1f;

    /// <summary>
    /// Factor applied to speed and chain playback on each press after a restart; from 100, presses
    /// give 120, 144, 172.8 and so on.
    /// </summary>
    private float accKoef = 1.2f;

    private exSpriteAnimation handle;

    /// <summary>
    /// Presses stop multiplying once speed is at or above this, but the check comes before the
    /// multiply, so one press from 480 still reaches 576.
    /// </summary>
    private float maxRotateSpeed = 500f;

    private MinigameSoundManager soundManager;

    private float startRotateSpeed = 100f;

    private float startTime;

    /// <summary>
    /// Local units per second the bolt moves either way, so its 85-unit travel from -300 to -215
    /// takes 8.5 seconds.
    /// </summary>
    private float boltSpeed = 10f;

    private Transform bolt;

    private float deltaLow = 10f;

    private GameObject[] flashes;

    private Transform[] gearsLeft;

    private Transform[] gearsRight;

    private bool rotate;

    private float rotateSpeed;

    private Transform[] sliders;

    /// <summary>
    /// Per-slider step direction, +1 or -1, flipped in TouchSlider when a slider stands at an end
    /// stop.
    /// </summary>
    private int[] slidersDirections;

    /// <summary>
    /// Children are looked up by fixed names; the counts 3, 3, 7 and 6 here must match the loops in
    /// Update and the flash indices it uses.
    /// </summary>
    private void Start()
    {
        this.soundManager = transform.GetComponent<MinigameSoundManager>();
        this.sliders = new Transform[3];
        Transform group = transform.FindChild("sliders");
        for (int i = 0; i < 3; i++)
        {
            this.sliders[i] = group.FindChild(i.ToString());
        }
        // All sliders start moving in the + direction; TouchSlider turns a slider around only when
        // it finds it exactly at an end stop.
        this.slidersDirections = new int[] { 1, 1, 1 };
        this.gearsLeft = new Transform[3];
        group = transform.FindChild("gearsLeft");
        for (int i = 0; i < 3; i++)
        {
            this.gearsLeft[i] = group.FindChild(i.ToString());
        }
        this.gearsRight = new Transform[7];
        group = transform.FindChild("gearsRight");
        for (int i = 0; i < 7; i++)
        {
            this.gearsRight[i] = group.FindChild(i.ToString());
        }
        this.flashes = new GameObject[6];
        group = transform.FindChild("flashes");
        for (int i = 0; i < 6; i++)
        {
            this.flashes[i] = group.FindChild(i.ToString()).gameObject;
        }
        this.chain1 = transform.FindChild("animation.chain1").GetComponent<exSpriteAnimation>();
        this.chain2 = transform.FindChild("animation.chain2").GetComponent<exSpriteAnimation>();
        this.handle = transform.FindChild("animation.handle").GetComponent<exSpriteAnimation>();
        this.bolt = transform.FindChild("bolt");
    }

    /// <summary>
    /// Presses are ignored while the pedal animation plays, which limits how fast the speed can be
    /// pumped up.
    /// </summary>
    public void TouchHandle()
    {
        if (!this.handle.IsPlaying("minigame.machine.pedal.animation"))
        {
            this.handle.Play("minigame.machine.pedal.animation");
            this.startTime = Time.time;
            this.rotate = true;
            // A speed under 100 / 1.2, about 83.3, counts as stopped: the press restarts at 100
            // with both chains at normal playback rate. Otherwise the press multiplies speed and
            // chain rate by 1.2 alike, so the chains keep pace with the gears.
            if (this.rotateSpeed < this.startRotateSpeed / this.accKoef)
            {
                this.rotateSpeed = this.startRotateSpeed;
                this.chain1.GetCurrentAnimation().speed = 1f;
                this.chain2.GetCurrentAnimation().speed = 1f;
            }
            else if (this.rotateSpeed < this.maxRotateSpeed)
            {
                this.rotateSpeed *= this.accKoef;
                this.chain1.GetCurrentAnimation().speed *= this.accKoef;
                this.chain2.GetCurrentAnimation().speed *= this.accKoef;
            }
            // Played on the manager's separate source, so slider and flash sounds on the shared
            // source do not cut it off.
            this.soundManager.Play("use_pedal", true);
        }
    }

    /// <summary>
    /// Slider 0 moves along y between 235 and 265; sliders 1 and 2 move along x between 145 and
    /// 175, one dist per click. For slider 0 at 250 moving +1, clicks give 265, then (flipped) 250,
    /// 235, then (flipped) 250. The end tests use exact float equality, so a slider must start on
    /// one of its three stops.
    /// </summary>
    public void TouchSlider(int number)
    {
        if (number == 0)
        {
            if ((this.sliders[number].localPosition.y == 235f && this.slidersDirections[number] == -1) || (this.sliders[number].localPosition.y == 265f && this.slidersDirections[number] == 1))
            {
                this.slidersDirections[number] = this.slidersDirections[number] * -1;
            }
            Vector3 localPosition = this.sliders[number].localPosition;
            localPosition.y = localPosition.y + this.slidersDirections[number] * this.dist;
            this.sliders[number].localPosition = localPosition;
        }
        else
        {
            if ((this.sliders[number].localPosition.x == 145f && this.slidersDirections[number] == -1) || (this.sliders[number].localPosition.x == 175f && this.slidersDirections[number] == 1))
            {
                this.slidersDirections[number] = this.slidersDirections[number] * -1;
            }
            Vector3 localPosition = this.sliders[number].localPosition;
            localPosition.x = localPosition.x + this.slidersDirections[number] * this.dist;
            this.sliders[number].localPosition = localPosition;
        }
        this.soundManager.Play("use_kontakt", false);
    }

    private void Update()
    {
        if (this.rotate)
        {
            // Rotate takes Euler degrees, so the gears turn at rotateSpeed degrees per second, the
            // left set one way and the right set the other.
            for (int i = 0; i < 3; i++)
            {
                this.gearsLeft[i].Rotate(this.rotateSpeed * Vector3.forward * Time.deltaTime);
            }
            for (int i = 0; i < 7; i++)
            {
                this.gearsRight[i].Rotate(-1f * this.rotateSpeed * Vector3.forward * Time.deltaTime);
            }
            // A chain clip that has ended is restarted, so the chains run for as long as the gears
            // turn.
            if (!this.chain1.IsPlaying("minigame.machine.chain1.animation"))
            {
                this.chain1.Play("minigame.machine.chain1.animation");
            }
            if (!this.chain2.IsPlaying("minigame.machine.chain2.animation"))
            {
                this.chain2.Play("minigame.machine.chain2.animation");
            }
            // Speed and both chain rates decay by the same proportion, which keeps the chains in
            // step with the gears.
            this.chain1.GetCurrentAnimation().speed = this.chain1.GetCurrentAnimation().speed - (this.deccKoef * this.chain1.GetCurrentAnimation().speed * Time.deltaTime);
            this.chain2.GetCurrentAnimation().speed = this.chain2.GetCurrentAnimation().speed - (this.deccKoef * this.chain2.GetCurrentAnimation().speed * Time.deltaTime);
            this.rotateSpeed = this.rotateSpeed - (this.deccKoef * this.rotateSpeed * Time.deltaTime);
            // A negative speed stops the chains and clears rotate; speed then stays at 0 until the
            // next press.
            if (this.rotateSpeed < 0f)
            {
                this.rotateSpeed = 0f;
                this.chain1.GetCurrentAnimation().speed = 0f;
                this.chain1.Stop();
                this.chain2.GetCurrentAnimation().speed = 0f;
                this.chain2.Stop();
                this.rotate = false;
            }
        }
        // Flash 0 is lit for any speed above 0, flash 1 above 150, flash 2 above 225 with slider 2
        // at x 160, flash 3 above 300 with slider 1 at x 175, flash 4 above 375 with slider 0 at y
        // 250, and flash 5 above 450. Each level also needs all lower ones, and every branch that
        // stops short turns off the flashes above it. Flashes 1 to 5 each play "duga" on the frame
        // they turn on.
        if (this.rotateSpeed <= 0f)
        {
            for (int i = 0; i < 6; i++)
            {
                if (this.flashes[i].activeSelf)
                {
                    this.flashes[i].SetActive(false);
                }
            }
        }
        else
        {
            if (!this.flashes[0].activeSelf)
            {
                this.flashes[0].SetActive(true);
            }
            if (this.rotateSpeed <= 150f)
            {
                for (int i = 1; i < 6; i++)
                {
                    if (this.flashes[i].activeSelf)
                    {
                        this.flashes[i].SetActive(false);
                    }
                }
            }
            else
            {
                if (!this.flashes[1].activeSelf)
                {
                    this.soundManager.Play("duga", false);
                    this.flashes[1].SetActive(true);
                }
                if (this.rotateSpeed <= 225f)
                {
                    for (int i = 2; i < 6; i++)
                    {
                        if (this.flashes[i].activeSelf)
                        {
                            this.flashes[i].SetActive(false);
                        }
                    }
                }
                else if (this.sliders[2].localPosition.x == 160f)
                {
                    if (!this.flashes[2].activeSelf)
                    {
                        this.soundManager.Play("duga", false);
                        this.flashes[2].SetActive(true);
                    }
                    if (this.rotateSpeed <= 300f)
                    {
                        for (int i = 3; i < 6; i++)
                        {
                            if (this.flashes[i].activeSelf)
                            {
                                this.flashes[i].SetActive(false);
                            }
                        }
                    }
                    else if (this.sliders[1].localPosition.x == 175f)
                    {
                        if (!this.flashes[3].activeSelf)
                        {
                            this.soundManager.Play("duga", false);
                            this.flashes[3].SetActive(true);
                        }
                        if (this.rotateSpeed <= 375f)
                        {
                            for (int i = 4; i < 6; i++)
                            {
                                if (this.flashes[i].activeSelf)
                                {
                                    this.flashes[i].SetActive(false);
                                }
                            }
                        }
                        else if (this.sliders[0].localPosition.y == 250f)
                        {
                            if (!this.flashes[4].activeSelf)
                            {
                                this.soundManager.Play("duga", false);
                                this.flashes[4].SetActive(true);
                            }
                            if (this.rotateSpeed <= 450f)
                            {
                                if (this.flashes[5].activeSelf)
                                {
                                    this.flashes[5].SetActive(false);
                                }
                            }
                            else
                            {
                                if (!this.flashes[5].activeSelf)
                                {
                                    this.soundManager.Play("duga", false);
                                    this.flashes[5].SetActive(true);
                                }
                                // With all six flashes lit, the bolt moves right along its own x
                                // axis; once its local x reaches -215 the lock opens.
                                if (this.bolt.localPosition.x >= -215f)
                                {
                                    this.soundManager.Play("open_cover", false);
                                    this.Win();
                                }
                                else
                                {
                                    this.bolt.Translate(this.boltSpeed * Vector3.right * Time.deltaTime);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 4; i < 6; i++)
                            {
                                if (this.flashes[i].activeSelf)
                                {
                                    this.flashes[i].SetActive(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 3; i < 6; i++)
                        {
                            if (this.flashes[i].activeSelf)
                            {
                                this.flashes[i].SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 2; i < 6; i++)
                    {
                        if (this.flashes[i].activeSelf)
                        {
                            this.flashes[i].SetActive(false);
                        }
                    }
                }
            }
        }
        // Below 450 the bolt drifts back toward -300 at the same speed, undoing progress, so the
        // speed must stay above 450 for the whole push; at exactly 450 it stays put.
        if (this.rotateSpeed < 450f && this.bolt.localPosition.x > -300f)
        {
            this.bolt.Translate(-this.boltSpeed * Vector3.right * Time.deltaTime);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the rest of the Update that called this
    /// still runs.
    /// </summary>
    private void Win()
    {
        GlobalEffects.PlaySound("fine_games", false);
        this.enableObjects.SetActive(true);
        for (int i = 0; i < this.deleteObjects.Length; i++)
        {
            Destroy(this.deleteObjects[i]);
        }
        Destroy(gameObject);
    }
}
