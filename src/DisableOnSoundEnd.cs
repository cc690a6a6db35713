/*
 * Destroys its GameObject once the AudioSource clip has had time to play, or at once when there is
 * no source or clip.
 */
using UnityEngine;

public class DisableOnSoundEnd : MonoBehaviour {
	
	public AudioSource audio;
	
	void Start () {
		
		audio = gameObject.GetComponent<AudioSource>();
		
		if(audio && audio.clip)
		{
			Invoke("DestroyGameObject", audio.clip.length);
		}
		else
			Destroy(gameObject);
		
		
	}
	
	void DestroyGameObject()
	{
		Destroy(gameObject);
	}
}
