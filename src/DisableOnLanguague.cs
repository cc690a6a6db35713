/*
 * Hides its game object at start if onEn is set and the language is "en", or onRu is set and the
 * language is "ru".
 */
using UnityEngine;

public class DisableOnLanguague : MonoBehaviour
{
	public bool onEn;
	public bool onRu;

	void Start()
	{
		if (onEn && GameData.CurrentLang == "en")
		{
			gameObject.SetActive(false);
		}
		if (onRu && GameData.CurrentLang == "ru")
		{
			gameObject.SetActive(false);
		}
	}
}
