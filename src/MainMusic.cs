/*
 * Keeps one persistent music player, the object named "@Music", and cross-fades between mainSound
 * and inHouseSound when the static PlayInHouse flag changes. When PlayInHouse and the clip now
 * playing disagree, a fade down starts. StopPlaying lowers the volume each frame until it reaches
 * zero, then StartPlaying swaps the clip and raises the volume back to GameData.SoundVolume. Other
 * scripts also use UpdateVolume to follow volume settings.
 */
using UnityEngine;

public class MainMusic : MonoBehaviour {

	public static bool PlayInHouse = false;
	private bool inHouse = false;

	public bool DestroyOnLoad = false;
	public AudioClip mainSound;
	public AudioClip inHouseSound;
	
	
	public bool startFadeDown=false;
	bool startFadeUp=false;
	public float soundFadeSpeed = 1.0f;
	
	
	float currentVolume=1.0f;
	
	string nowPlaying = string.Empty;
	
	                   
	bool isEnabled=false;
	
	void Start () {
			// A second copy destroys its own object when "@Music" already carries another
			// MainMusic; isEnabled then stops the rest of Start and Update.
			if (GameObject.Find ("@Music")) 
			{
				MainMusic mainMusicScript = GameObject.Find("@Music").GetComponent<MainMusic> ();
				if (mainMusicScript != this) 
				{
					Destroy (gameObject);
						isEnabled=true;
				}
			}
		if(isEnabled)
			return;
			if(!DestroyOnLoad) 
			{
				DontDestroyOnLoad (this);
			}
		
		
		
		
		gameObject.transform.audio.clip = mainSound;
       
        gameObject.transform.audio.loop = true;
			nowPlaying = mainSound.name;
		    gameObject.transform.audio.Play();
		
		gameObject.transform.audio.volume=GameData.SoundVolume;
	}
	
	public static void UpdateVolume(float vol,AudioSource audio)
	{
		
		if(audio.volume != vol || vol <= 0.1)
			audio.volume= vol;
		
			
	}
	void Update()
	{
		
		UpdateVolume(GameData.SoundVolume,gameObject.transform.audio);
		

		
		
			if(isEnabled)
			return;
		
		
		if(!PlayInHouse && nowPlaying!=mainSound.name)
		{
			startFadeDown = true;
		}
			
		if(PlayInHouse && nowPlaying!=inHouseSound.name)
		{
			startFadeDown = true;
		}
			
		
		if(startFadeDown)
		{
			StopPlaying();
		}
		
		if(startFadeUp)
		{
			StartPlaying();
		}
			
	}
	        
	        
	void StopPlaying()
	{
		if (currentVolume > 0.0f)
		{
			// Example: with soundFadeSpeed 1 at 60 frames per second, the volume falls by about
			// 0.017 a frame and goes from 1 to zero in about one second.
			gameObject.transform.audio.volume = currentVolume -= soundFadeSpeed*Time.deltaTime;				
					
		}
		else
		{
			currentVolume = 0.0f;
			gameObject.transform.audio.Stop();
			startFadeDown = false;
			startFadeUp=true;
		}	
	}
	void StartPlaying()
	{
		
		if(!audio.isPlaying)
		{
			if(nowPlaying==mainSound.name)
			{
				gameObject.transform.audio.clip = inHouseSound;
				nowPlaying=inHouseSound.name;
			}
			else
			{
				gameObject.transform.audio.clip = mainSound;
				nowPlaying=mainSound.name;
			}
			
			gameObject.transform.audio.Play ();
		}
			
		
		
		if(currentVolume < GameData.SoundVolume)
		{
			audio.volume = currentVolume += soundFadeSpeed*Time.deltaTime;
		}
		else
		{
			startFadeUp=false;
		}
		
	}
}
