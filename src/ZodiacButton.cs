using UnityEngine;

/// <summary>
/// On click, while pazl is active, turns the parent ZodiacCircle's pointer in the direction set by
/// whether the name contains "left2".
/// </summary>
public class ZodiacButton : MonoBehaviour {
	
	ZodiacCircle parentScript;
	bool left;
	public GameObject pazl;
	
	void Start () {
		left=name.Contains("left2");
		
		
		parentScript=transform.parent.GetComponent<ZodiacCircle>();
	}
	
	void OnMouseDown () {
		
		if(pazl && pazl.active) 
		    parentScript.RotatePointer(left);
		
		
	}
}
