/*
 * Swaps one sprite for another on click: objToVisible becomes fully opaque and objToUnVisible
 * transparent. The click then moves from this object's collider to activateClickObj's, which Awake
 * switches off until that happens.
 */
using UnityEngine;

public class SetVisibleOnClick : MonoBehaviour {
	
	
	public exSprite objToVisible;
	public exSprite objToUnVisible;
	public Transform activateClickObj;
	public bool inWindow;
	public bool deletUnvisible=true;
	
	void Awake()
	{
		if(activateClickObj.collider)
		activateClickObj.collider.enabled=false;
	}
	
	void Start()
	{
		
		if(objToVisible != null)
		if(objToVisible.color.a >= 1f)
		{
			objToVisible.color = new Color(1f,1f,1f,0f);
		}
	}
	
	void OnMouseDown()
	{
		// Clicks are ignored while a window is open, unless this object belongs to that window.
		if(GameData.windowIsOpen && !inWindow)
		{
			return;
		}
		
		if(objToVisible != null)
		if(objToVisible.color.a <=1f)
		{
			if(objToUnVisible)
			{
				objToUnVisible.color = new Color(1f,1f,1f,0f);}
			if(objToVisible)
			{	objToVisible.color = new Color(1f,1f,1f,1f);}
			
			collider.enabled=false;
			
			if(activateClickObj.collider)
			activateClickObj.collider.enabled=true;
			
			if(deletUnvisible)
				Destroy(gameObject);
		}
	}
}
