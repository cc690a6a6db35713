/*
 * Clicking spawns the prefab, then adds scene levelIndex to the current scene.
 */
using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour
{
public int levelIndex ;
	public Transform prefab;

	private void OnMouseDown()
	{
		Instantiate(prefab,new Vector3(0,0,-150),Quaternion.identity);
		Application.LoadLevelAdditive(levelIndex);
	}
}
