/*
 * Runs a rod game: direction buttons call TouchButton, which moves rodHi for 0.3 s at 5 units per
 * second within fixed bounds. The earring's trigger calls CatchEarring when it meets HookBox,
 * which attaches the earring to the hook, and calls Win when it meets an object named "0". Win
 * shows enableObject, destroys deleteObjects, saves their names with SaveLoad, and destroys this
 * game.
 */
using UnityEngine;

public class MinigameMage : MonoBehaviour 
{
    public GameObject[] enableObject;
    public GameObject enableCamera;
    public GameObject[] deleteObjects;

    private Transform rodHi;
    private float startTime;
    private bool moveRod;
    private float moveKoef = 5.0f;
    private string direction;
    private Transform earring;
    private Transform hook;
    private bool wearEarring;
	private MinigameSoundManager soundManager;

    private void Start()
    {
        OpenCloseInventory.panelIsClosed = true;
        OpenCloseInventory.MiniGameIsActive = true;
		soundManager = GetComponent<MinigameSoundManager>();
		rodHi = transform.FindChild("rodHi");
        earring = transform.FindChild("earring");
        hook = transform.FindChild("HookBox");
    }

    private void Update()
    {
        if (moveRod)
        {
            // Bounds are checked before each step, so the rod can pass a limit by one frame's
            // movement: y stays between 510 and 1050 and x between -500 and 250.
            switch (direction)
            {
                case "up":
                    if (rodHi.localPosition.y < 1050)
                    {
                        rodHi.Translate(0, moveKoef * Time.deltaTime, 0);
                    }
                    break;
                case "down":
					if (rodHi.localPosition.y > 510)
					{
						rodHi.Translate(0, -moveKoef * Time.deltaTime, 0);
					}
                    break;
                case "left":
					if (rodHi.localPosition.x > -500)
					{
						rodHi.Translate(-moveKoef * Time.deltaTime, 0, 0);
					}
                    break;
                case "right":
					if (rodHi.localPosition.x < 250)
					{
						rodHi.Translate(moveKoef * Time.deltaTime, 0, 0);
					}
                    break;
            }
            if (Time.time - startTime > 0.3f)
            {
                moveRod = false;
            }
        }

    }

    /// <summary>
    /// A press during movement plays no sound, but it still changes direction and restarts the 0.3
    /// s window, so repeated presses keep the rod moving.
    /// </summary>
    public void TouchButton(string buttonName)
    {
        if (!moveRod)
        {
            moveRod = true;
            switch (buttonName)
            {
                case "up":
                    soundManager.Play("up_rod", false);
                    break;
                case "down":
                    soundManager.Play("down_rod", false);
                    break;
                default:
                    soundManager.Play("click_rod", false);
                    break;
            }
        }
		direction = buttonName;
		startTime = Time.time;
    }

    /// <summary>
    /// The earring is attached only once; afterwards it follows the hook at a fixed local offset.
    /// </summary>
    public void CatchEarring()
    {
        if (!wearEarring)
        {
			earring.parent = hook;
			earring.localPosition = new Vector3(9, -30, 100);
			wearEarring = true;
			soundManager.Play("coin_rod", false);
        }
        
    }

    public void Win()
    {
		GlobalEffects.PlaySound("fine_games", false);
        OpenCloseInventory.MiniGameIsActive = false;
        for (int i = 0; i < enableObject.Length; i++)
        {
            enableObject[i].SetActive(true);
        }
        for (int i = 0; i < deleteObjects.Length; i++)
        {
            Destroy(deleteObjects[i]);
            // Unity's Destroy takes effect at the end of the frame, so the name can still be read
            // here.
            SaveLoad.SaveDeletedObjects(deleteObjects[i].name);
        }
        Destroy(this.gameObject);
    }
}
