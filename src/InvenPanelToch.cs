/*
 * Lets a single touch drag the inventory panel sideways between two borders while the panel is
 * held. OnMouseDown and OnMouseUp set the static pressed flag that gates Update. While it is set,
 * the left limit is recomputed from the inventory size, the panel moves by twice the touch delta,
 * and it is then clamped. The static moved flag is set on the first real drag and read elsewhere.
 */
using UnityEngine;

public class InvenPanelToch : MonoBehaviour {
	public Transform panenl;
	public float leftBorder;
	public float rightBorder;
	public static bool pressed = false;
	private Vector2 touchDeltaPosition;

	private bool isPressed;
	private Vector3 target;

	public static bool moved;
	private float range;
	private float percent;
	private int bufItemsCount;
	/// <summary>
	/// Working left limit, which moves further left as the inventory grows past five items.
	/// </summary>
	private float  lBorder;
	private float val = 0.5f;
	void Start(){
		range = (rightBorder - leftBorder);
		percent = range / 100;
		lBorder = leftBorder;

		bufItemsCount = Inventory.ItemsInBag;
	}
	void Update(){
	   if (pressed) {
		
				GetLPos();
				// Only a single moving finger drags the panel; multi-touch and stationary touches
				// leave it alone.
				if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								touchDeltaPosition = Input.GetTouch (0).deltaPosition;
								// Leftward deltas are applied only while the panel is still right
								// of the left limit, and rightward ones only while it is left of
								// rightBorder; a single frame can still overshoot, which
								// SetOnCurrentPos then corrects.
								if (lBorder < panenl.position .x) {
										if (Input.GetTouch (0).deltaPosition.x < 0) {
												panenl.Translate (touchDeltaPosition.x * 2, 0, 0);
												if (!moved) {
														moved = true;
												}
										}
								}
								if (rightBorder>panenl.position.x) {
										if (Input.GetTouch (0).deltaPosition.x > 0) { 
												panenl.Translate (touchDeltaPosition.x * 2, 0, 0);
												if (!moved) {
														moved = true;
												}

										}
								}

						}
				}

				SetOnCurrentPos ();
		}


	}
	void SetOnCurrentPos(){
		// Clamping runs only with more than five items in the inventory, so with five or fewer the
		// panel is not pulled back here.
		if (Inventory.objInInvent.Count > 5) {
		 
			if (lBorder > panenl.position.x) {
					panenl.position = new Vector3 (lBorder, panenl.position.y, panenl.position.z);
					
				} else if (rightBorder < panenl.position.x) {
					
					panenl.position = new Vector3 (rightBorder, panenl.position.y, panenl.position.z);
				}
				
			}
		
		

	}
	/// <summary>
	/// Slides the left limit 80 units left per item beyond five: with leftBorder 0 and 7 items it
	/// becomes 0 - 2*80 = -160. With five or fewer items the last computed value is kept.
	/// </summary>
	void GetLPos(){
		bufItemsCount = Inventory.ItemsInBag;
		if (Inventory.objInInvent.Count > 5) {
			lBorder = leftBorder - ((Inventory.objInInvent.Count - 5) * 80);
		}
	}
	void OnMouseUp(){
		// Refreshes the limit on release too, so the next drag starts from bounds that match the
		// current item count.
		GetLPos ();
		pressed = false;
	}
	void OnMouseDown(){
		pressed = true;
	}
}
