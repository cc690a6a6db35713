/*
 * Holds a sprite-font label together with a Transform; it has no behaviour.
 */
using UnityEngine;

public class ProfileData 
{
	public exSpriteFont text;
	public Transform objTransform { get; set; }
}
