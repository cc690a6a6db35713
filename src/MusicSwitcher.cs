/*
 * Sets MainMusic.PlayInHouse from inHouse at start unless a window is open.
 */
using UnityEngine;

public class MusicSwitcher : MonoBehaviour {
	
	public bool inHouse = false;
	
	void Start () {
		if(!GameData.windowIsOpen)
		{
			
		
		
		MainMusic.PlayInHouse = inHouse;
		}
	}
}
