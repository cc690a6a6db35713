using UnityEngine;

public class ResetUserData : MonoBehaviour
{

    /// <summary>
    /// Zeroes the three saved-object counters when this object starts, before any later load reads
    /// them.
    /// </summary>
    void Start()
    {
        LoadObjectsState.ObjectsOnPrefs = 0;
        LoadObjectsState.deletedObjectsOnPrefs = 0;
        LoadObjectsState.DisableOnStart = 0;
    }
}
