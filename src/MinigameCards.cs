/*
 * Runs a card minigame against three locks. The enemy's four cards fill fields 4–7 and the player
 * moves four of six offered cards into fields 0–3. Fields feed four counters in pairs: 0–1 to
 * counter 0, 2–3 to counter 1, 4–5 to counter 2 and 6–7 to counter 3. Once four cards are placed,
 * counter 1 has finished counting and field 3 has finished its flip, Update calls
 * CheckForOpenLock. If both player totals beat the enemy totals, the next lock slides open and the
 * third one wins; otherwise the lock shakes, and the board is reset and dealt again.
 */
using UnityEngine;

public class MinigameCards : MonoBehaviour 
{
    public GameObject[] EnableObjects;
    public GameObject[] deleteObjects;

    private Transform ramka;
    private Transform cards;
    private Transform[] cardListPlaces;
    private MinigameCardsFieldPlace[] cardFields;
    private MinigameCardsNumPlace[] numPlaces;
    private MinigameCardsCardPlace[] cardPlaces;
    private int[] numNumbers;
    private string[] cardListTxts;
    private string[] cardFieldTxts;
    private int placeToPlace;
    private int[] touchedCardPlaces;
    private int touchedCardPlacesIndex;
    private bool[] changeNum;
    private Transform[] locks;
    private int curLockToOpen;
    private bool openLock;
    private bool openCloseLock;
    private bool waitForLock;
    private float startTime;
    private bool num1Increased;
    private bool lastCardChanged;
    private bool canCheck;
    private bool win;
    private MinigameSoundManager soundManager;
    private bool start;

    private void OnEnable()
    {
    }

    private void Start()
    {
        OpenCloseInventory.panelIsClosed = true;
        OpenCloseInventory.MiniGameIsActive = true;
		soundManager = GetComponent<MinigameSoundManager>();
		ramka = transform.FindChild("ramka");
		cards = transform.FindChild("cards");
		Transform cardPanel = transform.FindChild("CardPlaces");
		cardListPlaces = new Transform[6];
		cardListTxts = new string[6];
		cardFieldTxts = new string[8];
		for (int i = 0; i < 6; i++)
		{
			cardListPlaces[i] = cardPanel.FindChild(i.ToString());
		}

		cardPanel = transform.FindChild("fields");
		cardFields = new MinigameCardsFieldPlace[8];
		for (int i = 0; i < 8; i++)
		{
			cardFields[i] = cardPanel.FindChild(i.ToString()).GetComponent<MinigameCardsFieldPlace>();
		}
		cardPanel = transform.FindChild("NumPlaces");

		numPlaces = new MinigameCardsNumPlace[4];
		for (int i = 0; i < 4; i++)
		{
			numPlaces[i] = cardPanel.FindChild(i.ToString()).GetComponent<MinigameCardsNumPlace>();
		}

		cardPanel = transform.FindChild("CardPlaces");
		cardPlaces = new MinigameCardsCardPlace[6];
		for (int i = 0; i < 6; i++)
		{
			cardPlaces[i] = cardPanel.FindChild(i.ToString()).GetComponent<MinigameCardsCardPlace>();
		}

		numNumbers = new int[4];
		cardPanel = transform.FindChild("locks");
		locks = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			locks[i] = cardPanel.FindChild(i.ToString());
		}

