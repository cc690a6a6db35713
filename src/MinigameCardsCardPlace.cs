/*
 * Acts as one offered-card slot named by its index: on its first click it passes that index to the
 * MinigameCards on its grandparent, and ResetCardsPlaces makes it clickable again.
 */
using UnityEngine;

public class MinigameCardsCardPlace : MonoBehaviour 
{
    private MinigameCards parentScript;
    private int number;
    public bool isTouched;

    private void Start()
    {
        number = int.Parse(name);
        parentScript = transform.parent.parent.GetComponent<MinigameCards>();
    }

    private void OnMouseDown()
    {
        if (!isTouched)
        {
			isTouched = true;
			parentScript.TouchCardPlace(number);
        }
        
    }

}
