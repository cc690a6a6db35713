using UnityEngine;

public class GlobalCloseWindow : MonoBehaviour
{

	public Transform window;
	public bool start = false, deleteWin = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (start)
		{
			// CloseWindow returns true once the close has finished. The window and this helper are
			// then destroyed, ending the updates.
			start = !GlobalEffects.CloseWindow (window, false, 5.0f);
			if (!start)
			{
				if (window)
					Destroy (window.gameObject);
				Destroy (gameObject);
			}
					
		}
	}
}
