/*
 * Enables this object's collider when it is clicked while the object named by ActivatorObj is
 * attached, then clears that attachment.
 */
using UnityEngine;

public class ActivateObjOnDragObjFromBag : MonoBehaviour
{

	public GameObject ActivatorObj;
	
	void Start(){}

	void Update(){}
	
	void OnMouseDown () {
		if (ActivatorObj != null && GameData.atachedObject == ActivatorObj.name)
		{
			this.collider.enabled = true;
			GameData.atachedObject = string.Empty;
		}
	}

}
