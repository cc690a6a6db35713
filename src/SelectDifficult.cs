/*
 * Makes a sprite act as a difficulty button: releasing a click darkens it and sets the shared
 * Difficult to easy or hard, which CreateUserData stores.
 */
using UnityEngine;

public class SelectDifficult : MonoBehaviour {

	public static string Difficult = string.Empty;
	public bool easy;
	public bool expert;
	
	private bool clicked;
	private exSprite sprite;
	private static  bool clickedOnBtn;
	
	private Color selectedColor  = new Color (0.47f, 0.47f, 0.47f, 1.0f);
	private Color stdColor = Color.white;
	
	private void Start()
	{
		sprite = gameObject.GetComponent<exSprite>();
	}
	
	private void Update()
	{
		// The static flag is set by a press on any of these buttons, so a new press clears a
		// selected button's color before the release selects again.
		if(clickedOnBtn) {
			if(Input.GetMouseButtonDown(0) && clicked) {
				clicked = false;
				sprite.color = stdColor;
			}
		}
	}
	
	private void OnMouseDown()
	{
		clickedOnBtn = true;
	}
	
	private void OnMouseUp()
	{
		clickedOnBtn = false;
		
		if(!clicked) {
			sprite.color = selectedColor;
			clicked = true;
			if(easy) {
				Difficult = "easy";
				print("Set difficult: Easy ");
			}
			if( expert ) {
				Difficult = "hard";
				print("Set difficult: Hard ");
			}
		}
		
	}
}
