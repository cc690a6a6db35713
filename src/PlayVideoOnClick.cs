/*
 * On Start, plays start_00.mp4 full screen with hidden controls, then loads the MainMenu scene
 * after ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class PlayVideoOnClick: MonoBehaviour {

	void Start() 
	{  
		StartCoroutine(PlayMovie());
	}
	
	
	protected IEnumerator PlayMovie()
	{
		string filePath = Path.Combine(Application.dataPath, "Resources/Video/start_00.ogv");
		
		Handheld.PlayFullScreenMovie("start_00.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		
		yield return new WaitForSeconds(10);
		
		Application.LoadLevel("MainMenu");
	}
}
