/*
 * Clears the shared GameData.windowIsOpen flag when this object first starts and on every later
 * enable.
 */
using UnityEngine;

public class OnEnableHOG : MonoBehaviour {
	void Start(){
		GameData.windowIsOpen = false;
	}
	void OnEnable(){
		GameData.windowIsOpen = false;
	}
}
