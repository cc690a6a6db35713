using UnityEngine;

/// <summary>
/// Pans the main camera by dragging; BlockCameraMove blocks the directions whose edge is in view.
/// </summary>
public class Zoomer : MonoBehaviour {

	public static bool blockLeft;
	public static bool blockRight;
	public static bool blockUp;
	public static bool blockDown;
	public float speed = 1f;

	void Update()
	{
		if (Input.touchCount != 1 || Input.GetTouch(0).phase != TouchPhase.Moved)
			return;
		// The camera moves against the finger, so dragging right shows more of the left side.
		float x = -Input.GetTouch(0).deltaPosition.x * speed;
		float y = -Input.GetTouch(0).deltaPosition.y * speed;
		if ((x < 0 && blockLeft) || (x > 0 && blockRight))
			x = 0;
		if ((y > 0 && blockUp) || (y < 0 && blockDown))
			y = 0;
		Camera.main.transform.Translate(x, y, 0);
	}
}
