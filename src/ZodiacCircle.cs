using UnityEngine;

/// <summary>
/// Zodiac puzzle: the buttons turn the pointer one sign at a time; it is solved when the pointer
/// stands on winStep.
/// </summary>
public class ZodiacCircle : MonoBehaviour {

	public Transform pointer;
	public int steps = 12;
	public int winStep;
	public GameObject[] disableObjects;
	public GameObject[] enableObjects;
	private int step;
	private bool solved;

	public void RotatePointer(bool left)
	{
		if (solved)
			return;
		step = (step + (left ? 1 : steps - 1)) % steps;
		pointer.localRotation = Quaternion.Euler(0, 0, step * 360f / steps);
		if (step == winStep)
			Win();
	}

	void Win()
	{
		solved = true;
		GlobalEffects.PlaySound("fine_games", false);
		OpenCloseInventory.MiniGameIsActive = false;
		for (int i = 0; i < disableObjects.Length; i++)
		{
			disableObjects[i].SetActive(false);
			SaveLoad.SaveDisableObjects(disableObjects[i].name);
		}
		for (int i = 0; i < enableObjects.Length; i++)
		{
			enableObjects[i].SetActive(true);
			SaveLoad.SaveEnabledObjects(enableObjects[i].name);
		}
	}
}
