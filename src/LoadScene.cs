/*
 * A click switches between the HUD and hidden-object GUI roots and swaps the two cameras. The
 * assigned delete objects are destroyed first, even while a window is open. `Update` can also fade
 * the screen to black and load `levelName`.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
    public float fadeSpeed = 0.01f;
    public string levelName = string.Empty;
	private exSprite fadeObject;
    private bool startFade;
    private float alpha;
    public bool hideObj = true;
    public bool loadPrefab;
    public Transform scene;
    public Transform hud;

    public GameObject enableCam;
    public GameObject disaibleCam;
    public bool toHOG;
    /// <summary>
    /// Static, so all instances share these roots; each `Start` looks them up again.
    /// </summary>
    private static GameObject hogGui;
    private static GameObject inGameGui;
	public GameObject deleteObject;
	public GameObject deleteObject2;
	// Use this for initialization
	void Start ()
	{
        fadeObject = GameObject.Find("FadeObject").GetComponent<exSprite>();
        // The hidden-object GUI is the first child of GUI_H and is hidden on start.
        hogGui = GameObject.Find("GUI_H").transform.GetChild(0).gameObject;
        inGameGui = GameObject.Find("HUD InGame");
        if(hogGui!=null)
    		hogGui.SetActive(false);		
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (startFade)
        {
            // `fadeSpeed` is added per frame, not per second. At 0.01 the fade takes 100 frames
            // before the level loads.
            fadeObject.color = new Color(0, 0, 0, alpha += fadeSpeed);
        }
        if (alpha >= 1 && startFade)
        {
            Application.LoadLevel(levelName);
        }
	}
    void OnMouseDown()
    {
		// These deletions happen before the open-window check, so they run on every click.
		if(deleteObject)
			Destroy(deleteObject);
		if(deleteObject2)
			Destroy(deleteObject2);
        if (GameData.windowIsOpen)
            return;
        if (toHOG)
        {
            inGameGui.SetActive(false);
            hogGui.SetActive(true);
        }
        else
        {
            inGameGui.SetActive(true);
            hogGui.SetActive(false);
        }

        disaibleCam.SetActive(false);
        enableCam.SetActive(true);
    }
}
