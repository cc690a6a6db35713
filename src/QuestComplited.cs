/*
 * Shows the final window once the shared static counter, set to objectCount in Start and lowered
 * by each found object, reaches zero or less.
 */
using UnityEngine;

public class QuestComplited : MonoBehaviour {

    public int objectCount;
    public static int counter;
    public exSprite fadeSprite;


    public exSprite FinalWindowSprite;
    public Transform finalWindow;

    float alpha = 0f;
    float windowAlpha = 0f;
    public float fadeSpeed = 0.01f;


    // Use this for initialization
    void Start () {
        counter =  objectCount;
        finalWindow.gameObject.SetActive(false);
	}


    // Update is called once per frame
    void Update () {   
		if(counter<=0){
			finalWindow.gameObject.SetActive(true);
			finalWindow.gameObject.GetComponent<exSprite>().color = new Color (1,1,1,1);
            
            // Raising counter to 100 keeps the window from being re-shown every frame.
            counter = 100;

    }
        
	
	}
}
