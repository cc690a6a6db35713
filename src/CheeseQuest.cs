/*
 * Cuts the cheese when it is clicked while "fknife" is the attached object. The click activates
 * and starts CheeseAnimations and destroys "market.cheese.1". Update waits for AnimationIsEnd,
 * then reveals the "market.items.cheese" sprite and destroys this object. Unlike BagQuest, this
 * code leaves the knife in the inventory and in the scene.
 */
using UnityEngine;

public class CheeseQuest : MonoBehaviour
{

	GameObject ActivatorObj; 
	GameObject CheeseAnimations; 
	GameObject InventoryClass; 
	exSprite FinalObj; 
	xmlWorkEx2D xmlAnim; 

	void Start () 
	{	
		ActivatorObj =  GameObject.Find("fknife");
		CheeseAnimations = GameObject.Find("CheeseAnimations");
		CheeseAnimations.SetActive(false);
		InventoryClass=GameObject.Find("_inventoreBehavior");
		xmlAnim=CheeseAnimations.GetComponent<xmlWorkEx2D>();
		FinalObj=GameObject.Find("market.items.cheese").GetComponent<exSprite>();
	}	
	
	void Update()
	{		
		if(xmlAnim.AnimationIsEnd)
		{			
			xmlAnim.AnimationIsEnd=false;
			FinalObj.color=new Color(1,1,1,1);
			Destroy(this.gameObject);
		}
		
	}
	
	void OnMouseDown()
	{
		if(ActivatorObj!=null && GameData.atachedObject==ActivatorObj.name)

		{
			CheeseAnimations.SetActive(true);			
			xmlAnim.StartAnimation();
			Destroy(GameObject.Find("market.cheese.1"));	
			// The object stays until Update has revealed the cheese; without its collider the
			// click does not run again.
			collider.enabled = false;
		}
		
		
	}
}
