/*
 * On enable, this object is deactivated when the unlock flag for its part number, 1 to 4, is
 * stored as 1.
 */
using UnityEngine;

public class HideChine : MonoBehaviour {

    /// <summary>
    /// The default -1, or any value outside 1 to 4, matches no branch, so the object stays active.
    /// </summary>
    public int num = -1;

	// Use this for initialization
	void OnEnable () {
	    if(num == 1)
        if (PlayerPrefs.GetInt("Part1Unlocked", 0) == 1)
        {
            gameObject.SetActive(false);
        }

        if (num == 2)
        if (PlayerPrefs.GetInt("Part2Unlocked", 0) == 1)
        {
            gameObject.SetActive(false);
        }

        if (num == 3)
        if (PlayerPrefs.GetInt("Part3Unlocked", 0) == 1)
        {
            gameObject.SetActive(false);
        }

        if (num == 4)
        if (PlayerPrefs.GetInt("Part4Unlocked", 0) == 1)
        {
            gameObject.SetActive(false);
        }
	}
}
