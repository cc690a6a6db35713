/*
 * Points the player toward the prefab that holds the next hint step, using the HintMap text
 * resource that Start loads. Each line is "prefab object [object]". SearchNextPrefab marks the
 * first named object it finds in the scene through HintFromFile.Hint, and marks GetBackHint
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintMap : MonoBehaviour
{
    /// <summary>
    /// Read from the same counter that HintFromFile.CheckStatus uses for recorded steps.
    /// </summary>
    public static int FoundItemsCount;

    /// <summary>
    /// Null until Start runs, and SearchNextPrefab needs it loaded.
    /// </summary>
    static List<string> hintPrefabNames = null;
	// Use this for initialization
	void Start () 
	{
        FoundItemsCount = PlayerPrefs.GetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, 0);
        hintPrefabNames = new List<string>();
        string levelInfoStr = ((TextAsset)Resources.Load("HintFiles/HintMap", typeof(TextAsset))).text;
        string[] splitStr = levelInfoStr.Split('\n');
        foreach (string str in splitStr)
        {
            if (str != string.Empty)
            {
                hintPrefabNames.Add(str);
            }
        }

	}

    /// <summary>
    /// Setting i to Count ends the loop at the first hit. With three fields, the last one (which
    /// may end in '\r') is tried whole, then trimmed, then the middle field. With two fields, the
    /// trimmed form is tried first: for "a b\r", Find("b") runs before Find("b\r"). A matching line
    /// with one field throws.
    /// </summary>
    public static void SearchNextPrefab(string prefabName)
    {
        bool found = false;
        for (int i = 0; i < hintPrefabNames.Count; i++)
        {
            string[] splitStr = hintPrefabNames[i].Split(' ');
            string prefName = splitStr[0];
            if (prefabName == prefName)
            {
                if (splitStr.Length == 3)
                {
                    GameObject go = GameObject.Find(splitStr[2]);
                    if (!go)
                    {
                        go = GameObject.Find(splitStr[2].Remove(splitStr[2].Length - 1));
                    }
                    if (go)
                    {
                        HintFromFile.Hint(go);
                        i = hintPrefabNames.Count;
                        found = true;
                    }
                    else
                    {
                        go = GameObject.Find(splitStr[1]);
                        if (!go)
                        {
                            go = GameObject.Find(splitStr[1].Remove(splitStr[1].Length - 1));
                        }
                        if (go)
                        {
                            HintFromFile.Hint(go);
                            i = hintPrefabNames.Count;
                            found = true;
                        }
                    }
                }
                else
                {
                    GameObject go = GameObject.Find(splitStr[1].Remove(splitStr[1].Length - 1));
                    if (!go)
                    {
                        go = GameObject.Find(splitStr[1]);
                    }
                    if (go)
                    {
                        HintFromFile.Hint(go);
                        i = hintPrefabNames.Count;
                        found = true;
                    }
                }
            }
        }
        
        if (!found)
        {
            GameObject go = GameObject.Find("GetBackHint");
            HintFromFile.Hint(go);
        }
    }
}
