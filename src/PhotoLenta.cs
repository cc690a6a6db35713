/*
 * Lets the player drag a horizontal strip of frames with the mouse and snaps it to one of several
 * fixed places when released. Start reads the place positions and chooses a camera; Update turns a
 * press into a drag, moves the strip with the pointer, and on release asks FindNearestPlace for a
 * target. The strip then animates there, and curFrame is updated when it arrives. TouchArrow,
 * called from PhotoLentaArrow, starts the same animation toward the neighbouring place.
 */
using UnityEngine;

public class PhotoLenta : MonoBehaviour
{
    public bool inGameplay;
    private int curFrame;
    private int direction = -1;
    private bool moveFrames;
    private bool moveToNextFrames;
    /// <summary>
    /// Index of the place the snap animation is heading for; it becomes curFrame only once the
    /// strip reaches it.
    /// </summary>
    private int nextFrame = 1;
    private Transform frames;
    /// <summary>
    /// Positions are read from children named "0" to "n-1", so every index up to childCount-1 needs
    /// a child with that name. The drag bounds and FindNearestPlace expect x to fall as the index
    /// rises, with place 0 rightmost.
    /// </summary>
    private Vector3[] framePlaces;
    private int framePlacesCount;
    /// <summary>
    /// Offset from the pointer's world x to the strip's x, kept so the strip does not jump under
    /// the pointer.
    /// </summary>
    private float startX;
    private Camera cam;

    private void Start()
    {
        // In gameplay the camera comes from the object named GCamera; otherwise the main camera is
        // used.
        if (this.inGameplay)
        {
            this.cam = GameObject.Find("GCamera").GetComponent<Camera>();
        }
        else
        {
            this.cam = Camera.main;
        }
        this.frames = this.transform.FindChild("frames");
        Transform places = this.transform.FindChild("frame_places");
        this.framePlacesCount = places.childCount;
        this.framePlaces = new Vector3[this.framePlacesCount];
        for (int i = 0; i < this.framePlacesCount; i++)
        {
            this.framePlaces[i] = places.FindChild(i.ToString()).position;
        }
        GameObject.Find("PluginManager").GetComponent<UnlockLevelsManager>().StartUnlocks();
    }

    private void Update()
    {
        // A press is ignored while a snap is running, so a drag cannot fight the animation.
        if (Input.GetMouseButtonDown(0) && !this.moveToNextFrames)
        {
            this.moveFrames = true;
            // Example: strip at x 5 and pointer at x 2 give startX 3; moving the pointer to 0
            // later puts the strip at 3.
            this.startX = this.frames.position.x - this.cam.ScreenToWorldPoint(Input.mousePosition).x;
        }
        if (this.moveToNextFrames)
        {
            this.frames.position = Vector3.MoveTowards(this.frames.position, this.framePlaces[this.nextFrame], 1000f * Time.deltaTime);
            // MoveTowards returns the target itself once it is within one step, so this exact
            // comparison does become true.
            if (this.frames.position == this.framePlaces[this.nextFrame])
            {
                this.moveToNextFrames = false;
                this.curFrame = this.nextFrame;
            }
        }
        if (this.moveFrames)
        {
            float x = this.cam.ScreenToWorldPoint(Input.mousePosition).x + this.startX;
            // The strip only follows the pointer strictly between place 0 and the last place;
            // beyond that range it stays at the last accepted x.
            if (x < this.framePlaces[0].x && x > this.framePlaces[this.framePlacesCount - 1].x)
            {
                // The drag also sets y to 0 while keeping z.
                this.frames.position = new Vector3(this.cam.ScreenToWorldPoint(Input.mousePosition).x + this.startX, 0f, this.frames.position.z);
            }
            // Release is only checked during a drag, and it always starts a snap.
            if (Input.GetMouseButtonUp(0))
            {
                this.moveFrames = false;
                this.nextFrame = this.FindNearestPlace();
                this.moveToNextFrames = true;
            }
        }
    }

    public void TouchArrow(int dir)
    {
        // Only targets strictly between the first and last place are accepted, so the arrows never
        // move the strip onto either end place.
        if ((this.curFrame + dir > 0) && (this.curFrame + dir < (this.framePlacesCount - 1)))
        {
            this.moveToNextFrames = true;
            this.direction = dir;
            this.nextFrame = this.curFrame + this.direction;
        }
    }

    /// <summary>
    /// Example with places at x 0, -10 and -20 and the strip at -13: the scan stops at place 2 (-13
    /// &gt; -20). Then -10 - (-13) = 3 is not greater than half the gap, (-10 - (-20)) / 2 = 5, so
    /// place 1 is returned because it is nearer.
    /// </summary>
    private int FindNearestPlace()
    {
        // A strip resting on the last place has no place left of it and stays there.
        int place = this.framePlacesCount - 1;
        for (int i = 0; i < this.framePlacesCount; i++)
        {
            // This finds the first place lying left of the strip.
            if (this.frames.position.x > this.framePlaces[i].x)
            {
                place = i;
                break;
            }
        }
        // A found place of 1 is returned without the distance check, and a found place of 6 always
        // gives place-1. Otherwise the left place wins only when the strip is more than half a gap
        // away from the place on its right.
        if (place - 1 == 0 || (place != 6 && this.framePlaces[place - 1].x - this.frames.position.x > (this.framePlaces[place - 1].x - this.framePlaces[place].x) / 2f))
        {
            return place;
        }
        return place - 1;
    }

    public void OnMouseDown()
    {
    }
}
