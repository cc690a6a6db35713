/*
 * Flies a sprite from its start position to objToMove after it becomes fully opaque and a delay
 * passes, or at once when clicked, showing its first child as a particle trail during the flight.
 * On arrival ResetGameObject hides the sprite and puts it back. After a short wait, FadeDownParent
 * fades the other sprites and fonts under the parent, then hides the parent and, if destroy is
 * set, removes it. The object needs a parent and at least one child.
 */
using UnityEngine;

public class FlyToPoint : MonoBehaviour
{
	public Transform objToMove;
	private Vector3 startPos;
	
	public float speed = 1.0f;
	private float startTime = -1.0f;

	private exSprite mySpriteObj;
	private bool mouseDown;
	public bool onMouseDown;

	public bool onUnFade = true;
	public float timeToStart = 3.0f;
	/// <summary>
	/// Copy of the initial timeToStart, which Update counts down; ResetGameObject restores it so
	/// each flight waits the same delay.
	/// </summary>
	private float startDelay;

	private bool fadeDown;
	private float startTimeToFade;
	private GameObject particle;

	public bool destroy = true;

	private GameObject parent;

	void Start()
	{
		mySpriteObj = gameObject.GetComponent<exSprite>();
		startPos = transform.position;
		startDelay = timeToStart;
		// The first child serves as the particle trail, which is shown only while the sprite
		// flies.
		particle = transform.GetChild(0).gameObject;
		parent = transform.parent.gameObject;
	}

	void Update()
	{	
		if (onUnFade)
		{
			if (mySpriteObj.color.a >= 1.0f)
			{
				// The delay counts down only while the sprite is fully opaque, so with timeToStart
				// 3 the flight begins three seconds after alpha reaches 1.
				timeToStart -= Time.deltaTime;
				if (timeToStart <= 0)
				{
					if (startTime == -1.0f)
					{
						startTime = Time.time;
					}
					if (!particle.activeInHierarchy)
					{
						particle.SetActive(true);
					}
					transform.position = Vector3.Lerp(startPos, objToMove.position,
					                                  (Time.time - startTime) / speed);
					// Exact equality works because Lerp returns the end point once t reaches 1.
					if (transform.position == objToMove.position)
					{
						ResetGameObject();
					}
				}
			}
		}

		// A click skips the delay and flies even while the sprite is still transparent.
		if (mouseDown)
		{
			if (startTime == -1.0f)
			{
				startTime = Time.time;
			}
			if (!particle.activeInHierarchy)
			{
				particle.SetActive(true);
			}
			transform.position = Vector3.Lerp(startPos, objToMove.position,
			                                  (Time.time - startTime) / speed);
			if (transform.position == objToMove.position)
			{
				ResetGameObject();
			}
		}
		if (fadeDown)
		{
			FadeDownParent();
		}
	}

	void ResetGameObject()
	{
		// Zero alpha stops the onUnFade path until something raises the sprite back to 1.
		mySpriteObj.color = new Color(1, 1, 1, 0);
		transform.position = startPos;
		
		if (mouseDown)
		{
			mouseDown = false;
		}
		
		startTime = -1.0f;
		timeToStart = startDelay;
		particle.SetActive(false);
		// Waits 1.5 seconds before fading out the parent group.
		Invoke("StartFaadeDown", 1.5f);
	}

	void StartFaadeDown()
	{
		fadeDown = true;
		startTimeToFade = Time.time;
	}
	
	void FadeDownParent()
	{
		foreach(Transform child in parent.transform)
		{	
			exSprite childSprite = child.GetComponent<exSprite>();
			exSpriteFont childFont = null;
			
			if (!childSprite)
			{
				childFont = child.GetComponent<exSpriteFont>();
			}

			if (childFont)
			{	
				// Fades over one second: half a second in gives alpha 0.5.
				float lerp = Mathf.Lerp(1, 0, Time.time - startTimeToFade);

				childFont.topColor = new Color(childFont.topColor.r, childFont.topColor.g, childFont.topColor.b, lerp);
				childFont.botColor = new Color(childFont.botColor.r, childFont.botColor.g, childFont.botColor.b, lerp);
			}
			
			if (childSprite)
			{	
				float lerp = Mathf.Lerp(1, 0, Time.time - startTimeToFade);

				// This sprite was already cleared in ResetGameObject and is left out of the fade.
				if (mySpriteObj != childSprite)
				{
					childSprite.color = new Color(childSprite.color.r, childSprite.color.g, childSprite.color.b, lerp);
				}

				// The first other sprite to reach zero ends the fade and hides or destroys the
				// whole parent.
				if (mySpriteObj != childSprite && childSprite.color.a <= 0)
				{
					fadeDown = false;
					transform.parent.gameObject.SetActive(false);
					if (destroy)
					{
						Destroy(gameObject.transform.parent.gameObject);
					}
					break;
				}
			}
		}
	}

	void OnMouseDown()
	{
		if (!mouseDown && onMouseDown)
		{
			mouseDown = true;
		}
	}
}
