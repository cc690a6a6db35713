/*
 * Runs a 3x3 swap puzzle of digit buttons 1–9, plus a child "15" holding column and row
 * indicators. Touching one button selects it. Touching an adjacent one swaps the pair over one
 * second, then rechecks the lines they occupy. Each line whose digits sum to 15 lights its
 * indicator. When all six are lit, the win plays a sound, toggles the object lists and saves the
 * disabled names. Grid cells live in `col`/`row` fields, not in positions.
 */
using UnityEngine;

public class Kassa : MonoBehaviour 
{
	public GameObject[] disableObjects;
	public GameObject[] enableObjects;
	private Transform f15;
	private int touched;
	
	/// <summary>
	/// `col` and `row` (1..3) are the button's current logical cell and change on each swap;
	/// `digit` never changes.
	/// </summary>
	public struct button
	{
		public Transform transform;
		public int col;
		public int row;
		public int digit;
	}
	
	private button[] buttons;
	private Transform col1,col2,col3,row1,row2,row3;
	
	private bool changePosition;
	private Vector3 pos1,pos2;
	private int mov1,mov2;
	private float startTime;
	private MinigameSoundManager soundManager;
	
	void Start()
	{
		OpenCloseInventory.panelIsClosed = true;
		OpenCloseInventory.MiniGameIsActive = true;
		
		soundManager = transform.GetComponent<MinigameSoundManager>();

		buttons = new button[9];
		// Every child other than "15" must be named with an integer 1..9, or the parse or the
		// array index fails.
		foreach(Transform child in transform)
		{
			if(child.name!="15")
			{
			 	int num = int.Parse(child.name);
				buttons[num-1].transform = child;
				buttons[num-1].digit = num;
				
				// The start cell follows from the digit: col = (num-1)%3+1, row = (num-1)/3+1. For
				// example, 6 gives col 3, row 2.
				if(num==1||num ==4||num==7)
					buttons[num-1].col = 1;
				else if(num==2||num ==5||num==8)
					buttons[num-1].col = 2;
				else if(num==3||num ==6||num==9)
					buttons[num-1].col = 3;
				if(num==1||num ==2||num==3)
					buttons[num-1].row = 1;
				else if(num==4||num ==5||num==6)
					buttons[num-1].row = 2;
				else if(num==7||num ==8||num==9)
					buttons[num-1].row = 3;
			}
			else
				f15 = child;
		}
		
		col1 = f15.FindChild("col1");
		col2 = f15.FindChild("col2");
		col3 = f15.FindChild("col3");
		row1 = f15.FindChild("line1");
		row2 = f15.FindChild("line2");
		row3 = f15.FindChild("line3");
		
		
		
		// Checks all lines once so the indicators match the starting layout.
		for(int i=1;i<4;i++)
		{
			CheckCol(i);
			CheckRow(i);
		}
		
	}

	/// <summary>
	/// `touched` holds the selected digit, 0 meaning none. Touches are ignored while a swap is
	/// animating.
	/// </summary>
	public void TouchButton(int numb)
	{
		if(!changePosition)
		{
			// Touching a neighbour of the selection swaps them, touching the selection again
			// deselects it, and any other touch moves the selection.
			if(touched!=0&&IsNear(numb,touched))
			{
				// `SwitchTouched` indexes by `touched`, so the highlight is turned off before
				// `touched` is changed.
				SwitchTouched(false);
				changePosition = true;
				mov1 = numb;
				mov2 = touched;
				pos1 = buttons[mov1-1].transform.localPosition;
				pos2 = buttons[mov2-1].transform.localPosition;
				startTime = Time.time;
				touched=0;
				soundManager.Play("move_buttons", false);
			}
			else if(touched==numb)
			{
				SwitchTouched(false);
				touched=0;
				soundManager.Play("use_kassa", false);
			}
			else 
			{
				if(touched!=0)
					SwitchTouched(false);
				touched = numb;
				SwitchTouched(true);
				soundManager.Play("use_kassa", false);
			}
		}
		
		
	}
	
	void Update()
	{
		if(changePosition)
		{
			// The Lerp factor is elapsed seconds, which Lerp clamps to 1, so the swap lasts one
			// second.
			buttons[mov1-1].transform.localPosition= Vector3.Lerp(pos1,pos2, Time.time-startTime);
			buttons[mov2-1].transform.localPosition= Vector3.Lerp(pos2,pos1, Time.time-startTime);
			// Logical cells are exchanged only after the animation ends.
			if(Time.time-startTime>1)
			{
				changePosition = false;
				int col = buttons[mov1-1].col;
				int row = buttons[mov1-1].row;
				buttons[mov1-1].col = buttons[mov2-1].col;
				buttons[mov1-1].row = buttons[mov2-1].row;
				buttons[mov2-1].col = col;
				buttons[mov2-1].row = row;
				CheckFor15(buttons[mov1-1].col,buttons[mov2-1].col,buttons[mov1-1].row,buttons[mov2-1].row);
				CheckForWin();
			}
		}
	}
	
