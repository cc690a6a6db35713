/*
 * Reports the earring's trigger contacts to the MinigameMage on its direct parent: HookBox catches
 * it and an object named "0" wins.
 */
using UnityEngine;

public class MinigameMageEarring : MonoBehaviour 
{
    private MinigameMage parentScript;

	private void Start()
	{
		parentScript = transform.parent.GetComponent<MinigameMage>();
	}

	private void OnTriggerEnter(Collider other)
	{
        if (other.name == "HookBox")
        {
            parentScript.CatchEarring();    
        }else if (other.name == "0")
        {
            parentScript.Win();
        }
	}
}
