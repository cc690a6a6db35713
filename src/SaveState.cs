/*
 * Defines a MonoBehaviour whose Start and Update run no code.
 */
using UnityEngine;

public class SaveState : MonoBehaviour { 
	
	
	void Start () {
		
		
		
		
	}
	
	void Update () {
		
		}
	}
