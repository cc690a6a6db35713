/*
 * While this object's renderer is visible to any camera, its chosen Zoomer block flags are set;
 * they are cleared once no camera sees it.
 */
using UnityEngine;

public class BlockCameraMove : MonoBehaviour {


    public bool blockLeft;
    public bool blockRight;
    public bool blockUp;
    public bool blockDown;


    void OnBecameVisible()
    {
        if (blockLeft) Zoomer.blockLeft = true;
        if (blockRight) Zoomer.blockRight = true;
        if (blockUp) Zoomer.blockUp = true;
        if (blockDown) Zoomer.blockDown = true;
    }
    void OnBecameInvisible()
    {
        // The flags are cleared without checking other blockers that may still be visible.
        if (blockLeft) Zoomer.blockLeft = false;
        if (blockRight) Zoomer.blockRight = false;
        if (blockUp) Zoomer.blockUp = false;
        if (blockDown) Zoomer.blockDown = false;
    }
}
