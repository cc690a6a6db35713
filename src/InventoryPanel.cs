/*
 * Records where a drag on the inventory panel begins, from a direct click or from the static
 * mouseDown flag set by other code. On press it stores the panel offset from the global mouse
 * world position and from the camera-projected mouse x, and on release it clears the drag state.
 */
using UnityEngine;

public class InventoryPanel : MonoBehaviour {

    public Transform panel;
    private bool     mouseOnPanel = false;
    public float leftPos;
    public float rightPos;

    private bool      stopLeft = false;
    private bool      stopRight = false;
    public static bool mouseDown = false;
    
    private Vector2   touchDeltaPosition;
    private float     xMouseOffset;
    private float     startPositionX;
    private float     startOffset;
    private Camera    cam;
    private Vector3   newPos;
    private float     deltaX;
    // Use this for initialization
    void Start () {
        startPositionX = transform.position.x;
        // The camera comes from the GCamera object, looked up even if it is disabled at play time.
        cam = ((GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("GCamera", typeof(GameObject))).camera;
    }
    void Update()
    {
        // Lets other code start a drag without a click on this collider; the flag is consumed in
        // the same frame so the capture happens once per request.
        if (mouseDown)
        {
            mouseDown = false;
            mouseOnPanel = true;
            // Offset from the panel x to the mouse x, so a drag can keep the panel at the same
            // distance from the pointer.
            startOffset = panel.transform.position.x - GetMousePosition.MouseWorldPosGlobal.x;
            // Same offset in the other direction, measured through this camera from the raw mouse
            // position.
            deltaX = cam.ScreenToWorldPoint(Input.mousePosition).x - panel.position.x;
        }
    }
    void OnMouseDown()
    {
        mouseOnPanel = true;
        startOffset = panel.transform.position.x - GetMousePosition.MouseWorldPosGlobal.x;
        deltaX = cam.ScreenToWorldPoint(Input.mousePosition).x - panel.position.x;
    }
    void OnMouseUp()
    {
        mouseOnPanel = false;
        xMouseOffset = 0;
    }
}
