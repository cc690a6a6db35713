/*
 * Places a shared HintWindow object, fills its font child (child 0) with formatted text for
 * id_text_1, and fades that child and its sprite child (child 1) in or out by adding fade
 * components. Standard instances show the hint whenever they are enabled and hide it when
 * disabled; other instances act as open or close buttons on click. hintWinOpen is a static flag
 * shared by all instances and kept in step with the sprite's alpha, and objToClick is told whether
 * a hint is open.
 */
using UnityEngine;

public class ShowHintWindow : MonoBehaviour {

	public bool standart = true;

	public string id_text_1;

	private Transform window;

	public FullActions objToClick;

	private exSprite windowSprite;

	private exSpriteFont font;

	public float x;
	public float y;

	/// <summary>
	/// Static, so the first instance to start records the window's position and every later x, y is
	/// an offset from it. If that first position is exactly 0,0, each later Start reads it again.
	/// </summary>
	private static float initX = 0;
	private static float initY;

	public bool openWindow;
	public bool closeWindow;

	public static bool hintWinOpen;

	public int charsOnString = 20;

	// Use this for initialization
	void Start () 
	{
		
		window = GameObject.Find("HintWindow").transform;

		if (!window)
		{
			Debug.LogError("Can't find HintWindow object");
		}

		windowSprite = window.GetChild(1).gameObject.GetComponent<exSprite>();
		font = window.GetChild(0).gameObject.GetComponent<exSpriteFont>();

		if (initX == 0 && initY == 0)
		{
				Debug.LogError("--------------------------------------------------------------------------------");
				initX = window.position.x;
				initY = window.position.y;
		}

		if (standart)
		{
			DeleteComponent();
			ShowWindow();
			hintWinOpen = true;
			if (objToClick)
			{
				objToClick.clickableOnHintWinIsOpen = true;
			}
		}
	}

	/// <summary>
	/// Removes any pending fade-out so it does not run alongside the fade-in that ShowWindow adds.
	/// </summary>
	void DeleteComponent()
	{
		if (font.gameObject.GetComponent<AutoAlphaDown>())
		{
			Destroy(font.gameObject.GetComponent<AutoAlphaDown>());
		}

		if (windowSprite.gameObject.GetComponent<AutoAlphaDown>())
		{
			Destroy(windowSprite.gameObject.GetComponent<AutoAlphaDown>());
		}
	}

	void ShowWindow()
	{
		window.position = new Vector3(initX+x, initY+y,window.position.z);
		font.text = GlobalTextFormating.createTextArray(id_text_1,charsOnString);
		SetOneAlpha();

	}

	void SetZeroAlpha()
	{
		font.gameObject.AddComponent<AutoAlphaDown>();
		windowSprite.gameObject.AddComponent<AutoAlphaDown>();
	}

	void SetOneAlpha()
	{
		font.gameObject.AddComponent<AutoUpAlphaFont>();
		windowSprite.gameObject.AddComponent<AutoUpAlphaFont>();
	}

	void OnEnable()
	{
		// The first enable comes before Start, which shows the window itself.
		if (standart && font)
		{
			DeleteComponent();
			ShowWindow();
			hintWinOpen = true;
			if (objToClick)
			{
				objToClick.clickableOnHintWinIsOpen = true;
			}
		}
	}

	void OnDisable()
	{
		if (standart)
		{
			SetZeroAlpha();
			hintWinOpen = false;
			if (objToClick)
			{
				objToClick.clickableOnHintWinIsOpen = false;
			}
		}
	}

	void Update()
	{
		// Keeps the static flag matching what is visible. Any alpha above zero counts as open, so
		// the flag stays true until a fade-out reaches zero.
		if (windowSprite.color.a > 0 && !hintWinOpen)
		{
			hintWinOpen = true;
		}

		if (windowSprite.color.a <= 0 && hintWinOpen)
		{
			hintWinOpen = false;
		}
	}

	void OnMouseDown()
	{
		if (closeWindow)
		{
			SetZeroAlpha();
			hintWinOpen = false;
			if (objToClick)
			{
				objToClick.clickableOnHintWinIsOpen = false;
			}
		}

		if (openWindow)
		{
			// Here x and y are absolute coordinates, not offsets from the recorded start, and they
			// are used only when both are non-zero.
			if (x != 0 && y != 0)
			{
				window.transform.position = new Vector3(x,y,transform.position.z);
			}
			
			font.text = GlobalTextFormating.createTextArray(id_text_1,charsOnString);

			SetOneAlpha();
			hintWinOpen = true;
			if (objToClick)
			{
				objToClick.clickableOnHintWinIsOpen = true;
			}
		}
	}
}
