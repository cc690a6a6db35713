/*
 * Scrolls its own transform sideways from single-finger swipes. Each moved touch stores its delta
 * and sets the left or right flag from the sign of its x. While either flag is on, every frame
 * translates the object opposite to the last delta, scaled by frame time, until OnMouseUp clears
 * both flags.
 */
using UnityEngine;

public class MoveInventoryPanel : MonoBehaviour {

    private bool move = false;
    private bool left = false;
    private bool right = false;
   
    private Vector2 touchDeltaPosition;
    private string str = "string";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
               
                // Get movement of the finger since last frame
                touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                // Keeps a text copy of the latest delta in str.
                str = Input.GetTouch(0).deltaPosition.ToString();
                // A delta with x exactly 0 changes neither flag, so the previous direction stays
                // in force.
                if (Input.GetTouch(0).deltaPosition.x > 0f)
                {
                    left = true;
                    right = false;
                }

                if (Input.GetTouch(0).deltaPosition.x < 0f)
                {
                    left = false;
                    right = true;
                }
                
            }
        }
        if (left || right)
        {
            // Uses the last stored delta even in frames with no new movement: a delta x of 10 at
            // 0.02 seconds per frame moves the object -30 units each frame.
            transform.Translate(-touchDeltaPosition.x * (Time.deltaTime * 150), 0, 0);
        }
	}

    void OnMouseDown()
    {
        move = true;
    }

    void OnMouseUp()
    {
        move = false;
        left = false;
        right = false;
    }

}
