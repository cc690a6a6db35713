/*
 * On start, writes 1 to the hint_chek_status player preference, replacing any earlier value.
 */
using UnityEngine;

public class AutoHintFix : MonoBehaviour {

    void Start()
    {
        PlayerPrefs.SetInt("hint_chek_status", 1);
    }
}
