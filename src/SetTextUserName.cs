/*
 * Shows the current profile name on a sprite font and rewrites it whenever
 * GameData.CurrentProfileName changes.
 */
using UnityEngine;

public class SetTextUserName : MonoBehaviour {

	private exSpriteFont font;
	
	private void Start () {
		font = gameObject.GetComponent<exSpriteFont>();
		font.text = GameData.CurrentProfileName;
	}
	
	private void Update () {
		if(font.text != GameData.CurrentProfileName && font.text != GameData.CurrentProfileName) {
			// A Guest or empty-profile name is shown as the Russian word for guest when the
			// language is ru; otherwise the name is shown unchanged.
			if( GameData.CurrentProfileName == "Guest" || GameData.CurrentProfileName == Language.Get("EmptyProfileText")) {
				if(GameData.CurrentLang == "ru")
					font.text = "Гость";
				else
					font.text = GameData.CurrentProfileName;
			} else
				font.text = GameData.CurrentProfileName;
			
			return;
		}
		if(GameData.CurrentProfileName == string.Empty  || GameData.CurrentProfileName == Language.Get("EmptyProfileText")) {
			if( GameData.CurrentProfileName == "Guest" ) {
				if(GameData.CurrentLang == "ru")
						font.text = "Гость";
					else
						font.text = GameData.CurrentProfileName;
			}
		}
	}
}
