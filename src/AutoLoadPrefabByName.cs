/*
 * Replaces the current level under the @Scene object with a prefab loaded from Resources by
 * prefabName, either at once or after a delay. OnEnable caches the GUI object, also searching
 * disabled objects. When TimeToLoad is not -1, OnEnable schedules StartLoad through Invoke.
 * StartLoad retries every 0.1 s while the hint window is open. It then hides the GUI and skip
 * button, records the game end and sets GameData.LoadingNewLevel before LoadPrefab swaps the
 * level.
 */
using UnityEngine;

public class AutoLoadPrefabByName : MonoBehaviour
{
    public string prefabName;
    public bool DisableGUI;
    public bool EndGame;
    /// <summary>
    /// The value -1 means OnEnable schedules no load; any other value, including 0, is the delay in
    /// seconds before StartLoad.
    /// </summary>
    public float TimeToLoad = -1f;

    /// <summary>
    /// Static, so the GUI object found by one instance is reused by every later instance.
    /// </summary>
    static GameObject mainGUI;

    void OnEnable()
    {
        if (DisableGUI)
        {
            if (!mainGUI)
                mainGUI = GameObject.Find("GUI_G");

            if (!mainGUI)
                mainGUI = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("GUI_G", typeof(GameObject));
        }

        if (TimeToLoad != -1)
            Invoke("StartLoad", TimeToLoad);
    }

    GameObject button;

    void StartLoad()
    {
        // While the hint window is open the timed load waits and is tried again.
        if (ShowHintWindow.hintWinOpen)
        {
            Invoke("StartLoad", 0.1f);
            return;
        }

        if (DisableGUI)
        {
            // Relies on OnEnable having found mainGUI whenever DisableGUI is set.
            mainGUI.SetActive(false);

            button = GameObject.Find("HUD.GAME.rightbackskip");
            if (button)
                button.SetActive(false);
        }
        if (EndGame)
        {
            // The end flag is stored under the player's save key, so each save keeps its own.
            PlayerPrefs.SetInt("GameIsEnd_"+GameData.PlayerSaveKey, 1);
            print(GameData.PlayerSaveKey);
        }
        GameData.LoadingNewLevel = true;
        LoadPrefab();
    }

    void LoadPrefab()
    {
        if (prefabName != string.Empty)
        {
            ShowActiveZone.ClearData();

            GameObject sceneParent = GameObject.Find("@Scene");

            // Only the last child of @Scene is treated as the current level; with no children,
            // lastChild stays null.
            GameObject lastChild = null;
            if (sceneParent.transform.childCount > 0)
            {
                foreach (Transform child in sceneParent.transform)
                    lastChild = child.gameObject;
            }
            Destroy(lastChild);
            Resources.UnloadUnusedAssets();            
            
            GameObject prefabToLoad = Resources.Load(prefabName) as GameObject;

            GameObject level = (GameObject)Instantiate(prefabToLoad, Vector3.zero, Quaternion.identity);
            level.transform.parent = sceneParent.transform;

            // Records the instance name, which Unity gives a "(Clone)" suffix.
            LoadScenePrefab.currentPrefab = level.name;
        }
    }
}
