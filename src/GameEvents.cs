/*
 * Waits for the linked xmlWorkEx2D animation to report its end, then applies a one-time set of
 * scene changes: destroying, collider enabling, sprite showing and hiding, and activating the
 * listed objects, in that order. It then destroys the animation's object, which makes the
 * reference test false on later frames, so the block runs once.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {
	
	public xmlWorkEx2D onXMLAnimationEnd;
	public GameObject[] EnableObject;
	public GameObject[] DeleteObject;
	public GameObject[] HideObject;
	public GameObject[] ShowObject;
	public GameObject[] EnableColider;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(onXMLAnimationEnd && onXMLAnimationEnd.AnimationIsEnd)
		{
			// Lists apply in this order, so an object in both ShowObject and HideObject ends up
			// transparent.
			if(DeleteObject.Length > 0)
			{
				DestroyObjects();				 
			}
			if(EnableColider.Length > 0)
			{
				EnableColiders();				 
			}
			if(ShowObject.Length > 0)
			{
				ShowObjects();				 
			}			
			if(HideObject.Length > 0)
			{
				HideObjects();
			}
			if(EnableObject.Length > 0)
			{
				EnableObjects();				
			}
			Destroy(onXMLAnimationEnd.gameObject);
		}
	}
	
	void EnableObjects()
	{
		for (int i = 0; i < EnableObject.Length; i++) {
			EnableObject[i].SetActive(true);
		}
	}
	
	void EnableColiders()
	{
		for (int i = 0; i < EnableColider.Length; i++) {
			EnableColider[i].collider.enabled = true;
		}
	}
	
	void ShowObjects()
	{
		for (int i = 0; i < ShowObject.Length; i++) {
			ShowObject[i].GetComponent<exSprite>().color = new Color(1,1,1,1);
		}
	}
	
	void HideObjects()
	{
		for (int i = 0; i < HideObject.Length; i++) {
			HideObject[i].GetComponent<exSprite>().color = new Color(1,1,1,0);
		}
	}
	
	void DestroyObjects()
	{		
		for (int i = 0; i < DeleteObject.Length; i++) {
			GameObject obj = DeleteObject[i];
			// Each entry is nulled as it is destroyed.
			DeleteObject[i] = null;
			Destroy(obj);
		}
	}
}
