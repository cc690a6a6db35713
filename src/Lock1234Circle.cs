/*
 * Passes a click on this circle to the parent's Lock1234Minigame unless automove is set.
 */
using UnityEngine;

public class Lock1234Circle : MonoBehaviour
{
	private Lock1234Minigame parentScript;
	
	void Start()
	{
		parentScript = transform.parent.GetComponent<Lock1234Minigame>();
	}
	
	void OnMouseDown()
	{
		if (Lock1234Minigame.automove)
			return;
		parentScript.TouchCircle();
	}
}
