/*
 * Forwards clicks on this lever to the parent Gadalka, moving its mechanism one step.
 */
using UnityEngine;
public class GadalkaRightButton : MonoBehaviour
{
	private Gadalka parentScript;
	
	void Start ()
	{
		parentScript = transform.parent.GetComponent<Gadalka>();
	}
	
	void OnMouseDown ()
	{
		parentScript.PressRightButton ();
	}
}
