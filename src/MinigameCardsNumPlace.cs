/*
 * Shows a counter from 0 to 20 by switching digit objects and counts up one unit every 0.15 s
 * toward a target raised by IncreaseOn. Meanwhile it flickers three scoreboard backgrounds every
 * 0.05 s. Indices 0–9 hold the digit children, 10 the "10" child, 11 "00" and 12 "20". When
 * counter 1 reaches its target, it tells its grandparent MinigameCards through Num1Increased.
 * Reset puts the display back to zero and clears the target and the timers.
 */
using UnityEngine;

public class MinigameCardsNumPlace : MonoBehaviour 
{
    private float step = 0.15f;
    private float stepBoard = 0.05f;
    private float startTime;
    private float startBackTime;
    private int curNum;
    private int nextNum;
    private bool change;
    private GameObject[] nums;
    private GameObject[] backs;
    private int numOfChange;
    private int numOfPlace;
    private MinigameCards parentScript;

    private void Awake()
    {
        nums = new GameObject[13];
        for (int i = 0; i < 10; i++)
        {
            nums[i] = transform.FindChild(i.ToString()).gameObject;
        }
        nums[10] = transform.FindChild("10").gameObject;
        nums[11] = transform.FindChild("00").gameObject;
        nums[12] = transform.FindChild("20").gameObject;
    }

    private void Start()
    {
        numOfPlace = int.Parse(name);
        if (numOfPlace == 1)
        {
			parentScript = transform.parent.parent.GetComponent<MinigameCards>();
        }
        backs = new GameObject[3];
        Transform scoreBoard = transform.parent.parent.FindChild("scoreboard");
        for (int i = 0; i < 3; i++)
        {
            // Even-numbered counters use the scoreboard's "up" backgrounds and odd-numbered ones
            // its "down" backgrounds.
            if (numOfPlace % 2 == 0)
            {
                backs[i] = scoreBoard.FindChild("up"+i.ToString()).gameObject;
            }else
            {
                backs[i] = scoreBoard.FindChild("down" + i.ToString()).gameObject;
            }
        }
    }

    private void Update()
    {
        if (change)
        {
            // startBackTime stays fixed while counting, so the threshold grows by 0.05 s per
            // change. Changes 0, 4, 8 and so on show backs[2]; the others toggle backs[0] and set
            // backs[1] to its opposite.
            if (Time.time - startBackTime > (numOfChange+1)*stepBoard)
            {
                if (numOfChange % 4 == 0)
                {
                    backs[1].SetActive(false);
                    backs[2].SetActive(true);
                }else
                {
                    backs[0].SetActive(!backs[0].activeSelf);
                    backs[1].SetActive(!backs[0].activeSelf);
                    if (backs[2].activeSelf)
                    {
                        backs[2].SetActive(false);
                    }
                }
                numOfChange++;
            }
            if (Time.time - startTime > step)
            {
                // For values 10 to 19, the ones digit is nums[curNum-10] shown beside nums[10].
                // Going from 9 to 10 hides nums[9] and nums[11], then shows nums[10] and nums[0].
                // At 20, nums[12] replaces nums[10].
                if (curNum < nextNum)
                {
                    startTime = Time.time;
                    if (curNum < 10)
                    {
                        nums[curNum].SetActive(false);
                    }
                    else if (curNum < 20)
                    {
                        nums[curNum - 10].SetActive(false);
                    }
                    else
                    {
                        nums[0].SetActive(false);
                    }
                    curNum++;
                    if (curNum < 10)
                    {
                        nums[curNum].SetActive(true);
                    }
                    else if (curNum < 20)
                    {
                        if (curNum == 10)
                        {
                            nums[11].SetActive(false);
                            nums[10].SetActive(true);
                        }
                        nums[curNum - 10].SetActive(true);
                    }else
                    {
                        nums[12].SetActive(true);
                        nums[10].SetActive(false);
                        nums[0].SetActive(true);
                    }


                }else
                {
                    change = false;
                    startTime = 0;
                    startBackTime = 0;
                    if (numOfPlace == 1)
                    {
                        parentScript.Num1Increased();
                    }
                    if (backs[0].activeSelf)
					{
						backs[0].SetActive(false);
					}
					if (backs[1].activeSelf)
					{
						backs[1].SetActive(false);
					}
					backs[2].SetActive(true);
                    numOfChange = 0;
                }
            }
        }    
    }

    /// <summary>
    /// A startTime of 0 means the counter is idle. An increase during counting only raises the
    /// target and does not restart the timers.
    /// </summary>
    public void IncreaseOn(int num)
    {
        if (startTime == 0)
        {
            startTime = Time.time;
			startBackTime = Time.time;
		}
		change = true;
        nextNum += num;
    }

    public void Reset()
    {
        
        nums[10].SetActive(false);
        nums[11].SetActive(true);
		nums[12].SetActive(false);
		if (curNum < 10)
		{
			nums[curNum].SetActive(false);
		}else
		{
			print(curNum);
			nums[curNum-10].SetActive(false);
		}
		nums[0].SetActive(true);
        curNum = 0;
        nextNum = 0;
        startTime = 0;
		startBackTime = 0;
    }
}
