/*
 * Sends clicks, numbered by this object's name, to the parent's Kassa.
 */
using UnityEngine;

public class KassaButton : MonoBehaviour {
	
	int numb;
	Kassa kas;
	
	void Start () {
		numb = int.Parse(name);
		kas = transform.parent.GetComponent<Kassa>();
	}
	
	void OnMouseDown () {
		kas.TouchButton(numb);
	}
}
