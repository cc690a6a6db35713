/*
 * Runs a strength-tester game. A meter's scale.y sweeps between 0 and 1 at 0.7 per second until a
 * click swings the hammer and freezes it. After 0.8 s the ball animation plays forward for as many
 * seconds as the meter reads. Above 0.9 this wins; otherwise the animation is played in reverse,
 * and when it stops the meter resumes.
 */
using UnityEngine;

public class MinigameHammer : MonoBehaviour
{
    public GameObject[] EnableObjects;
    public GameObject[] deleteObjects;

    private exSprite forceSprite;
    private exSpriteAnimation hammerAnim;
    private Animation ballAnim; 
    private bool moveForce = true;
    private bool moveBall;
    private int dir = 1;
    private float startTime;
    private bool win;
	private MinigameSoundManager soundManager;

	private void Start()
    {
		soundManager = GetComponent<MinigameSoundManager>();
        forceSprite = transform.FindChild("force").GetComponent<exSprite>();
        hammerAnim = transform.FindChild("hammer.animation").GetComponent<exSpriteAnimation>();
        ballAnim = transform.FindChild("ball").animation;
    }

	private void Update()
	{
        if (win)
        {
            return;
        }
        if (moveForce)
		{
			Vector2 scale = forceSprite.scale;
			scale.y += 0.7f * dir * Time.deltaTime;
			if (scale.y > 1)
			{
				scale.y = 1;
				dir = -1;
			}else if (scale.y < 0)
			{
				scale.y = 0;
				dir = 1;
			}
			forceSprite.scale = scale;
		}
        if (moveBall)
        {
			float curTime = Time.time - startTime;
            Vector2 forceScale = forceSprite.scale;
            // With the meter at 0.6, the ball rises for 0.6 s before this branch runs.
            if (curTime > forceScale.y)
            {
                if (forceSprite.scale.y > 0.9f)
                {
					soundManager.Play("dzin", false);
                    Win();
                }else
                {
                    // A speed of -1 plays the ball back toward its start; this repeats every frame
                    // until the animation stops.
                    foreach (AnimationState animState in ballAnim)
                    {
                        animState.speed = -1;
                    }
                }
            }
            // This is also reached when the forward animation ends on its own before the meter
            // time passes.
            if (!ballAnim.isPlaying)
            {
                moveBall = false;
                moveForce = true;
            }
        }
    }

	private void OnMouseDown()
	{
        // Ignores clicks during a swing and while the ball moves; the 0.8 s delay lets the hammer
        // hit before the ball moves.
        if (!moveBall && !hammerAnim.IsPlaying("zoo.power.hammer.animation"))
        {
            hammerAnim.Play("zoo.power.hammer.animation");
            moveForce = false;
            Invoke("StartBallAnimation", 0.8f);
        }
	}

    private void StartBallAnimation()
    {
		soundManager.Play("use_hammer", false);
        foreach (AnimationState animState in ballAnim)
        {
            animState.speed = 1;
        }
        ballAnim.Play();
        moveBall = true;
        startTime = Time.time;
    }

    /// <summary>
    /// Shows EnableObjects, destroys deleteObjects, then destroys this minigame's object.
    /// </summary>
    private void Win()
    {
        OpenCloseInventory.MiniGameIsActive = false;
        win = true;
        for (int i = 0; i < EnableObjects.Length; i++)
        {
            EnableObjects[i].SetActive(true);
        }
        for (int i = 0; i < deleteObjects.Length; i++)
        {
            Destroy(deleteObjects[i]);
        }
		Destroy(this.gameObject);
    }
}
