/*
 * On each enable, reads the current player's saved difficulty and, after a 0.3 second delay, syncs
 * the checkbox to it.
 */
using UnityEngine;

public class ExpertMode : MonoBehaviour {

    public GameObject checkBox;

    string difficult;

	// Use this for initialization
    void OnEnable()
    {
        difficult = PlayerPrefs.GetString("player_difficult_" + GameData.PlayerSaveKey, "easy");
        Invoke("SetCheckBox", 0.3f);
        
    }
	
    void SetCheckBox()
    {
        // Any value other than easy, including an unexpected string, counts as checked.
        if (difficult == "easy")
        {
            CheckBox.Checked = false;
            checkBox.SetActive(false);
        }
        else
        {
            CheckBox.Checked = true;
            checkBox.SetActive(true);
        }
    }

}
