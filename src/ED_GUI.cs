/*
 * When disabled, finds the object named "data", searching inactive objects too, caches it in a
 * static field and activates it.
 */
using UnityEngine;

public class ED_GUI : MonoBehaviour
{
	public static GameObject Data;

	void Update ()
	{

	}

	void OnDisable()
	{
		if (!Data) 
		{
			Data = GameObject.Find("data");
		}
		if (!Data)
		{
			Data = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("data", typeof(GameObject));
		}

		if (Data)
		{
			Data.SetActive(true);
		}
	}
}
