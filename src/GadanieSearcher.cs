/*
 * Restores this object's saved X/Y position on start and saves it again when disabled, keyed by
 * object name plus player save key. Mouse enter and down let the parent Gadanie move it; exit and
 * up stop that.
 */
using UnityEngine;

public class GadanieSearcher : MonoBehaviour
{
	private Vector3 pos;
	private Gadanie parentScript;
	
	private void Start ()
	{
		float posx = PlayerPrefs.GetFloat(gameObject.name + "X" + GameData.PlayerSaveKey, -116.36f);
		float posy = PlayerPrefs.GetFloat(gameObject.name + "Y" + GameData.PlayerSaveKey, 38.18f);
		
		// A stored -0.1 on either axis leaves pos at its zero default, so the object moves to the
		// world origin.
		if (posx != -0.1f && posy != -0.1f)
			pos = new Vector3(posx, posy, transform.position.z);
			
		transform.position = pos;
		
		parentScript = transform.parent.GetComponent<Gadanie>();
	}
	
	private void OnDisable()
	{
		PlayerPrefs.SetFloat(gameObject.name + "X" + GameData.PlayerSaveKey, transform.position.x);
		PlayerPrefs.SetFloat(gameObject.name + "Y" + GameData.PlayerSaveKey, transform.position.y);
	}
	
	private void OnMouseEnter ()
	{
		parentScript.SwitchCanMove(true);
	}
	
	private void OnMouseExit ()
	{
		parentScript.SwitchCanMove(false);
	}
	
	private void OnMouseDown ()
	{
		parentScript.SwitchCanMove(true);
	}
	
	private void OnMouseUp ()
	{
		parentScript.SwitchCanMove(false);
	}
}
