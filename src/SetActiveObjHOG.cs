/*
 * Keeps a result sprite and its button hidden and unclickable until another script sets active.
 * The next Update then shows both, adds ObjectID to the inventory and removes this component.
 */
using UnityEngine;

public class SetActiveObjHOG : MonoBehaviour {
    
    public bool active;
    
    public GameObject activatedButtonColider;

    public GameObject inventarScriptObj;
	private Inventory inventarClass;
	public int ObjectID;
    // Use this for initialization
    void Start()
    {


        gameObject.GetComponent<exSprite>().enabled = false;
		
				
        if (activatedButtonColider)
        {
            activatedButtonColider.collider.enabled = false;
        }		
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {

            gameObject.GetComponent<exSprite>().enabled = true;
            activatedButtonColider.collider.enabled = true;
            // Clearing active and destroying the component ensure the item is added only once.
            active = false;
						
			inventarClass = GameObject.Find ("_inventoreBehavior").GetComponent<Inventory> ();
			inventarClass.addItemToInventory(ObjectID);
			
			Destroy(this);
        }
    }
}
