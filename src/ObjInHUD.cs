using UnityEngine;

/// <summary>
/// An item on the inventory bar. Clicking it makes it the held item, whose name objects with an
/// activator compare; GameData drops it again on the next mouse-down.
/// </summary>
public class ObjInHUD : MonoBehaviour {

	/// <summary>
	/// Marks the held item on the bar; created when the scene has none.
	/// </summary>
	public static GameObject ActiveObjectInHud;
	public GameObject objectName;

	// Taken on mouse-up: GameData.Update drops the held item on every mouse-down, after that
	// frame's OnMouseDown messages.
	void OnMouseUp()
	{
		GameData.atachedObject = name;
		GameData.SelectedObjectInHUD = gameObject;
		GameData.inventarGO = gameObject;
		GameData.inventarSprite = GetComponent<exSprite>();
		if (GameData.inventarSprite)
			GameData.inventarSprite.color = new Color(1f, 1f, 1f, 0.5f);
		collider.enabled = false;
		if (!ActiveObjectInHud)
			ActiveObjectInHud = new GameObject("ActiveObjectInHud");
		ActiveObjectInHud.transform.position = transform.position;
		ActiveObjectInHud.SetActive(true);
		if (objectName)
			objectName.SetActive(true);
	}

	public void HideObjectName()
	{
		if (objectName)
			objectName.SetActive(false);
	}

	/// <summary>
	/// Keeps the mouse-up of the click that dropped the item from taking it again.
	/// </summary>
	public void DisableCollider()
	{
		collider.enabled = false;
		Invoke("EnableCollider", 0.1f);
	}

	void EnableCollider()
	{
		collider.enabled = true;
	}
}
