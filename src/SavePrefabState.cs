using UnityEngine;

/// <summary>
/// Only holds a prefab reference assigned in the inspector; it has no methods.
/// </summary>
public class SavePrefabState : MonoBehaviour {

	public GameObject prefab;
	string playerName = "testplayer";
}
