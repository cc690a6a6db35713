using UnityEngine;

/// <summary>
/// A click advances the current quest window unless GameData.BlockOnGUIWindow is set.
/// </summary>
public class NextQuestAction : MonoBehaviour {

	void OnMouseDown ()
	{
		if (GameData.BlockOnGUIWindow)
			return;
		
		GameData.currentQuestClass.ShowNextWindow();
	}

}
