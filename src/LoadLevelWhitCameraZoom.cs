/*
 * After the object is clicked, shrinks the main orthographic camera by zoomSpeed units per second
 * until its size reaches newCameraSizeValue, while moving it toward pointToMove at the same speed
 * with its z kept.
 */
using UnityEngine;

public class LoadLevelWhitCameraZoom : MonoBehaviour 
{  
	private float CameraOrigSize;
	[Range(10, 100)]
	public float zoomSpeed = 10f;  
	public float newCameraSizeValue = 300;  
    public Transform pointToMove;


    private bool start = false;
    private Vector3 cameraNewPosition;

    void Start()
    {
        if (pointToMove)
        {
            cameraNewPosition = new Vector3(pointToMove.position.x, pointToMove.position.y, Camera.main.transform.position.z);
        }
		CameraOrigSize = Camera.main.orthographicSize;
    }

    void Update()
    {
        if (start && Camera.main.orthographicSize > newCameraSizeValue)
        {
			// Example: from size 400 at zoomSpeed 10, reaching 300 takes about 10 seconds; the
			// last frame may step slightly below the target, and the movement stops with the zoom.
			Camera.main.orthographicSize -= 1* zoomSpeed * Time.deltaTime;
            if (pointToMove)
            {
                float step = zoomSpeed * Time.deltaTime;
                Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, cameraNewPosition, step);
            }
			
		}
	}
	
	void OnMouseDown()  
	{  
		start = true;
	}
}
