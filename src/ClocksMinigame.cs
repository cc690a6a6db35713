/*
 * Runs a clock puzzle. Each TouchClock turns the arrow 15 degrees backward over half a second and
 * ignores clicks during a turn. After each turn it checks whether the arrow has reached the target
 * step. Win plays a sound, ends minigame mode, enables and disables the configured objects, and
 * saves only the disabled ones.
 */
using UnityEngine;

public class ClocksMinigame : MonoBehaviour
{
    private Transform arrow;
    private bool rotate;
    private float startTime;
    private float startRot;
    private string pref = "gadalka.minigame.2.";
    public GameObject[] enableObjects;
    public GameObject[] disableObjects;

	private MinigameSoundManager soundManager;

	void Start () {
		soundManager = transform.GetComponent<MinigameSoundManager>();
        arrow = transform.FindChild(pref + "arrowclock");
	}
	
	void Update () {
        if (rotate)
        {
            arrow.localRotation = Quaternion.Euler(
             0,
             0,
             Mathf.Lerp(startRot, startRot - 15, (Time.time - startTime) * 2));

            if (Time.time - startTime > 0.5f)
            {
                rotate = false;
                CheckForWin();
            }
        }
	}
    public void TouchClock()
    {
        if (!rotate)
        {
            rotate = true;
            startTime = Time.time;
            startRot = arrow.eulerAngles.z;
			soundManager.Play();
        }
    }
    void CheckForWin()
    {
        // Step 19 of 15 degrees is 285. Since eulerAngles.z wraps into 0..360, an arrow starting
        // at 0 lands there on the fifth click (-75 reads as 285).
        if (Mathf.RoundToInt(arrow.eulerAngles.z / 15) == 19)
            Win();
    }
    private void Win()
    {
        GlobalEffects.PlaySound("fine_games", false);
        OpenCloseInventory.MiniGameIsActive = false;

        for (int i = 0; i < enableObjects.Length; i++)
        {
            enableObjects[i].SetActive(true);
        }
        
        for (int i = 0; i < disableObjects.Length; i++)
        {
            disableObjects[i].SetActive(false);
            SaveLoad.SaveDisableObjects(disableObjects[i].name);
        }
    }
}
