using UnityEngine;

/// <summary>
/// Shows a localized text, re-wrapped into lines at spaces.
/// </summary>
public class LoadFroGoogleDocs : MonoBehaviour {

    public string id_text_1;
    private string orig;
	// Use this for initialization
    private string[] allWords;
	void Start () {
        Language.SwitchLanguage(LanguageCode.RU);
        gameObject.GetComponent<exSpriteFont>().text = Language.Get(id_text_1);
        gameObject.GetComponent<exSpriteFont>().useMultiline = true;
        createArray();
	}
    void createArray()
    {
        orig = Language.Get(id_text_1);
        allWords = orig.Split(' ');
        string wrappedText = " ";
        int curentSmb = 0;
        foreach (string o in allWords) 
        {
            // A word that would push the count to 58 or more starts a new line and its count.
            // Separating spaces are not counted, so lines can exceed 58 characters.
            if (curentSmb + o.Length < 58)
            {
                if (wrappedText != " ")
                {
                    wrappedText += (" ") + o;
                }
                else
                {
                    wrappedText = string.Empty;
                    wrappedText += o;
                }
                curentSmb += o.Length;
            }
            else
            {
                curentSmb = o.Length;
                wrappedText += ("\n") + o;
            }
        }
        gameObject.GetComponent<exSpriteFont>().text = wrappedText;
    }
	// Update is called once per frame
	void Update () {
	}
}
