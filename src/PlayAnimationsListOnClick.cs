using UnityEngine;

/// <summary>
/// A click turns on enableObjectOnClick and plays the optional click sound. After
/// timeToPlayAnimation seconds it destroys that object, plays the second sound and starts the
/// default clip of each listed animation. Without enableObjectOnClick the click does nothing. Both
/// sounds share one AudioSource, so the second clip replaces the first if it is still playing.
/// </summary>
public class PlayAnimationsListOnClick : MonoBehaviour {

	public GameObject enableObjectOnClick;
	public float timeToPlayAnimation = 1.0f;
	public AudioClip playSoundOnClick;
	
	public AudioClip playSoundOnAnimationPlay;
	public exSpriteAnimation[] Animations;
	
	AudioSource audio;
	
	void OnMouseDown()
	{
		if (enableObjectOnClick)
		{
			enableObjectOnClick.SetActive(true);
			if (playSoundOnClick)
				PlaySound(playSoundOnClick);
			Invoke ("PlayAnimations", timeToPlayAnimation);
		}
	}
	
	void PlaySound(AudioClip audioClip)
	{
		
		// One AudioSource is added at the first call and reused after.
		if (!gameObject.GetComponent<AudioSource>())
			gameObject.AddComponent<AudioSource>();
		audio = gameObject.GetComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.clip = audioClip;
		audio.volume = GameData.SfxVolume;
		audio.loop = false;
		audio.Play();
	}
	
	
	void PlayAnimations()
	{
		Destroy (enableObjectOnClick);
		
		if (playSoundOnAnimationPlay)
			PlaySound(playSoundOnAnimationPlay);
			
		if (Animations.Length > 0)
		{
			for (int i = 0; i < Animations.Length; i++)
			{
				Animations[i].PlayDefault();
			}
		}
	}
}
