/*
 * Slides a shared panel (TextPanel) and its label (Hint_Text) down to show a localized message and
 * back up to hide it. Clicking an instance, or calling VirtualMouseDown for AutoHint.textPanel,
 * opens the panel. The static panelIsClosed, closeNow and curentBtn fields are shared by every
 * instance, so opening one hides another. Each frame Update moves the panel toward the open or
 * closed height and runs an auto-close timer for the instance that opened it. If a different text
 * was asked for while the panel was open, Update waits until the panel is fully up, then re-wraps
 * the text and reopens.
 */
using UnityEngine;

public class ShowTextPanel : MonoBehaviour {

    public float speed = 50f;

    public float timeToMoveBack = 3f;

    public bool hintTextPanel;

    public static bool panelIsClosed = true;

    Transform panel;

    public static bool closeNow;

    private static bool nextText;

    
    float startPositionY;
    
    GameObject spriteFontObj;

    public string id_text_1;
    public string id_text_buf;

    string orig;

    string[] allWords;

    bool textArrayCreated;

    bool move;
    bool showNew;
    [HideInInspector]
    public static bool notShow;

    exSpriteFont font;
    
    void Start () 
    {

        spriteFontObj = GameObject.Find("Hint_Text");
        panel = GameObject.Find("TextPanel").transform;
        textPos = spriteFontObj.transform.position;
        panelPos = panel.position;
        // Stretches the panel to the screen width; after this only its y scale changes, with the
        // line count.
        panel.localScale = new Vector3(Camera.main.GetScreenWidth(), panel.localScale.y, panel.localScale.z);

        if (GameData.CurrentLang == "ru")
        {
            Language.SwitchLanguage(LanguageCode.RU);
        }

        if (GameData.CurrentLang == "en")
        {
            Language.SwitchLanguage(LanguageCode.EN);
        }

        font = spriteFontObj.GetComponent<exSpriteFont>();
        font.text = Language.Get(id_text_1);
        font.useMultiline = true;
        font.textAlign = exSpriteFont.TextAlign.Center;

        startPositionY = panel.position.y;

        bufStr = font.text;
	}

    Vector3 textPos;
    Vector3 panelPos;
    
    void Update()
    {

        if (closeNow)
        {
            panelIsClosed = true;
            closeNow = false;
        }

        if (panelIsClosed)
        {
            // The closed height is 385 plus twice the panel's y scale. The panel rises at a fixed
            // 100 units per second but lowers at speed. Each moving frame returns early, so the
            // timer and the text swap wait until motion ends.
            if (panel.position.y < 385f + panel.localScale.y *2f)
            {
                panel.Translate(Vector3.up * (Time.deltaTime * 100f));
                spriteFontObj.transform.Translate(Vector3.up * (Time.deltaTime * 100f));
                return;
            }
        }

        if (!panelIsClosed)
        {
            if (panel.position.y > 385f - panel.localScale.y *2f)
            {
                panel.Translate(Vector3.down * (Time.deltaTime * speed));
                spriteFontObj.transform.Translate(Vector3.down * (Time.deltaTime * speed));
                return;
            }
        }

        if (!panelIsClosed)
        {
            
            // Only the instance that opened the panel counts down. When the time runs out it
            // resets to 4 seconds, not to the inspector value.
            if (curentBtn == gameObject)
            {
                timeToMoveBack -= Time.deltaTime;
            }

            if (timeToMoveBack <= 0f)
            {
                timeToMoveBack = 4f;
                panelIsClosed = true;
                showNew = false;
                curentBtn = null;
            }
        }

        // showNew is set when another opener was clicked while the panel was open; the swap
        // happens only once the panel is fully up.
        if (panel.position.y >= 385f + panel.localScale.y *2f && showNew)
        {
            showNew = false;
            
            createTextArray();

            panelIsClosed = false;
            timeToMoveBack = 4f;
        }

        
    }

    /// <summary>
    /// Puts the shared panel and label back where Start found them.
    /// </summary>
    void OnDestroy()
    {
        if (panel)
        {
            panel.position = panelPos;
            spriteFontObj.transform.position = textPos;
        }
    }

   

    /// <summary>
    /// Greedy word wrap. A word joins the current line while the letters already on it plus its own
    /// length stay under 26, with spaces not counted; otherwise it starts a new line. Example:
    /// three 10-letter words give totals of 10, 20, then 30, which fails, so there are two lines
    /// and the y scale becomes 24.
    /// </summary>
    public void createTextArray()
    {
        int lineCount = 1;
        orig = Language.Get(id_text_1);
        allWords = orig.Split(' ');

        // The single space marks an empty result, so the first word replaces it instead of getting
        // a leading space.
        string tempStr =" ";
        int lineFilled = 0;
        foreach (string str in allWords)
        {
            if (lineFilled + str.Length < 26)
            {
                if (tempStr != " ")
                {
                    tempStr += (" " + str);
                }
                else
                {
                    tempStr = string.Empty;
                    tempStr += str;
                }
                lineFilled += str.Length;
            }
            else
            {
                lineFilled = str.Length;
                tempStr += ("\n" + str);
                lineCount++;
                
            }
        }
            
        // Only the first call moves the panel onto the text and raises it 10 units per line; later
        // calls only rescale it.
        if(!textArrayCreated)
        {
            panel.position = spriteFontObj.transform.position;
            panel.position = new Vector3(panel.position.x, panel.position.y + 10 * lineCount, panel.position.z);

            spriteFontObj.transform.position = new Vector3(panel.position.x, panel.position.y, panel.position.z -0.5f);
            textArrayCreated = true;

        }

        panel.transform.localScale = new Vector3(panel.transform.localScale.x, 12 * lineCount, panel.transform.localScale.z);
        bufStr = tempStr;
        font.text = tempStr;
    }

	public static void VirtualMouseDown()
	{
		AutoHint.textPanel.DoAction ();
	}

    /// <summary>
    /// Same steps as OnMouseDown but without the hintTextPanel check, so code can trigger
    /// AutoHint's instance directly.
    /// </summary>
    private void DoAction()
    {

        Debug.LogError(notShow + " ________>>>>>>>>>>>>>>> " + AutoHint.Ready);
        if (notShow)
        {
            return;
        }

        if (panel.position.y >= 385f + panel.localScale.y * 2f)
        {
            createTextArray();
        }

        move = true;
        // Clicking the same opener again, unless hintText is set, only restarts the 4-second
        // timer.
        if (curentBtn == gameObject && !hintText)
        {
            timeToMoveBack = 4f;
            return;
        }
        curentBtn = gameObject;
        // If another text is showing, the panel goes up first, and showNew makes Update reopen it
        // with this text.
        if (panelIsClosed)
        {
            
            panelIsClosed = false;
            timeToMoveBack = 4f;
        }
        else
        {
            showNew = true;
            panelIsClosed = true;
           
        }
    }

    private void OnMouseDown()
    {
       

         if (hintTextPanel)
        {
            return;
        }

        if (notShow)
        {
            return;
        }

        if (panel.position.y >= 385f + panel.localScale.y * 2f)
         {
             createTextArray();
         }

        move = true;
        if (curentBtn == gameObject && !hintText)
        {
            timeToMoveBack = 4f;
            return;
        }
        curentBtn = gameObject;
        if (panelIsClosed)
        {
            
            panelIsClosed = false;
            timeToMoveBack = 4f;
        }
        else
        {
            showNew = true;
            panelIsClosed = true;
           
        }
    }

    static GameObject curentBtn = null;
    public bool hintText;
    private string bufStr;
}
