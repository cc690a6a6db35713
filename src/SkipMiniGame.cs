/*
 * Lets the player skip a mini-game by clicking. It plays a sound, queues the hint scene named
 * AddObjToHintName if one exists, then enables, disables and destroys the listed objects while
 * SaveLoad records each name. Start tells OpenCloseInventory that a mini-game is running and
 * closes its panel; clicking or disabling the object clears that flag.
 */
using UnityEngine;

public class SkipMiniGame : MonoBehaviour {

    public GameObject[] enableObjects;

    public GameObject[] disableObjects;

    public GameObject[] deleteObjects;

    public string AddObjToHintName = string.Empty;

    void AddHint()
    {
        if (AddObjToHintName != string.Empty)
        {
            FoundPosition(AddObjToHintName);
            Debug.LogError("ACTIVE ---->>>>>>>>>>>>> 1" + name);
        }
    }

    /// <summary>
    /// Appends the first HintSceneObject whose sceneName matches to SceneHint.scenesDataList; with
    /// no match nothing is added. A null allScenes is first replaced by an empty list, which then
    /// finds no match.
    /// </summary>
    void FoundPosition(string hintName)
    {
        if (SceneHint.allScenes == null)
        {
            SceneHint.allScenes = new System.Collections.Generic.List<HintSceneObject>();
        }

        HintSceneObject hintSceneObj = SceneHint.allScenes.Find(obj => obj.sceneName == hintName);

        if (hintSceneObj != null)
        {
            SceneHint.scenesDataList.Add(hintSceneObj);
            return;
        }
    }

    void Start()
    {
        OpenCloseInventory.panelIsClosed = true;
        OpenCloseInventory.MiniGameIsActive = true;
    }

    void OnDisable()
    {
        OpenCloseInventory.MiniGameIsActive = false;
    }

    void EnableObjects()
    {
        for (int i = 0; i < enableObjects.Length; i++)
        {
            enableObjects[i].SetActive(true);
            SaveLoad.SaveEnabledObjects(enableObjects[i].name);
        }
    }

    void DisableObjects()
    {
        for (int i = 0; i < disableObjects.Length; i++)
        {
            disableObjects[i].SetActive(false);
            SaveLoad.SaveDisableObjects(disableObjects[i].name);
        }
    }

    void DeleteObjects()
    {
        for (int i = 0; i < deleteObjects.Length; i++)
        {
            // Destroy takes effect at the end of the frame, so the object's name can still be read
            // on the next line.
            Destroy(deleteObjects[i]);
            SaveLoad.SaveDeletedObjects(deleteObjects[i].name);
        }
    }

    void OnMouseDown()
    {
        GlobalEffects.PlaySound("fine_games", false);
        AddHint();
        EnableObjects();
        DisableObjects();
        DeleteObjects();
        OpenCloseInventory.MiniGameIsActive = false;
    }
}
