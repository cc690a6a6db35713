/*
 * Shows and hides a loading screen when other scripts set the static flags; for example, SaveLoad
 * sets DisableLoadingScreen. Hiding waits 0.7 seconds, then turns the "GCamera" object back on,
 * and later show requests turn that camera off.
 */
using UnityEngine;

public class ShowLoading : MonoBehaviour{
	
	public static bool EnableLoadingScreen = false;
	public static bool DisableLoadingScreen = false;
	
	
	public GameObject screen;
	private GameObject gui_cam;
	
	bool firstLoad = true;
	
	
	void Start () {
		
	}
	
	void Update () {
		
		if(EnableLoadingScreen) {
			
			// gui_cam is only set by DisableLoading, so the first show skips switching it off.
			if(!firstLoad)
			LoadingMenu();
			EnableLoadingScreen = false;
				
			
			screen.SetActive(true);

		}
		if(DisableLoadingScreen) {
			DisableLoadingScreen = false;
			Invoke("DisableLoading", 0.7f);
			
		}
	}

	
	void LoadingMenu() {
		
		 gui_cam.SetActive(false);
	}
	
	void DisableLoading() {
		
		
		gui_cam = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("GCamera",typeof(GameObject));
		firstLoad = false;
		screen.SetActive(false);
		
		gui_cam.SetActive(true);
	}
	
}
