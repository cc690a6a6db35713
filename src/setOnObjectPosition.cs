/*
 * Defines Start, Update and mouse-click handlers that do nothing.
 */
using UnityEngine;

public class setOnObjectPosition : MonoBehaviour
{
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnMouseDown()
	{
	}
}