        GenerateEnemyCards();
		GenerateCardsList();
		Vector3 ramkaPos = cardFields[0].transform.localPosition;
		ramkaPos.z = -10f;
		ramka.localPosition = ramkaPos;
		touchedCardPlaces = new int[4];
    }

    private void OnDisable()
    {
    }

	/// <summary>
	/// Opening slides lock curLockToOpen-1 for 0.7 s, because the index was already advanced. A
	/// failed check moves the next closed lock out for 0.5 s and back for 0.5 s.
	/// </summary>
	private void Update()
	{
		if (openLock)
		{
            locks[curLockToOpen-1].Translate(50*Time.deltaTime, 10*Time.deltaTime, 0);
			if (Time.time - startTime > 0.7f)
			{
				openLock = false;
				if (curLockToOpen == 3)
				{
					Win();
					return;
				}
			}
		}
		if (openCloseLock)
		{
			if (Time.time - startTime > 1)
			{
				openCloseLock = false;
			}else
			{
                if (Time.time - startTime > 0.5f)
                {
                    locks[curLockToOpen].Translate(-75 * Time.deltaTime, -15 * Time.deltaTime, 0);
                    print("xyi 1");
                }else
                {
                    locks[curLockToOpen].Translate(75 * Time.deltaTime, 15 * Time.deltaTime, 0);
                    print("xyi 2");
                }
			}

		}

		// All three flags are needed so that the comparison uses final totals: canCheck is set by
		// the fourth placement, num1Increased by counter 1 when it stops, and lastCardChanged by
		// field 3 after its flip.
		if (canCheck && num1Increased && lastCardChanged)
		{
			CheckForOpenLock();
		}

		// Resets only after both lock animations end, so the board is not dealt again
		// mid-animation.
		if (waitForLock && !openLock && !openCloseLock)
		{
			ResetAll();
			waitForLock = false;
		}
	}

	/// <summary>
	/// Card strings are a one-digit suit, a slash and a value, so Remove(0,2) leaves the value; for
	/// example "3/10" gives 10. Clearing num1Increased on place 1 makes the check wait until
	/// counter 1 finishes the new count.
	/// </summary>
	private void ChangeNumber(int place, string cardStr)
	{
		int num = int.Parse(cardStr.Remove(0,2));
		numNumbers[place] += num;
		numPlaces[place].IncreaseOn(num);
		if (place == 1)
		{
			num1Increased = false;
		}
	}

	public void Num1Increased()
	{
		num1Increased = true;
	}

	public void LastCardChanged()
	{
			lastCardChanged = true;
	}

	/// <summary>
	/// The four slots outside correctPlaces get two pairs that beat the enemy: cards 0–1 sum above
	/// sum1 and cards 2–3 sum above sum2, in slot order. The two correctPlaces slots get random
	/// decoys from 2 to 10.
	/// </summary>
	private void GenerateCardsList()
	{
		int sum1 = GetSum(cardFieldTxts[4], cardFieldTxts[5]);
		int sum2 = GetSum(cardFieldTxts[6], cardFieldTxts[7]);

		int[] correctPlaces = new int[2];

		correctPlaces[0] = Random.Range(0, 6);
		do
		{
			correctPlaces[1] = Random.Range(0, 6);
		} while (correctPlaces[1] == correctPlaces[0]);

		int[] correctCardNums = new int[4];
		// The first card is rerolled until at most 9 short of the sum, so a second card of 10 or
		// less can pass it. With sum1 15 and a first card of 7, the second is drawn from 9 to 10,
		// giving 16 or 17.
		do
		{
			correctCardNums[0] = Random.Range(2, 11);
		} while (sum1 - correctCardNums[0] > 9);

		correctCardNums[1] = Random.Range(sum1 - correctCardNums[0] < 2 ? 2 : sum1 - correctCardNums[0] + 1,11);

		do
		{
            correctCardNums[2] = Random.Range(2, 11);
		} while (sum2 - correctCardNums[2] > 9);

		correctCardNums[3] = Random.Range(sum2 - correctCardNums[2] < 2 ? 2 : sum2 - correctCardNums[2] + 1, 11);

		int corInx = 0;

		for (int i = 0; i < 6; i++)
		{
			string str = string.Empty;
			if (i != correctPlaces[0] && i != correctPlaces[1])
			{
				// Only the suit is random here; it is rerolled until the name is not already
				// listed, since each card name is one object under cards that gets moved to its
				// slot.
				while (str == string.Empty)
				{
					str = Random.Range(0, 4).ToString() + "/" + correctCardNums[corInx];
					for (int j = 0; j < 6; j++)
					{
						if (str == cardListTxts[j])
						{
							str = string.Empty;
							break;
						}
					}
				}

				corInx++;

				cardListTxts[i] = str;
				Transform card = cards.FindChild(str);
				card.position = cardListPlaces[i].position;
			}
		}

		for (int i = 0; i < 2; i++)
		{
			string str = string.Empty;
			while (str == string.Empty)
			{
				str = GenerateCardsString(2, 10);
				for (int j = 0; j < 6; j++)
				{
					if (str == cardListTxts[j])
					{
						str = string.Empty;
						break;
					}
				}
			}

			cardListTxts[correctPlaces[i]] = str;
			Transform card = cards.FindChild(str);
			card.position = cardListPlaces[correctPlaces[i]].position;
		}
	}

	/// <summary>
	/// Returns listed cards to the origin under cards and empties the names, so the duplicate
	/// checks in GenerateCardsList start from an empty list.
	/// </summary>
	private void ResetCardsList()
	{
		for (int i = 0; i < 6; i++)
		{
			cards.FindChild(cardListTxts[i]).localPosition = Vector3.zero;
			cardListTxts[i] = string.Empty;
		}
	}

	private int GetSum(string str1, string str2)
	{
		return int.Parse(str1.Remove(0,2)) + int.Parse(str2.Remove(0, 2));
	}

	private string GenerateCardsString(int min, int max)
	{
		string result = Random.Range(0, 4).ToString() + "/" + Random.Range(min,max+1).ToString();
		return result;
	}

    /// <summary>
    /// Enemy values run from 4 to 10. The second card of a pair is redrawn from 4 to 9 when both
    /// would contain "10", which keeps each pair at 19 or less; beating 20 would need two cards
    /// above 10.
    /// </summary>
    private void GenerateEnemyCards()
    {
        for (int i = 4; i < 8; i++)
        {
            string str = GenerateCardsString(4,10);
            if (i == 5 || i == 7)
            {
                if (str.Contains("10") && cardFieldTxts[i - 1].Contains("10"))
                {
                    str = GenerateCardsString(4, 9);
                }
            }
            cardFieldTxts[i] = str;
            cardFields[i].ChangeCard(str);
            ChangeNumber(i < 6 ? 2 : 3, str);
        }
    }

	private void ResetPlayerAndEnemyCards()
	{
		for (int i = 0; i < 8; i++)
		{
            cardFields[i].Reset(cardFieldTxts[i]);
		}
	}

	/// <summary>
	/// placeToPlace counts filled player fields from 0 to 4, and calls after the fourth are
	/// ignored. The offered card is moved back to the origin while the field's flip animation shows
	/// the card.
	/// </summary>
	public void TouchCardPlace(int number)
	{
		if (placeToPlace < 4)
		{
			cardFieldTxts[placeToPlace] = cardListTxts[number];
			cardFields[placeToPlace].ChangeCard(cardListTxts[number]);

			cards.FindChild(cardListTxts[number]).localPosition = Vector3.zero;

			ChangeNumber(placeToPlace < 2 ? 0 : 1, cardListTxts[number]);
			placeToPlace++;
			soundManager.Play("pick_a_card", false);
			// After the fourth card the frame is moved away and checking is allowed; otherwise the
			// frame moves to the next field, with z set to -10.
			if (placeToPlace == 4)
			{
				canCheck = true;
				ramka.position = Vector3.zero;
			}
			else{
				Vector3 ramkaPos = cardFields[placeToPlace].transform.localPosition;
				ramkaPos.z = -10f;
				ramka.localPosition = ramkaPos;
			}
		}
	}

	/// <summary>
	/// The order matters: the old field names are hidden before GenerateEnemyCards overwrites
	/// fields 4–7, and the list is emptied before a new one is dealt. After a win, only the
	/// counters used for placement are cleared.
	/// </summary>
	private void ResetAll()
	{
		if (!win)
		{
            for (int i = 0; i < 4; i++)
            {
                numPlaces[i].Reset();
                numNumbers[i] = 0;
            }
        
            ResetPlayerAndEnemyCards();
            GenerateEnemyCards();
        
            ResetCardsList();
            GenerateCardsList();
        
            ResetCardsPlaces();
            Vector3 ramkaPos = cardFields[0].transform.localPosition;
            ramkaPos.z = -10f;
            ramka.localPosition = ramkaPos;
		}

		placeToPlace = 0;
		lastCardChanged = false;
    }

	private void ResetCardsPlaces()
	{
		for (int i = 0; i < 6; i++)
		{
			cardPlaces[i].isTouched = false;
		}
	}

	

	/// <summary>
	/// Ties lose, because both comparisons are strict.
	/// </summary>
	private void CheckForOpenLock()
	{
		canCheck = false;
		if (numNumbers[0] > numNumbers[2] && numNumbers[1] > numNumbers[3])
		{
			curLockToOpen++;
			openLock = true;
             soundManager.Play("win_game", false);
		}else
		{
			openCloseLock = true;
             soundManager.Play("gameover_game", false);
		}
		startTime = Time.time;
		waitForLock = true;
	}

	public void PlayCounterSound()
	{
		soundManager.Play("counter", false);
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