	/// <summary>
	/// Only the lines of the two swapped cells can change their sums. A horizontal swap shares one
	/// row, so that row is checked once.
	/// </summary>
	void CheckFor15(int col1, int col2, int row1, int row2)
	{
		CheckCol(col1);
		if(col2!=col1)
			CheckCol(col2);
		CheckRow(row1);
		if(row2!=row1)
			CheckRow(row2);
	}
	void CheckCol(int col)
	{
		int sum = 0; 
		for(int i=0;i<9;i++)
		{
			if(buttons[i].col==col)
				sum+=buttons[i].digit;
		}
		// For example, digits 2, 7 and 6 in one column sum to 15 and light it.
		SwitchCol15(col,sum==15);
	}
	void CheckRow(int row)
	{
		int sum = 0; 
		for(int i=0;i<9;i++)
		{
			if(buttons[i].row==row)
				sum+=buttons[i].digit;
		}
		SwitchRow15(row,sum==15);
	}
	
	void SwitchCol15(int col, bool is15)
	{
		switch(col)
		{
		case 1:
			col1.FindChild("on").gameObject.SetActive(is15);
			col1.FindChild("off").gameObject.SetActive(!is15);
			break;
		case 2:
			col2.FindChild("on").gameObject.SetActive(is15);
			col2.FindChild("off").gameObject.SetActive(!is15);
			break;
		case 3:
			col3.FindChild("on").gameObject.SetActive(is15);
			col3.FindChild("off").gameObject.SetActive(!is15);
			break;
		}
		
		// The coin sound plays on every column check that sums to 15, including rechecks of a
		// column already lit; row checks play nothing.
		if(is15)
			soundManager.Play("use_kassa_coin", false);
	}
	void SwitchRow15(int row, bool is15)
	{
		switch(row)
		{
		case 1:
			row1.FindChild("on").gameObject.SetActive(is15);
			row1.FindChild("off").gameObject.SetActive(!is15);
			break;
		case 2:
			row2.FindChild("on").gameObject.SetActive(is15);
			row2.FindChild("off").gameObject.SetActive(!is15);
			break;
		case 3:
			row3.FindChild("on").gameObject.SetActive(is15);
			row3.FindChild("off").gameObject.SetActive(!is15);
			break;
		}
	}
	/// <summary>
	/// Adjacent means equal in one axis and differing by exactly one in the other, so diagonal
	/// buttons are not neighbours.
	/// </summary>
	bool IsNear(int num1,int num2)
	{
		if((Mathf.Abs(buttons[num1-1].col-buttons[num2-1].col)==1)&&buttons[num1-1].row==buttons[num2-1].row||
		(buttons[num1-1].col==buttons[num2-1].col)&&(Mathf.Abs(buttons[num1-1].row-buttons[num2-1].row)==1))
			return true;
		return false;
	}
	void SwitchTouched(bool check)
	{
		buttons[touched-1].transform.FindChild("on").gameObject.SetActive(check);
		buttons[touched-1].transform.FindChild("off").gameObject.SetActive(!check);
	}
	
	void CheckForWin()
	{
		// The win reads indicator states instead of recomputing sums, so it relies on every
		// affected line having been checked.
		if(col1.FindChild("on").gameObject.activeSelf&&col2.FindChild("on").gameObject.activeSelf&&col3.FindChild("on").gameObject.activeSelf&&
		row1.FindChild("on").gameObject.activeSelf&&row2.FindChild("on").gameObject.activeSelf&&row3.FindChild("on").gameObject.activeSelf)
		{
			GlobalEffects.PlaySound("fine_games", false);
			
			OpenCloseInventory.MiniGameIsActive = false;
			
			for(int i = 0; i < enableObjects.Length; i++)
			{
				enableObjects[i].SetActive(true);
			}

			for(int i = 0; i < disableObjects.Length; i++)
			{
			    disableObjects[i].SetActive(false);
                // Each disabled object's name is saved as it is hidden.
                SaveLoad.SaveDisableObjects(disableObjects[i].name);
			}
		}
	}
}
