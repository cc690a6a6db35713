/*
 * Fills this object's sprite-font text from the Language table by id_text_1, after switching
 * Language to match GameData.CurrentLang. A nonzero charsCount sends the text through
 * GlobalTextFormating.createTextArray instead.
 */
using UnityEngine;

public class SetTextID : MonoBehaviour {

	public string id_text_1;

	public exSpriteFont font;
	public int charsCount;

	void Start () {

		if(GameData.CurrentLang == "ru"){
			Language.SwitchLanguage(LanguageCode.RU);
		}
		if(GameData.CurrentLang == "en"){
			Language.SwitchLanguage(LanguageCode.EN);
		}

		font = this.gameObject.GetComponent<exSpriteFont>();
		if(charsCount != 0){
			font.text = GlobalTextFormating.createTextArray(id_text_1, charsCount);
		}
		else{
			font.text = Language.Get(id_text_1);
		}
	}

	void OnEnable () {

		// font is set only in Start, so the first enable, which comes before Start, returns here;
		// later enables refresh the text.
		if(!font){
			return;
		}

		if(charsCount != 0){
			font.text = GlobalTextFormating.createTextArray(id_text_1, charsCount);
		}
		else if(font){
			font.text = Language.Get(id_text_1);
		}
	}
}
