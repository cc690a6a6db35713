/*
 * Runs a sliding-block puzzle in which each instance is a draggable block, a cell, a rotating ring
 * or a handle that turns a ring. Pressing a block gives it focus. Hovering a cell (block off)
 * stores that cell in the static enteredCell. Update then steps the focused block toward the cell
 * along its current line, "gor" or "ver", taken from cell names. A block that reaches a "handle"
 * cell is parented to the ring, and each quarter turn flips its line. CheckWin runs after every
 * step and shows the shared win object when all four blocks sit on fixed targets.
 */
using UnityEngine;

public class BlacksmithdoorMinigame : MonoBehaviour
{
    bool focus = false;
    /// <summary>
    /// Static, like enteredCell, objInCircle and winObj, so all instances share one value; every
    /// Start resets log and enteredCell.
    /// </summary>
    static string log;
    static GameObject enteredCell;

    /// <summary>
    /// block marks a draggable piece, and an instance with block off acts as a cell. rotObj makes a
    /// click turn this instance's own circle.
    /// </summary>
    public bool block = true, rotObj;
    public float moveSpeed = 20;
    Vector3 centerPos;
    [HideInInspector]
    public string line = "gor";
    public bool gui = true;

    //circle
    bool circleUp = true;
    public Transform circle, cubes;
    float startTime;
    bool moveCircle;
    /// <summary>
    /// The block now parented to the ring; RotateCircle sets its line after each turn.
    /// </summary>
    static BlacksmithdoorMinigame objInCircle;
    public Collider upCollider, downCollider;
    public bool blockMove;

    float distance = 100;

    //block
    public Transform block_1, block_2, block_3, block_4;

    public bool handle;
    public BlacksmithdoorMinigame baraban;

    void Start()
    {
        // Only the first instance to start finds and hides WinObject; GameObject.Find sees active
        // objects only, so it must be active at scene start.
        if (!winObj)
        {
            winObj = GameObject.Find("WinObject");
            winObj.SetActive(false);

        }
        // A block at this point may enter any cell, whatever its line.
        centerPos = new Vector3(-2.5f, 4, transform.position.z);

        enteredCell = null;

        log = "10";

        moveTo = Vector3.zero;
    }

    void Update()
    {
        if (block && focus)
        {
            MoveBlock();
        }

        if (moveCircle)
            RotateCircle();
    }
    void CheckWin()
    {
        int win = 0;
        
        // The int cast truncates toward zero, so 96.9 counts as 96 and -83.9 as -83. Only x is
        // checked, except block_3, whose y is checked as well.
        int n = (int)block_1.position.x;
        if (n == 96)
        {
            log = "Block_1 on finish pos";
            win++;
        }

        n = (int)block_2.position.x;
        if (n == -83)
        {
            log = "Block_2 on finish pos";
            win++;
        }

        n = (int)block_3.position.x;
        int n1 = (int)block_3.position.y;
        if (n == -174 && n1 == 168)
        {
            log = "Block_3 on finish pos";
            win++;
        }

        n = (int)block_4.position.x;
        if (n == 5)
        {
            log = "Block_4 on finish pos";
            win++;
        }

        // Only the final count decides log, so the per-block messages above are overwritten.
        if (win == 4)
            log = "win";
        else
            log = "nowin";
        if (log == "win")
        {
            Debug.LogError("win!!!!!!!!!!!!!!!!");
            winObj.SetActive(true);
        }
    }
    void RotateCircle()
    {
        // The elapsed time is scaled by 2, so the lerp runs 0 to 90 degrees (or back) over 0.5 s
        // and then clamps.
        circle.localRotation = Quaternion.Euler(
             0,
             0,
             Mathf.Lerp(circleUp ? 0 : 90, circleUp ? 90 : 0, (Time.time - startTime) * 2));

        // At the end of a turn the direction flips, and only the collider for the new position
        // stays enabled.
        if (Time.time - startTime > 0.5f)
        {
            moveCircle = false;
            circleUp = !circleUp;

            if (circleUp)
            {
                upCollider.enabled = true;
                downCollider.enabled = false;
            }
            else
            {
                upCollider.enabled = false;
                downCollider.enabled = true;
            }

            if (objInCircle)
            {

                if (circleUp)
                    objInCircle.line = "gor";
                else
                    objInCircle.line = "ver";
            }
        }
    }

