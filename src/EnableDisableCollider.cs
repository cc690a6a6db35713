/*
 * Turns the colliders of the objects named in Colliders on or off, following enable, on a click or
 * AutoEx seconds after Start, then removes the script so it acts once.
 */
using UnityEngine;

public class EnableDisableCollider : MonoBehaviour {
	
	
	public string[] Colliders;
	public bool enable;
	public float AutoEx=-1;
	
	void ActivateCollider(bool activate)
	{
		 
		 for(int i=0;i<Colliders.Length;i++)
		 {
		 	GameObject g;
			g= GameObject.Find(Colliders[i]);
			g.collider.enabled=activate;
		 }
	}
	
	void Start()
	{
	
	
	
			if(AutoEx!=-1)
			{
			
				Invoke("SetActiv",AutoEx);
				}
	}
	void OnMouseDown () 
	{
		SetActiv();
	}
	
	void SetActiv()
	{
		if(enable)
		ActivateCollider(true)
;	
		else ActivateCollider(false)
;	
		
		Destroy(this);

	}

		 
}
