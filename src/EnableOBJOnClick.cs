/*
 * Activates the assigned object when this object's collider is clicked.
 */
using UnityEngine;

public class EnableOBJOnClick : MonoBehaviour
{
	public GameObject go;

	void Start ()
	{

	}

	void Update ()
	{
	
	}

	void OnMouseDown()
	{
		go.SetActive(true);
	}
}
