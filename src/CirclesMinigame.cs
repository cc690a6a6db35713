/*
 * Runs a four-ring puzzle. Each click from a Circle turns that ring 45 degrees over half a second,
 * and its light comes on if it lands on its target step in win. Only one ring turns at a time;
 * rotate holds the turning ring's index, or -1 when idle. When all four rings match, Win plays a
 * sound, ends minigame mode and toggles and saves the configured objects.
 */
using UnityEngine;

public class CirclesMinigame : MonoBehaviour
{
    public GameObject[] disableObjects;
    public GameObject[] enableObjects;
    /// <summary>
    /// Target angle per ring in 45-degree steps, so 6 means 270 degrees.
    /// </summary>
    int[] win = new int[] { 6, 5, 1, 2 };

    public GameObject Activator;

    private bool play;
    private Transform[] circles;
    private float startTime;
    private float startRot;
    private int rotate = -1;
    GameObject[] lights;

    private string pref = "gadalka.minigame.4.";
    private MinigameSoundManager soundManager;

    void Start()
    {
        OpenCloseInventory.panelIsClosed = true;
        OpenCloseInventory.MiniGameIsActive = true;

        soundManager = transform.GetComponent<MinigameSoundManager>();
        lights = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Light i is the child named i under the object called Lights.
            lights[i] = GameObject.Find("Lights").transform.FindChild(i.ToString()).gameObject;
            lights[i].SetActive(false);
        }
        circles = new Transform[4];
        for (int i = 0; i < 4; i++)
            circles[i] = transform.FindChild(pref + "handle_" + (i + 1).ToString());
    }

    void Update()
    {
        if (rotate > -1)
        {
            // Lerps from startRot to 45 degrees less; the factor of 2 makes it clamp after 0.5 s.
            circles[rotate].localRotation = Quaternion.Euler(
             0,
             0,
             Mathf.Lerp(startRot, startRot - 45, (Time.time - startTime) * 2));

            if (Time.time - startTime > 0.5f)
            {
                // eulerAngles.z lies in 0..360, so a turn from 0 to -45 reads as 315 and rounds to
                // step 7.
                if (Mathf.RoundToInt(circles[rotate].eulerAngles.z / 45) == win[rotate])
                    lights[rotate].SetActive(true);
                else
                    lights[rotate].SetActive(false);
                rotate = -1;
                CheckForWin();
            }
        }
    }

    public void TouchCircle(int numb)
    {
        if (rotate == -1)
        {
            // Circle numbers start at 1, so ring 1 maps to index 0; clicks during a turn are
            // ignored.
            rotate = numb - 1;
            startTime = Time.time;
            startRot = circles[rotate].eulerAngles.z;
            soundManager.Play();
        }
    }
    void CheckForWin()
    {
        for (int i = 0; i < 4; i++)
        {
            if (Mathf.RoundToInt(circles[i].eulerAngles.z / 45) != win[i])
                return;
        }
        Win();
    }
    private void Win()
    {
        GlobalEffects.PlaySound("fine_games", false);
        OpenCloseInventory.MiniGameIsActive = false;

        for (int i = 0; i < disableObjects.Length; i++)
        {
            disableObjects[i].SetActive(false);
            SaveLoad.SaveDisableObjects(disableObjects[i].name);
        }
        for (int i = 0; i < enableObjects.Length; i++)
        {
            enableObjects[i].SetActive(true);
            SaveLoad.SaveEnabledObjects(enableObjects[i].name);
        }
    }

}
