/*
 * Stores "<ActNum>.0" under the player's CurrentHintAction_ key and reloads hint data. `OnStart`
 * chooses whether this happens in `Start` or on click; only one of the two paths runs.
 */
using UnityEngine;

public class LoadNewHintList : MonoBehaviour 
{

    public int ActNum;
    public bool OnStart;
	// Use this for initialization
	void Start () 
    {
        if (OnStart)
        {
            PlayerPrefs.SetString("CurrentHintAction_"+GameData.PlayerSaveKey, ActNum.ToString() + ".0");
            HintFromFile.UpdateData();
        }
	}
    void OnMouseDown()
    {
        if (!OnStart)
        {
            PlayerPrefs.SetString("CurrentHintAction_"+GameData.PlayerSaveKey, ActNum.ToString() + ".0");
            HintFromFile.UpdateData();
        }
    }
 
}
