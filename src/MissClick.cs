/*
 * Plays the "Sounds/misclick" clip from Resources when this object is clicked, ignoring clicks
 * while it still plays, and sets its volume to GameData.SfxVolume every frame.
 */
using UnityEngine;
using System.Collections;// missClick on mouse

public class MissClick : MonoBehaviour {
	static AudioClip sound;
	AudioSource aSource;
	
	void Start () 
	{
		sound = Resources.Load( "Sounds/misclick",typeof(AudioClip) ) as AudioClip;
		
		if( sound )
		{
			aSource = gameObject.AddComponent<AudioSource>();
			aSource.clip = sound;
			aSource.volume=GameData.SfxVolume;
		}
	}
	void Update()
	{
		MainMusic.UpdateVolume(GameData.SfxVolume,aSource);
	}
	void OnMouseDown ()
	{
		if( !aSource.isPlaying )
			aSource.Play();
	}
}
