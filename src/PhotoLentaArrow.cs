/*
 * Sends a click on an arrow to the PhotoLenta on the parent object, stepping -1 when the object is
 * named arrow_left and +1 for any other name.
 */
using UnityEngine;

public class PhotoLentaArrow : MonoBehaviour
{
    private int direction;
    private PhotoLenta parentScript;

    private void Start()
    {
        this.parentScript = this.transform.parent.GetComponent<PhotoLenta>();
        this.direction = this.name == "arrow_left" ? -1 : 1;
    }

    private void OnMouseDown()
    {
        this.parentScript.TouchArrow(this.direction);
    }
}
