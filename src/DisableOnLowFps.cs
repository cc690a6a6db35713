/*
 * One second after each enable, compares the measured frame rate with minFps and destroys or
 * deactivates the object when it is lower.
 */
using UnityEngine;

public class DisableOnLowFps : MonoBehaviour
{
	public int minFps = 15;
	public bool destroy = true;

	void OnEnable()
	{
		Invoke("CheckFps", 1.0f);
	}

	void CheckFps()
	{
		if (exFPS.fps < minFps)
		{	
			if (destroy)
			{
				Destroy(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
