/*
 * Lets the player type a profile name on the touch keyboard and mirrors it into a sprite-font
 * label. The name lives in the static UserNameText, which other classes read, and starts as the
 * placeholder. OnMouseDown opens the keyboard. Update then checks each frame for cancel, accepts
 * or rejects the typed text and refreshes the label.
 */
using UnityEngine;

public class EnterName : MonoBehaviour {

	private TouchScreenKeyboard keyboard;
	public static string UserNameText = "Enter your name";
	public static string NewUserNameText = "Enter your name";
	public bool rename;

	public exSpriteFont userNameFont;

	public bool CreateNow;

	void ResetData () {

		if(GameData.CurrentLang == "ru"){
			userNameFont.text = "Игрок";
		}
		else{
			userNameFont.text = "Player";
		}
		
		UserNameText = string.Empty;
		
		// keyboard is set only by OnMouseDown, so this needs the keyboard to have been opened
		// first.
		keyboard.text = string.Empty;
	}

	private bool keyboardOpened;

	void Update () {

				if(keyboard != null && keyboard.wasCanceled && keyboardOpened){
					keyboardOpened = false;
				
					if(userNameFont){
						if(UserNameText == string.Empty || UserNameText == " "){
							userNameFont.text = "Enter your name";
						}
						else{
							userNameFont.text = UserNameText;
						}
					}
				}
        
				// An empty or single-space name is replaced at once by the localized default
				// player name, so it does not stay empty past this frame.
				if(userNameFont){
					if(UserNameText == string.Empty || UserNameText == " "){
						
						if(GameData.CurrentLang == "ru"){
							UserNameText = "Игрок";
						}
						else{
							UserNameText = "Player";
						}
						
						userNameFont.text = UserNameText;
					}
					else if(UserNameText != "Enter your name"){
						userNameFont.text = UserNameText;
					}
				}

				if(keyboard != null && !keyboard.wasCanceled && keyboardOpened) {
					
					//если для установки нового имени была пробелы - не провести имя
					if(keyboard.text.Length > 0 && keyboard.text[keyboard.text.Length - 1] == ' '){

						if(UserNameText == "Enter your name"){
							keyboard.text = UserNameText;
						}

						if(UserNameText != "Enter your name"){
							keyboard.text = UserNameText;
						}
						else{
							keyboard.text = UserNameText = string.Empty;
						}
					}
					else{
						
						//default name limit == 10
						if(keyboard.text.Length < 11){
	
							UserNameText = keyboard.text;
						}
						//set oldName on active name
						else{
							if(UserNameText == "Enter your name"){
								keyboard.text = UserNameText = string.Empty;
							}
							keyboard.text = UserNameText;
						}
					}
				}
	}

	void OnMouseDown () {

		keyboardOpened = true;
			keyboard = TouchScreenKeyboard.Open(UserNameText);
	}
}