    bool CheckDistatnceToMove()
    {
        // Casts left for distance units and logs the first hit's name; the result is always false.
        Ray r = new Ray(transform.position, Vector3.left);
        RaycastHit rh;
 
        if (Physics.Raycast(r, out rh, distance))
        {
            Debug.LogError(rh.collider.gameObject.name);
        }
        return false;
    }
    void GetMovementDirection()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // A focused block touching another collider is released and pushed 15 units away. x is
        // tested first, so y decides the direction only when both x values are exactly equal.
        if (focus)
        {
            focus = false;
            enteredCell = null;

            if (other.transform.position.x > transform.position.x)
            {
                print(other.transform.position.x+" "+transform.position.x);
                transform.position = new Vector3(transform.position.x - 15, transform.position.y, transform.position.z);
                print(1);
            }
            else if (other.transform.position.x < transform.position.x)
            {
                transform.position = new Vector3(transform.position.x + 15, transform.position.y, transform.position.z);
                print(2);
            }
            else if (other.transform.position.y > transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - 15, transform.position.z);
                print(3);
            }
            else if (other.transform.position.y < transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 15, transform.position.z);
                print(4);
            }            
        }
    }

    Vector3 moveTo;
    void MoveBlock()
    {
        if (enteredCell)
        {
            // Hovering the ring's own cell never moves a block.
            if (enteredCell.name == "RotateBaraban")
                return;

            // A move is allowed when the cell lies on the block's line, is a center cell, or the
            // block is on the center line or at centerPos.
            if (enteredCell.name.Contains(line) || enteredCell.name.Contains("center") || line == "center" || transform.position == centerPos)
            {
                //prepare to move
                moveTo = enteredCell.transform.position;
                Vector3 moveToCh = new Vector3(moveTo.x, moveTo.y, transform.position.z);

                // On a horizontal line, a target with a different x keeps the block's y when the
                // target is lower and keeps its x when it is higher. From (0,0), a cell at
                // (15,-15) gives (15,0), while one at (15,15) gives (0,15).
                if (line == "gor")
                {
                    if (moveToCh.y < transform.position.y)
                    {
                        if (moveToCh.x != transform.position.x)
                        {
                            moveToCh.y = transform.position.y;
                        }
                    }
                    else if (moveToCh.y > transform.position.y)
                    {
                        if (moveToCh.x != transform.position.x)
                        {
                            moveToCh.x = transform.position.x;
                        }
                    }
                    else if (moveToCh.y != transform.position.y)
                    {
                        if (moveToCh.x == transform.position.x)
                        {
                            moveToCh.x = transform.position.x;
                        }
                    }
                }
                // On a vertical line the roles swap: when y differs, a target to the right keeps
                // the block's x and one to the left keeps its y.
                if (line == "ver")
                {
                    if (moveToCh.x > transform.position.x)
                    {
                        if (moveToCh.y != transform.position.y)
                        {
                            moveToCh.x = transform.position.x;
                        }
                    }
                    else if (moveToCh.x < transform.position.x)
                    {
                        if (moveToCh.y != transform.position.y)
                        {
                            moveToCh.y = transform.position.y;
                        }
                    }
                    else if (moveToCh.x != transform.position.x)
                    {
                        if (moveToCh.y == transform.position.y)
                        {
                            moveToCh.y = transform.position.y;
                        }
                    }
                }

                // MoveTowards never overshoots, so the exact equality below holds once the
                // remaining distance fits in one frame's step.
                transform.position = Vector3.MoveTowards(transform.position, moveToCh, moveSpeed * Time.deltaTime);

                CheckWin();
                // On arrival the cell name sets the new line; the tests run in order, so a name
                // with several tags ends on center over gor and ver.
                if (transform.position == moveToCh)
                {
                    if (enteredCell.name.Contains("ver"))
                        line = "ver";

                    if (enteredCell.name.Contains("gor"))
                        line = "gor";

                    if (enteredCell.name.Contains("center"))
                        line = "center";

                    if (enteredCell.name.Contains("handle"))
                    {
                        transform.parent = circle;
                        objInCircle = this;
                    }

                    CheckWin();
                }
                else
                {
                    // A block moving away from the ring goes back under cubes.
                    if (transform.parent == circle)
                        transform.parent = cubes;
                }
            }
        }
    }
    /// <summary>
    /// Moves the focused block toward the mouse at 100 units per second on each axis separately, so
    /// it travels diagonally until one axis matches.
    /// </summary>
    void AutoMove()
    {
        if (!focus)
            return;
        Vector2 wPos = GetMousePos();

        if (wPos.y < transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - 100 * Time.deltaTime, transform.position.z);
        }
        else if (wPos.y > transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 100 * Time.deltaTime, transform.position.z);
        }

        if (wPos.x < transform.position.x)
        {
            transform.position = new Vector3(transform.position.x - 100 * Time.deltaTime, transform.position.y, transform.position.z);
        }
        else if (wPos.x > transform.position.x)
        {
            transform.position = new Vector3(transform.position.x + 100 * Time.deltaTime, transform.position.y, transform.position.z);
        }
    }
    void OnMouseEnter()
    {
        // Hovering a blockMove instance clears the stored cell; hovering any non-block instance
        // stores that instance.
        if (blockMove)
        {
            enteredCell = null;
        }
        if (!block)
            enteredCell = this.gameObject;
    }
    public static GameObject winObj;

    /// <summary>
    /// Starts a half-second ring turn, which Update drives through RotateCircle.
    /// </summary>
    public void RotateNow()
    {
        moveCircle = true;

        startTime = Time.time;
    }
    void OnMouseDown()
    {
        // The ring takes a new turn only once the last one has ended.
        if (handle && baraban && !baraban.moveCircle)
        {
            baraban.RotateNow();
        }

        // An idle rotObj instance turns itself; any other instance, or a rotObj whose turn is
        // still running, gets focus.
        if (rotObj && !moveCircle)
        {
            RotateNow();
        }
        else
        {
            focus = true;
        }

        if (!rotObj)
            startTime = Time.time;
    }
    void OnMouseUp()
    {
        focus = false;
    }
    public Vector2 GetMousePos()
    {
        // Takes the point one unit along the camera ray, which gives the cursor's x and y when the
        // ray runs along z.
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        float x = mouseRay.GetPoint(1f).x;
        float y = mouseRay.GetPoint(1f).y;
        return new Vector2(x, y);
    }
}
