/*
 * Runs a splash sequence, then checks for the APK expansion (OBB) file before loading scene index
 * 1. Update takes two logos through fade-in, hold and fade-out, then fades the background in. Once
 * the background is opaque, StartLoad runs once. If the main OBB is already present, a coroutine
 * polls for its path and loads the scene. Otherwise a download button is revealed, and clicking it
 * requests the Google Play fetch and starts the same polling coroutine. Flags on the component
 * make the scene load happen at most once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ex2D;

// This is an example how to implement the APK Expansion Files download
// through the Google Play servers

public class DownloadObbExample : MonoBehaviour
{
    // My variables
    string nextScene = "MainMenuProfiles";

    // Reference manager
    private string expPath, logtxt;
    private bool alreadyLogged, downloadStarted;
    public exSprite backgroundEx;
    public exSprite dalvetraLogoEx;
    public exSprite garvoNexLogoEx;
    public exSpriteFont outputText;

    public exSpriteFont btnText;

    string DebugStr = string.Empty;

    /// <summary>
    /// Stage of each logo: 0 fading in, 1 fading out, 2 finished; Update moves through them in
    /// order.
    /// </summary>
    private int dalvetra;
    private int garvonex;
    private int loadData;

    private float alpha;

    private exSprite btnSprite;

    private bool startLoad;

    bool alaw;
    bool rin;

    bool loadOnEditor = true;

    // Use this for initialization
    void Start()
    {
        // This object doubles as the download button, so it starts hidden and unclickable until
        // StartLoad finds no main OBB.
        collider.enabled = false;
        btnSprite = GetComponent<exSprite>();
        btnSprite.color = new Color(1, 1, 1, 0);
        print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<____________________________ 1 ");
        print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<____________________________  2 ");
    }

    void FadeUpDalvetra()
    {
        // Alpha changes by deltaTime each frame, so each full fade takes about one second.
        dalvetraLogoEx.color = new Color(1, 1, 1, dalvetraLogoEx.color.a + Time.deltaTime * 1f);

        // This stays true on later frames while dalvetra is still 0, so an Invoke is queued each
        // frame; every one of those calls just sets dalvetra to 1.
        if (dalvetraLogoEx.color.a >= 1)
        {           
            Invoke("AddOneDalvetra", 0.5f);
        }
    }
    void AddOneDalvetra()
    {
        dalvetra = 1;
    }
    void FadeDownDalvetra()
    {
        dalvetraLogoEx.color = new Color(1, 1, 1, dalvetraLogoEx.color.a - Time.deltaTime * 1f);

        if (dalvetraLogoEx.color.a <= 0)
        {
            dalvetra = 2;
        }
    }
    //====================================================================================
    void FadeUpGarvonex()
    {
        garvoNexLogoEx.color = new Color(1, 1, 1, garvoNexLogoEx.color.a + Time.deltaTime * 1f);

        if (garvoNexLogoEx.color.a >= 1)
        {
            Invoke("AddOneGarvonex", 0.5f);
        }
    }
    void AddOneGarvonex()
    {
        garvonex = 1;
    }
    void FadeDownGarvonex()
    {
        garvoNexLogoEx.color = new Color(1, 1, 1, garvoNexLogoEx.color.a - Time.deltaTime * 1f);

        if (garvoNexLogoEx.color.a <= 0)
        {
            garvonex = 2;
        }
    }
    //=====================================================================================
    void FadeUpBack()
    {
        if (backgroundEx.color.a < 1)
        {
            backgroundEx.color = new Color(1, 1, 1, backgroundEx.color.a + Time.deltaTime * 1f);
        }
        else
        {
            // startLoad lets StartLoad run only on the first frame the background is opaque.
            if (!startLoad)
            {
                startLoad = true;
                print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<____________________________ 3");
                StartLoad();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Stages run strictly in order: Dalvetra in, Dalvetra out, Garvonex in, Garvonex out, then
        // the background fade on every later frame.
        if (garvonex != 2)
        {
            if (dalvetra == 0)
            {
                FadeUpDalvetra();
            }
            else if (dalvetra == 1)
            {
                FadeDownDalvetra();
            }
            else if (garvonex == 0)
            {
                FadeUpGarvonex();
            }
            else if (garvonex == 1)
            {
                FadeDownGarvonex();
            }
        }
        else
        {
            FadeUpBack();
        }
    }

    void OnMouseDown()
    {
        print("Start load data");
        LoadData();
    }

    void StartLoad()
    {
        if (startLoad)
        {

            expPath = GooglePlayDownloader.GetExpansionFilePath();

            // A null path ends the flow here with a message, and the button stays hidden.
            if (expPath == null)
            {
                outputText.text = "External storage is not available!";
                print("External storage is not available!");
            }
            else
            {
                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

                // alreadyLogged makes sure this path starts the polling coroutine at most once.
                if (!alreadyLogged)
                {
                    alreadyLogged = true;
                    if (mainPath != null)
                        StartCoroutine(loadLevel());
                }
                // With no main OBB, the button is made visible and clickable so the player can
                // start the download.
                if (mainPath == null)
                {
                    print("The game needs to download 200MB of game content. It's recommanded to use WIFI connexion.");
                    collider.enabled = true;
                    btnSprite.color = new Color(1, 1, 1, 1);
                    btnText.botColor = new Color(1, 1, 1, 1);
                    btnText.topColor = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Requests the OBB download, then starts loadLevel, which polls until the main OBB path
    /// appears.
    /// </summary>
    void LoadData()
    {
        GooglePlayDownloader.FetchOBB();
        StartCoroutine(loadLevel());
    }

    protected IEnumerator loadLevel_f()
    {
        // wait for the OBB to be downloaded
        string mainPath;
        // Polls every half second. It then loads the main OBB through WWW with version 0 and opens
        // scene index 1 only if no error was reported.
        do
        {
            yield return new WaitForSeconds(.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            print ("waiting mainPath "+mainPath);
        } while (mainPath == null);

        // only start the download once - not every frame
        if (!downloadStarted)
        {
            downloadStarted = true;
            string uri = "file://" + mainPath;
            print("downloading " + uri);

            WWW www = WWW.LoadFromCacheOrDownload(uri, 0);

            yield return www;
            if (www.error != null)
            {
                print("wwww error " + www.error);
            }
            else
            {
                Application.LoadLevel(1);
            }
        }
    }

    protected IEnumerator loadLevel()
    {
        print("------------------------ Try load");
        // wait for the OBB to be downloaded
        string mainPath;
        do
        {
            // The tiny wait means the path is checked about once per frame.
            yield return new WaitForSeconds(.001f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
        } while (mainPath == null);

        

        // only start the download once - not every frame
        if (!downloadStarted)
        {
            // The flag is set first, so if several clicks started several coroutines, only the
            // first to reach this point loads the scene.
            downloadStarted = true;
            print("4 ------------------------ GooglePlayDownloader.FetchOBB()");
            LoadCurrentLevel();
        }

        print("5 ------------------------ GooglePlayDownloader.FetchOBB()");
    }

    void LoadCurrentLevel()
    {
        print("Before load");
        Application.LoadLevel(1);
    }
}
