/*
 * Awake sets isFullVersion from one of three sources. The first is a stored flag; the second is a
 * first line of the buildSettings text resource that contains "full" in any case; the third is the
 * purchase flag read by CheckBuy.
 */
using UnityEngine;
//получаем инфу о текущей версии игры

public class GetMainData : MonoBehaviour
{
    public static int fullVer;
    public static bool isFullVersion = false;

    void Awake()
    {
        fullVer = PlayerPrefs.GetInt("Full_Version_", 0);
        // Only a stored 1 skips the resource; a match stores 1, so later launches read the flag
        // instead.
        if (fullVer != 1) {
            string fileTxt = ((TextAsset)Resources.Load("buildSettings", typeof(TextAsset))).text;
            
            string[] arrayFileTxt = fileTxt.Split('\n');
            if (!isFullVersion)
                if (arrayFileTxt[0].ToLower().Contains("full"))
                { 
                    isFullVersion = true;
                    PlayerPrefs.SetInt ("Full_Version_", 1);
                }
                else
                    isFullVersion = false;
        } else isFullVersion = fullVer == 1 ? true : false;
		
		if (!isFullVersion && CheckBuy())
		{
			isFullVersion = true;
		}
    }

    private bool CheckBuy()
    {
	    if (PlayerPrefs.GetInt("IsFullVersionChecked", 0) == 1)
			return true;
		else
			return false;
	}
}
