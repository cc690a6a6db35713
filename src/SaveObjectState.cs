/*
 * Saves and restores one object's sprite alpha, collider state and animation frame in PlayerPrefs,
 * keyed by the object's name and the player key, so objects with the same name share entries.
 * OnEnable loads the values, and OnDisable or SaveNow writes them. A static counter tracks enabled
 * instances that have not saved yet. The save that brings it to zero or below clears
 * GameData.LoadingNewLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveObjectState : MonoBehaviour
{
    public bool boxCollider = true;
    public bool saved = false;
    public float Alpha = 0;

    static Dictionary<string, int> al;
	static int counter = 0;
	void OnEnable ()
	{
		saved = false;
		counter++;
		LoadProperties ();
    }

	public void SaveNow ()
	{
		SaveProperties ();
		saved = true;
	}
	
	void LoadProperties ()
	{
		string collState = "disable";
		// The stored collider state defaults to the collider's current enabled flag, so an object
		// that was never saved keeps its state. With no collider, the state is ignored.
		if (gameObject.collider)
		{
			if (!gameObject.collider.enabled)
				collState = PlayerPrefs.GetString ("colider_" + name + "_" + GameData.PlayerSaveKey, "disable");
			else
				collState = PlayerPrefs.GetString ("colider_" + name + "_" + GameData.PlayerSaveKey, "enable");
		}
		
		exSprite spr = gameObject.GetComponent<exSprite>();
		
		
		
		if (spr)
		{
			// Alpha likewise defaults to the sprite's current value when no key exists.
			float alpha = PlayerPrefs.GetFloat ("alpha_" + name + "_" + GameData.PlayerSaveKey, spr.color.a);
			
			spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, alpha);
		}
		
		if (collState == "disable" && gameObject.collider)
		{
			gameObject.collider.enabled = false;
            boxCollider = false;
		}
		else if (gameObject.collider)
		{
			gameObject.collider.enabled = true;
            boxCollider = true;
		}
		
		int frameIndex = PlayerPrefs.GetInt ("animationFrame_" + name + "_" + GameData.PlayerSaveKey, 0);
		int isPLaying = PlayerPrefs.GetInt ("animationPlaying_" + name + "_" + GameData.PlayerSaveKey, 0);
		
		exSpriteAnimation anim = gameObject.GetComponent<exSpriteAnimation>();
		
		// A stored frame of 0, which is also the default, applies nothing. For a higher frame the
		// component is disabled before the jump and resumes only if it was saved as playing.
		if (anim && frameIndex > 0)
		{
            anim.enabled = false;
            anim.SetFrame(gameObject.GetComponent<exSpriteAnimation>().name, frameIndex);
		
			if (isPLaying == 1)
			{
			    anim.PlayDefault ();
			}
		}
		
		if (frameIndex > 0)
			gameObject.GetComponent<exSpriteAnimation>().SetFrame(gameObject.GetComponent<exSpriteAnimation>().defaultAnimation.name, frameIndex);
	}
	
	public void SaveProperties ()
	{
		Component[] comps = GetComponents <Component>();
		
		for (int i = 0; i < comps.Length; i++)
		{
			if (comps[i])
			{
				// Only exSprite, exSpriteAnimation and BoxCollider components are saved, matched
				// by exact type name, so subclasses and other collider types are skipped.
				switch(comps[i].GetType().Name)
				{
					case "exSprite":
						{
							PlayerPrefs.SetFloat ("alpha_" + name + "_" + GameData.PlayerSaveKey, ((exSprite)comps[i]).color.a);
						}
						break;
					case "exSpriteAnimation":
						{
							exSpriteAnimation current = (exSpriteAnimation)comps[i];
							// A frame of 0 is never written, so an earlier stored frame stays
							// until a later nonzero frame overwrites it.
							if (current.GetCurFrameIndex() > 0)
							{
								int currentFrame = current.GetCurFrameIndex();
								
								if (currentFrame != -1)
									PlayerPrefs.SetInt ("animationFrame_" + name + "_" + GameData.PlayerSaveKey, currentFrame);
							}
							
							if (current.IsPlaying(string.Empty))
								PlayerPrefs.SetInt ("animationPlaying_" + name + "_" + GameData.PlayerSaveKey, 1);
							else
								PlayerPrefs.SetInt ("animationPlaying_" + name + "_" + GameData.PlayerSaveKey, 0);
						}
					break;
						
					case "BoxCollider":
							if (((BoxCollider)comps[i]).enabled)
								PlayerPrefs.SetString ("colider_" + name  + "_" + GameData.PlayerSaveKey, "enable");
							else
								PlayerPrefs.SetString ("colider_" + name + "_" + GameData.PlayerSaveKey, "disable");
						break;
				}
				
			}
		}
		
		// An instance counts down once, at its first save since it was enabled.
		if (!saved)
			counter--;
		if (GameData.LoadingNewLevel && counter <= 0)
			GameData.LoadingNewLevel = false;
	}
	
	void OnDisable ()
	{
		SaveProperties();
	}
	
	void OnDestroy ()
	{
		if (GameData.LoadingNewLevel)
		{
		
		}
		
	}
}
