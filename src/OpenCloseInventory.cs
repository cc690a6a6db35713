/*
 * Slides an inventory panel up or down each frame, toward an open or closed position set by a
 * shared static flag that a mouse click toggles. Start records the panel's resting height. Update
 * moves the panel at speed units per second: up to about 105 above that height when open, back
 * down to it when closed. Clicks are ignored while a mini game is active or while the hint window
 * blocks this object.
 */
using UnityEngine;

public class OpenCloseInventory : MonoBehaviour
{
    public exSpriteAnimation left;
    public exSpriteAnimation right;
    /// <summary>
    /// Static, so every instance reads and toggles the same open state.
    /// </summary>
    static public bool panelIsClosed = false;
    public Transform panel;
    private float startPositionY;
    public static bool MiniGameIsActive;

    public float speed = 10;
    FullActions objToClick;

    void Start()
    {
        // Update measures every target height from this value, which is also the closed resting
        // height.
        startPositionY = panel.position.y;

        objToClick = GetComponent<FullActions>();

    }
    void Update()
    {
        //keep it from scrolling too far up
        if (panel.position.y > startPositionY + 110)
        {
            if (panel.position.y != startPositionY + 110)
            {
                panel.position = new Vector3(panel.position.x, startPositionY + 110, panel.position.z);
            }
        }

        if (panelIsClosed == false)
        {
            // Rising stops once the panel passes 105. One frame's step can carry it further, and
            // the clamp above caps it at 110.
            if (panel.position.y < (startPositionY + 105))
            {
                panel.Translate(Vector3.up * (Time.deltaTime * speed));
            }

        }
        if (panelIsClosed == true)
        {
            if (panel.position.y > startPositionY)
            {
                panel.Translate(Vector3.down * (Time.deltaTime * speed));
            }
        }
    
    }
    void OnMouseDown()
    {
        if (MiniGameIsActive)
        {
            return;
        }
        // Blocks the toggle while the hint window is open, unless this object's FullActions allows
        // clicks then. Without a FullActions component, this check is skipped.
        if (objToClick && !objToClick.clickableOnHintWinIsOpen && ShowHintWindow.hintWinOpen)
        {
            return;
        }



        // Both animations replay on every accepted click, whichever direction the panel moves.
        left.PlayDefault();
        right.PlayDefault();
        if (panelIsClosed)
        {
            panelIsClosed = false;
        }
        else
        {
            panelIsClosed = true;
        }
    }
}
