using UnityEngine;

/// <summary>
/// The expert-mode check box; ExpertMode sets it from the profile's difficulty.
/// </summary>
public class CheckBox : MonoBehaviour {

	public static bool Checked;
}
