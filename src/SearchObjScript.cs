/*
 * Makes this object clickable only while GameData.windowIsOpen. Once it is clicked while the
 * animation shows the given last frame, it moves 7 units down every frame at depth -50.
 */
using UnityEngine;

public class SearchObjScript : MonoBehaviour
{
	
	public exSpriteAnimation curAnimation;
	public int animationLastFrameIndex;
	
	private bool move = false;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		if(move)
			transform.position = new Vector3(transform.position.x,transform.position.y - 7f,-50f);
		
		if(GameData.windowIsOpen)
		{
			transform.collider.enabled = true;
		}
		else
		{
			transform.collider.enabled = false;
		}
	}
	
	void OnMouseDown()
	{		
		if(curAnimation != null)
		if(curAnimation.GetCurFrameIndex() == animationLastFrameIndex)
		{
			move = true;
		}
	}
}
