/*
 * Forwards clicks on this lever to the parent Gadalka's coin drop.
 */
using UnityEngine;

public class GadalkaLeftButton : MonoBehaviour
{
	private Gadalka gad;
	
	void Start () {
		gad = transform.parent.GetComponent<Gadalka>();
	}
	
	void OnMouseDown ()
	{
		gad.PressLeftButton();
	}
}
