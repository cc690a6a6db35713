/*
 * Animates a card appearing in one field over six steps of 0.15 s: the windows are swapped, then
 * the card's "m" child is shown, then the "o" child, then window2 again. Field 3 tells its
 * grandparent MinigameCards when the animation ends, which gates the lock check. Reset hides the
 * "o" child of the given card.
 */
using UnityEngine;

public class MinigameCardsFieldPlace : MonoBehaviour 
{
	private float step = 0.15f;
	private float startTime;
	private bool change;
	private string cardStr;
	private int numOfPlace;
	private MinigameCards parentScript;

	private void Start()
	{
		numOfPlace = int.Parse(name);
		if (numOfPlace == 3)
		{
			parentScript = transform.parent.parent.GetComponent<MinigameCards>();
		}
	}

	private void Update()
	{
		if (change)
		{
			// Larger thresholds are tested first, so each frame runs only the current phase; at
			// 0.5 s elapsed, which lies between 0.45 and 0.6, the "m" child is shown.
			if (Time.time - startTime > 6*step)
			{
				change = false;
				if (numOfPlace == 3)
				{
					parentScript.LastCardChanged();
				}
			}else if (Time.time - startTime > 5 * step)
			{
				transform.FindChild("window2").gameObject.SetActive(true);

			}else if (Time.time - startTime > 4 * step)
			{
				transform.FindChild(cardStr + "m").gameObject.SetActive(false);
				transform.FindChild(cardStr + "o").gameObject.SetActive(true);
			}
			else if (Time.time - startTime > 3 * step)
			{
				transform.FindChild(cardStr + "m").gameObject.SetActive(true);
			}
			else if (Time.time - startTime > 2 * step)
			{
				transform.FindChild("window1").gameObject.SetActive(false);
			}
			else if (Time.time - startTime > 1 * step)
			{
				transform.FindChild("window2").gameObject.SetActive(false);
				transform.FindChild("window1").gameObject.SetActive(true);
			}
		}
	}

	public void ChangeCard(string cardTxt)
	{
		print("ChangeCard ----------------  ");
		startTime = Time.time;
		cardStr = cardTxt;
		change = true;
	}

	public void Reset(string cardTxt)
	{
		Transform card = transform.FindChild(cardTxt + "o");
		if (card)
		{
			card.gameObject.SetActive(false);
		}
	}

}
