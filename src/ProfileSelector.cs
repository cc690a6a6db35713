using UnityEngine;

/// <summary>
/// Kept across scene loads so its static profile state persists.
/// </summary>
public class ProfileSelector : MonoBehaviour {

	public static int ActiveProfile;
	public static string CurrentProfileName = string.Empty;
	public static int ProfilesCount;

	private string[] AllProfiles;

	public bool CreateProfile;
	public bool RenameProfile;
	public bool DeleteProfile;

	// Use this for initialization
	void Start () 
	{	
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnMouseDown () {

	}
}
