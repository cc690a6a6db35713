/*
 * Forwards press and release of this cube, identified by its numeric name, to the
 * `Lock1234Minigame` on its grandparent.
 */
using UnityEngine;

public class Lock1234Cube : MonoBehaviour
{
	private Lock1234Minigame parentScript;
	private int number;
	private bool down;
	void Start()
	{
		number = int.Parse(name);
		parentScript = transform.parent.parent.GetComponent<Lock1234Minigame>();
	}
	
	void OnMouseDown()
	{
		down = true;
		parentScript.TouchCube(true, number);
	}
	
	void OnMouseUp()
	{
		parentScript.TouchCube(false, number);
		down = false;
	}
	
	void Update()
	{
		// While held, a pointer with x above -120 and y below -70 counts as a release. `down` is
		// cleared so this fires once, and the later `OnMouseUp` still sends its own release.
		if(down)
		{
			if(GetMousePos().x>-120)
			{
				if(GetMousePos().y<-70)
				{
					down=false;
					print("mouse up in minigame");
					parentScript.TouchCube(false, number);
				}
			}
		}
	}
	public Vector2 GetMousePos()
	{
		// Takes the world point one unit along the camera ray through the cursor and keeps only x
		// and y.
		Ray temp = Camera.main.ScreenPointToRay (Input.mousePosition);
		return new Vector2(temp.GetPoint(1).x,temp.GetPoint(1).y);
	}
}
