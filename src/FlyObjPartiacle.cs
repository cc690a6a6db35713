/*
 * Once finishFade is set, lowers the material's _TintColor alpha by partFadeSpeed per second and
 * destroys the object when alpha reaches zero.
 */
using UnityEngine;

public class FlyObjPartiacle : MonoBehaviour
{
	private Color partColor;
	private float partFadeSpeed = 2.0f;
	public bool finishFade;

	void Update () 
	{
		if (finishFade)
		{
			partColor = gameObject.renderer.material.GetColor("_TintColor");

			if (partColor.a > 0.0f) 
			{
				partColor.a -= partFadeSpeed * Time.deltaTime;
				(gameObject.renderer.material).SetColor("_TintColor", partColor) ;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
