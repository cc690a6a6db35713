/*
 * Plays clip on this object's AudioSource at start and, if diactiveCam is set, disables and
 * removes the camera on the same object.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class PlayMusicOnLevelLoaded : MonoBehaviour
{
		public AudioClip clip;
		public bool diactiveCam=false;
		
		void Start()
		{
			gameObject.transform.audio.clip = clip;
        		gameObject.transform.audio.Play();
        		
        		if(diactiveCam)
        		{
				gameObject.camera.enabled=false;
				Destroy(gameObject.camera);
			}
		}
}
