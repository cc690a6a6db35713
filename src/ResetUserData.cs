using UnityEngine;

public class ResetUserData : MonoBehaviour
{

    /// <summary>
    /// Zeroes the three saved-object counters and their stored values when this object starts, so
    /// the next location start reads none of the old state.
    /// </summary>
    void Start()
    {
        LoadObjectsState.ObjectsOnPrefs = 0;
        LoadObjectsState.deletedObjectsOnPrefs = 0;
        LoadObjectsState.DisableOnStart = 0;
        PlayerPrefs.SetInt("LoadObjectsState.ObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
        PlayerPrefs.SetInt("LoadObjectsState.deletedObjectsOnPrefs_" + GameData.PlayerSaveKey, 0);
        PlayerPrefs.SetInt("LoadObjectsState.DisableOnStart_" + GameData.PlayerSaveKey, 0);
    }
}
