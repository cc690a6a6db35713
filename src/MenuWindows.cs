using UnityEngine;

/// <summary>
/// The in-game menu window; Escape in play shows it, and hides it again.
/// </summary>
public class MenuWindows : MonoBehaviour {

	public void DoAction()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
