/*
 * Plays a full-screen .mp4 named by Name when its object is enabled or clicked, and records per
 * profile that it was played. The played flag is keyed by the object name and
 * GameData.PlayerSaveKey. Awake uses it to remove play-once videos this profile has already seen.
 * Each enabled input-mode flag issues its own play call with that control mode.
 */
using UnityEngine;

public class PlayAndroidVideo : MonoBehaviour {

	public string Name;
	public bool onClick;
	public bool InputModeFull;
	public bool InputModeCanselOnInput;
	public bool InputModeHide = true;
	public bool onEnable = true;
	public bool PlayOnce;
	public static bool videoIsPlaying = false;

	FullScreenMovieControlMode mode;
	int play = 0;

	void Awake () {

		// Only start_00 switches to a Russian file, by appending _ru.
		if(GameData.CurrentLang == "ru" && Name == "start_00"){
			Name = "start_00_ru";
		}
		
		// The key uses the GameObject name, not Name, so renaming the object makes the video count
		// as unseen.
		play = PlayerPrefs.GetInt("video_" + this.name + "_paleyed_profile: " + GameData.PlayerSaveKey, 0);

		if(PlayOnce && play == 1){
			// A play-once video already seen by this profile does not play on enable; Destroy
			// removes its object only at the end of the frame.
			onEnable = false;
			Destroy(this.gameObject);
		}
		
	}

	void OnEnable () {
		
		// onEnable defaults to true, so the video plays whenever the object becomes active unless
		// Awake cleared it.
		if(onEnable){
			
			videoIsPlaying = true;
			
			if(InputModeCanselOnInput){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
			}
			
			if(InputModeFull){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.Fill);
			}
			
			// InputModeHide defaults to true; when other mode flags are also set, one play call is
			// made per set flag.
			if(InputModeHide){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
			}
			
			// Marked as played after the calls, so on the next Awake a PlayOnce copy destroys
			// itself.
			PlayerPrefs.SetInt("video_" + this.name + "_paleyed_profile: " + GameData.PlayerSaveKey, 1);
		}
	}
	
	void OnMouseDown () {

		if(onClick){
			
			videoIsPlaying = true;
			
			if(InputModeCanselOnInput){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
			}
			
			if(InputModeFull){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.Fill);
			}
			
			if(InputModeHide){
				Handheld.PlayFullScreenMovie(Name + ".mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
			}

			PlayerPrefs.SetInt("video_" + this.name + "_paleyed_profile: " + GameData.PlayerSaveKey, 1);
		}
	}
}
