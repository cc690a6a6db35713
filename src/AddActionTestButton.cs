/*
 * Draws two small buttons each GUI pass: "Add" restarts every animation in anim through
 * PlayDefault, and "cUR" reads the current hint action preference stored under the player save
 * key.
 */
using UnityEngine;

public class AddActionTestButton : MonoBehaviour
{
	public exSpriteAnimation[] anim;
	public string hintActionIndex = string.Empty;

	public string CurrentHintAction_ = string.Empty;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (10, 10, 30, 30), "Add")){
			for(int i = 0; i < anim.Length; i++)
				anim[i].PlayDefault();
			}
		if (GUI.Button (new Rect (40, 10, 30, 30), "cUR")){
			PlayerPrefs.GetString("CurrentHintAction_" + GameData.PlayerSaveKey, CurrentHintAction_);}
	}
}
