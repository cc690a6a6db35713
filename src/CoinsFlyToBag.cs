/*
 * Moves an object from its start position to a target transform after a delay, optionally
 * shrinking it as it goes. When it leaves the camera view it stops, returns to the start, and
 * enables the coin chosen by the shared static CorrectCoinNum.
 */
using UnityEngine;

public class CoinsFlyToBag : MonoBehaviour
{
	public CoinScript[] coinObjs;

	public Transform objToMove;
	private Vector3 startPos;

	public float speed = 1.0f;
	private float startTime = -1.0f;

	public bool scale;
	public float scaleSpeed = 0.001f;

	public float TimeToStartFly;

	public float alpha;

	private bool fly;

	private CoinScript correctObj;

	/// <summary>
	/// Shared by all instances; a value of 0 or below enables no coin.
	/// </summary>
	public static int CorrectCoinNum = -1;
	
	private string profileName = GameData.CurrentProfileName;

	private bool Coin = true;
	
	void Awake()
	{
		startPos = transform.position;
	}

	/// <summary>
	/// Maps the 1-based num to coinObjs[num - 1], so 3 selects coinObjs[2]; any other value leaves
	/// correctObj as it was.
	/// </summary>
	void GetCorrectCoin(int num)
	{
		switch (num)
		{
			case 1:
			{
				correctObj = coinObjs[0];
				break;
			}	
			case 2:
			{
				correctObj = coinObjs[1];
				break;
			}
			case 3:
			{
				correctObj = coinObjs[2];
				break;
			}
			case 4:
			{
				correctObj = coinObjs[3];
				break;
			}
			case 5:
			{
				correctObj = coinObjs[4];
				break;
			}
			case 6:
			{
				correctObj = coinObjs[5];
				break;
			}
			case 7:
			{
				correctObj = coinObjs[6];
				break;
			}
			case 8:
			{
				correctObj = coinObjs[7];
				break;
			}
			case 9:
			{
				correctObj = coinObjs[8];
				break;
			}
			case 10:
			{
				correctObj = coinObjs[9];
				break;
			}
		}
	}

	void OnEnable()
	{
		TimeToStartFly -= Time.deltaTime;
		fly = true;
	}

	void Update()
	{		
		// The start delay counts down while the coin waits to fly.
		if (fly && TimeToStartFly > 0)
			TimeToStartFly -= Time.deltaTime;
		if (fly && TimeToStartFly <= 0)
		{
			// -1 means the flight has not begun; the first flying frame records the time so the
			// lerp fraction starts at 0.
			if (startTime == -1.0f)
			{
				startTime = Time.time;
			}

			// The fraction reaches 1 after speed seconds, so speed acts as a duration: with speed
			// 2, the object is halfway after one second, and Lerp holds it at the target after
			// that.
			transform.position = Vector3.Lerp(startPos, objToMove.position,
			                                      (Time.time - startTime) / speed);

			if (scale)
			{
				// Shrinks x and y by a fixed step each frame, so the total shrink depends on frame
				// rate.
				transform.localScale = new Vector3(transform.localScale.x - scaleSpeed, transform.localScale.y - scaleSpeed, transform.localScale.z);
			}
		}
	}

	void OnBecameInvisible()
	{
		if (Coin)
		{	
			if (CorrectCoinNum > 0)
			{
				GetCorrectCoin(CorrectCoinNum);
				correctObj.EnableCoin();
			}
			fly = false;
			// Snaps back to the start so the next flight begins from the same spot, and at its
			// own start time.
			gameObject.transform.position = startPos;
			startTime = -1.0f;
		}
	}
}
