/*
 * A click loads `levelName` with the loading screen enabled, unless the hint window or another
 * window is open. It can optionally reset the active hog list first. With `showTexture` off, the
 * sprite is made fully transparent.
 */
using UnityEngine;

public class LoadSceneByName : MonoBehaviour {

    public string levelName = string.Empty;
    public bool showTexture;
    private exSprite sprite;
    public bool resetData;
    // Use this for initialization
    void Start()
    {
        if (!showTexture)
        {
            sprite = gameObject.GetComponent<exSprite>();
            sprite.color = new Color(0, 0, 0, 0);
        }
    }

    void OnMouseDown()
    {
        if (ShowHintWindow.hintWinOpen)
            return;
        if (!GameData.windowIsOpen) 
        {
            if (resetData)
            {
                // Resetting happens before the load is requested, so the new level sees the fresh
                // list.
                GameData.initActiveHogList();
            }

            ShowLoading.EnableLoadingScreen = true;
            Application.LoadLevel(levelName);
            GameData.LoadingNewLevel = true;
        }
    }
}
