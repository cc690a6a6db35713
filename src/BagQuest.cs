/*
 * Opens the bag when it is clicked while "fknife" is the attached object. The click plays the bag
 * animation, removes the knife from the inventory and the scene, and shows the fixed bag sprite.
 * Update then waits for the animation's AnimationIsEnd flag before revealing the cheese sprite and
 * destroying this object.
 */
using UnityEngine;

public class BagQuest : MonoBehaviour
{
	
	GameObject ActivatorObj; 
	GameObject Animations; 
	GameObject InventoryClass; 
	exSprite FinalObj; 
	xmlWorkEx2D xmlAnim; 


	void Start () 
	{	
		ActivatorObj =  GameObject.Find("fknife");
		Animations = GameObject.Find("bagAnimation");
		// bagAnimation is found before it is deactivated, because GameObject.Find does not return
		// inactive objects.
		Animations.SetActive(false);
		InventoryClass=GameObject.Find("_inventoreBehavior");
		xmlAnim=Animations.GetComponent<xmlWorkEx2D>();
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
			Animations.SetActive(true);			
			xmlAnim.StartAnimation();
			InventoryClass.GetComponent<Inventory>().deleteItem(131,ActivatorObj);
			Destroy(ActivatorObj);
			GameObject.Find("market.bag.fix2").GetComponent<exSprite>().color=new Color(1,1,1,1);
			// The object stays until Update has revealed the cheese; without its collider the
			// click does not run again.
			collider.enabled = false;
		}


	}
}
