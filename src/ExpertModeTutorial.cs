/*
 * At start, if the current player's saved difficulty is hard, the quest action ID is marked as
 * done with the value 1.
 */
using UnityEngine;

public class ExpertModeTutorial : MonoBehaviour {

    public string actionIDFullActionsQuest;
    bool allDone;

    void Start()
    {
        string difficult = PlayerPrefs.GetString("player_difficult_" + GameData.PlayerSaveKey, "easy");


        if (difficult == "hard" && !allDone)
        {
            // The flag is written under two key forms: ID then player key, and player key,
            // underscore, ID.
            PlayerPrefs.SetInt(actionIDFullActionsQuest + GameData.PlayerSaveKey, 1);
            PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + actionIDFullActionsQuest, 1);
            

            allDone = true;
        }

    }
}
