/*
 * Deactivates this object once GetMainData.isFullVersion is true, checked after a short delay and
 * every frame.
 */
using UnityEngine;

public class disableOnFullVersion : MonoBehaviour {

	void Start () {

		Invoke("SetActive", 0.01f);
	}

	void Update () 
	{
		if (GetMainData.isFullVersion) 
		{
			gameObject.SetActive(false);
		} 
	}

	void SetActive()
	{
		if (GetMainData.isFullVersion) 
		{
			gameObject.SetActive(false);
		} 
	}
}
