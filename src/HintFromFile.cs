/*
 * Follows a per-act text script of hint steps. The saved CurrentHintAction value "act.index"
 * selects a line, and steps already recorded as done are skipped by advancing the saved index.
 * Each line names a prefab and objects. If the player is in that prefab, the pair object, the act
 * object's activator or the act object itself is marked. Otherwise HintMap is asked to point
 * toward the prefab. emptyHint stays true unless the player was redirected, and AutoHint uses it
 * to decide whether to empty the gauge.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintFromFile : MonoBehaviour
{
    private int ActIndex = 1;
    public static Transform hogParticle;
    private static List<string> hintObjectsNames;
    private List<string> usedObjectsNames;
    private int currentHintIndex;
    private int checkIndex;
    private bool abort;
    public static bool emptyHint = true;
    private static int currentAct;
    /// <summary>
    /// Shared by CheckStatus and its recursive calls. -1 signals that the deepest call has already
    /// issued the hint.
    /// </summary>
    static int newIndex = -1;

    /// <summary>
    /// Reads the act before the dot (default "0.0", which gives the Tutorial file) and stores it in
    /// currentAct. Acts outside 0..4 give an empty path, and text that is not a number before the
    /// dot makes Convert.ToInt32 throw.
    /// </summary>
    static string GetCurrentFilePath()
    {
        string status = PlayerPrefs.GetString("CurrentHintAction_" + GameData.PlayerSaveKey, "0.0");
        string[] splitStatus = status.Split('.');
        currentAct = System.Convert.ToInt32(splitStatus[0]);
        switch (currentAct)
        {
            case 0:
                return "HintFiles/Tutorial";
            case 1:
                return "HintFiles/Act1";
            case 2:
                return "HintFiles/Act2";
            case 3:
                return "HintFiles/Act3";
            case 4:
                return "HintFiles/Act4";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Splits on '\n' only, so lines from files with CRLF endings keep a trailing '\r'; that is why
    /// lookups retry without the last character. Empty lines are dropped, so indexes count only
    /// non-empty lines.
    /// </summary>
    public static void UpdateData()
    {
        hintObjectsNames = new List<string>();
        string filePath = GetCurrentFilePath();
        string levelInfoStr = ((TextAsset)Resources.Load(filePath, typeof(TextAsset))).text;
        string[] splitStr = levelInfoStr.Split('\n');
        foreach (string str in splitStr)
        {
            if (str != string.Empty)
            {
                hintObjectsNames.Add(str);
            }
        }
    }

	// Use this for initialization
    void Start()
    {
        UpdateData();
    }

    GameObject GetNextObject(int nextIndex)
    {
        return null;
    }

    /// <summary>
    /// Returns the object named by that whole line, or null when no object has that name.
    /// </summary>
    GameObject GetHintObject(int index)
    {
        GameObject go = GameObject.Find(hintObjectsNames[index]);
        if (go)
        {
            return go;
        }
        else
        {
            go = GetNextObject(index + 1);
            if (go == null)
            {
            }
            else return null;
        }
        return null;
    }

    /// <summary>
    /// The first line whose whole text names an existing object is returned, or null when none
    /// does.
    /// </summary>
    GameObject GetHintObject()
    {
        foreach (string prefabName in hintObjectsNames)
        {
            GameObject go = GameObject.Find(prefabName);
            if (go)
            {
                return go;
            }
        }
        return null;
    }

    /// <summary>
    /// Each line is "parent current act [pair]" split on spaces, and fewer than three fields
    /// throws. A hint is local only when the current prefab equals current + "(Clone)". Without a
    /// window open, the pair object is tried first, then the act object's activator, then a plain
    /// particle on the act object. With a window open, a line without a pair field only shows the
    /// message.
    /// </summary>
    static void GetHintObject_n(int index)
    {
        emptyHint = true;
            if (hintObjectsNames[index] != string.Empty)
            {
                string[] splitStr = hintObjectsNames[index].Split(' ');

                string parentName = splitStr[0];
                string curName = splitStr[1];
                string actName = splitStr[2];
                // The literal "null" stands for a missing fourth field.
                string pairName = "null";
                if (splitStr.Length == 4)
                {
                    pairName = splitStr[3];
                }

                if (SaveLoad.getCurrentPrefabName() == curName + "(Clone)")
                {
                    if (!GameData.windowIsOpen)
                    {
                        GameObject go = GameObject.Find(pairName);
                        if (!go)
                        {
                            go = GameObject.Find(pairName.Remove(pairName.Length - 1));
                        }

                        if (go)
                        {
                            Hint(go);
                        }
                        else
                        {
                            // The whole name first; the cut one only for a trailing carriage return.
                            GameObject go2 = GameObject.Find(actName);
                            if (!go2)
                            {
                                go2 = GameObject.Find(actName.Remove(actName.Length - 1));
                            }
                            if (go2)
                            {
                                bool pairIsOn = TryHintPairObjects(go2);
                                if (!pairIsOn)
                                {
                                    Hint(go2);
                                }
                            }
                            else
                            {
                                // No object to mark, so the message is set and VirtualMouseDown is
                                // called.
                                AutoHint.ShowTextMessege();
                                ShowTextPanel.VirtualMouseDown();
                            }
                        }
                    }
                    else
                    {
                        if (pairName == "null")
                        {
                            AutoHint.ShowTextMessege();
                            ShowTextPanel.VirtualMouseDown();
                        }
                        else
                        {
                            GameObject go2 = GameObject.Find(actName);
                            if (!go2)
                            {
                                go2 = GameObject.Find(actName.Remove(actName.Length - 1));
                            }
                            if (go2)
                            {
                                bool pairIsOn = TryHintPairObjects(go2);
                                if (!pairIsOn)
                                {
                                    Hint(go2);
                                }
                            }
                            else
                            {
                                AutoHint.ShowTextMessege();
                                ShowTextPanel.VirtualMouseDown();
                            }
                        }
                    }
                }
                else
                {
                    if (!GameData.windowIsOpen)
                    {
                        //goes to prefab
                        HintMap.SearchNextPrefab(curName);
                        // False here makes AutoHint.CheckHintIsFull keep the gauge full.
                        emptyHint = false;
                    }
                    else
                    {
                        AutoHint.ShowTextMessege();
                        ShowTextPanel.VirtualMouseDown();
                    }
                }
            }
    }

    /// <summary>
    /// The activator comes from FullActions.ActivatorName. Only when there is no FullActions does
    /// it come from FullQuest's first name, then its second. On success AutoHint's marker moves to
    /// the activator, movePanel starts AutoHint.MoveToCenter, which later places both particles,
    /// and the inventory panel is marked open.
    /// </summary>
    static bool TryHintPairObjects(GameObject go)
    {
        FullActions fa = go.GetComponent<FullActions>();
        // The static field is cleared on each call so an earlier activator cannot carry over.
        activator = null;
        if (fa && fa.ActivatorName != string.Empty)
        {
            activator = GameObject.Find(fa.ActivatorName);
        }
        if (!fa)
        {
            FullQuest fq = go.GetComponent<FullQuest>();
            if (fq)
            {
                if (fq.ActivatorName1 != string.Empty)
                {
                    activator = GameObject.Find(fq.ActivatorName1);
                }
                if (!activator && fq.ActivatorName2 != string.Empty)
                {
                    activator = GameObject.Find(fq.ActivatorName2);
                }
            }
        }

        if (activator)
        {
            AutoHint.movePanel = true;
            AutoHint.pairPartGO = go;
            AutoHint._HintPanelMoveObject.position = activator.transform.position;

            if (OpenCloseInventory.panelIsClosed)
            {
                OpenCloseInventory.panelIsClosed = false;
            }
            return true;
        }
        return false;
    }
    static GameObject activator;
    
    public static void Hint(GameObject go)
    {
        InstantiateParticle(go);
    }

    /// <summary>
    /// Needs activator set and carrying a BoxCollider. It uses the collider's center x and a fixed
    /// y of -369.8472.
    /// </summary>
    static void InstantiateActivatorParticle()
    {
        GameObject go = activator;
        Transform clone = (Transform)Instantiate(hogParticle, Vector3.zero, Quaternion.identity);
        
        Vector3 center = ((BoxCollider)(go.transform.collider)).center;
        Vector3 pos = new Vector3(go.transform.position.x + center.x, -369.8472f, Camera.main.transform.position.z + 1f);
        clone.position = pos;
        clone.gameObject.SetActive(true);
        clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
    }

    /// <summary>
    /// Parented to go and offset by its BoxCollider center, with z at camera z + 1. It is not
    /// stored in AutoHint.partCopy, so it does not block AutoHint.Hint.
    /// </summary>
    static void InstantiateParticle(GameObject go)
    {
        Transform clone = (Transform)Instantiate(hogParticle, Vector3.zero, Quaternion.identity);
        clone.parent = go.transform;

        if (go.collider)
        {
            Vector3 center = ((BoxCollider)(go.transform.collider)).center;
            Vector3 pos = new Vector3(go.transform.position.x + center.x,
                                         go.transform.position.y + center.y,
                                         Camera.main.transform.position.z + 1f);
            clone.position = pos;
        }
        else
        {
            Vector3 pos = new Vector3(go.transform.position.x, go.transform.position.y, Camera.main.transform.position.z + 1f);
            clone.position = pos;
        }
        clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
        clone.gameObject.SetActive(true);
    }

    

    /// <summary>
    /// Any z passed in is replaced: camera z + 1 for world particles, which also get layer 10, and
    /// 100 for GUI particles.
    /// </summary>
    static void InstantiateParticle(Vector3 position, bool isGui = false)
    {
        Vector3 pos;
        if (!isGui)
        {
            pos = new Vector3(position.x, position.y, 0f);
        }
        else
        {
            pos = position;
        }
        pos.z = Camera.main.transform.position.z + 1f;
        if (isGui) pos.z = 100f;
            Transform clone = (Transform)Instantiate(hogParticle, pos, Quaternion.identity);
            if (!isGui) clone.gameObject.layer = 10;
            clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
            clone.gameObject.SetActive(true);
    }






    public static void CheckStatus()
    {
        string status = PlayerPrefs.GetString("CurrentHintAction_" + GameData.PlayerSaveKey, "1.0");
        string[] splitStatus = status.Split('.');
        int act = System.Convert.ToInt32(splitStatus[0]);
        int index = System.Convert.ToInt32(splitStatus[1]);
        int scenesCounter = PlayerPrefs.GetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, 0);
        // With no recorded steps, the saved index is used directly.
        if (scenesCounter == 0)
        {
            newIndex = System.Convert.ToInt32(splitStatus[1]);
            GetHintObject_n(newIndex);
            return;
        }

        for (int i = 0; i < scenesCounter; i++)
        {
            string sceneNameInd = PlayerPrefs.GetString("hintActionIndex_" + i + "_" + GameData.PlayerSaveKey, string.Empty);

            newIndex = System.Convert.ToInt32(splitStatus[1]);


            if (status == sceneNameInd)
            {
                newIndex++;
                PlayerPrefs.SetString("CurrentHintAction_" + GameData.PlayerSaveKey, splitStatus[0] + "." + newIndex.ToString());

                CheckStatus();
                break;
            }
        }

        if (newIndex != -1)
        {
            GetHintObject_n(newIndex);
            newIndex = -1;
        }
    }
}
