/*
 * Shows the create button and its companion objects only after a difficulty is chosen and a real
 * name is typed. Disabling this component hides them and clears both inputs.
 */
using UnityEngine;

public class EnableCreateUserButton : MonoBehaviour {

	public GameObject obj;

	public GameObject[] objs;

	bool reset;

	// Use this for initialization
	void Start () {
	
	
	}

	void OnDisable () {
		
		reset = false;
		
		SelectDifficult.Difficult = string.Empty;
		EnterName.UserNameText = "Enter your name";
		obj.SetActive(false);
		
		if(objs.Length > 0){
			for(int i = 0; i < objs.Length; i++){
				objs[i].SetActive(false);
			}
		}
	}

	void Update () {
	
		// reset makes the objects switch on once per enable; both the placeholder and an empty
		// string count as no name.
		if(!obj.activeInHierarchy && !reset && obj && 
		  SelectDifficult.Difficult != string.Empty && 
		  EnterName.UserNameText != "Enter your name" && EnterName.UserNameText != string.Empty){

				
			reset = true;

			obj.SetActive(true);
			
			if(objs.Length > 0){
				for(int i = 0; i < objs.Length; i++){
					objs[i].SetActive(true);
				}
			}
		}
	}
}
