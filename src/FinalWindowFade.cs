/*
 * Fades a window and its sprite children in from transparent, while a separate fade object kept
 * just behind it darkens to 0.6 alpha.
 */
using UnityEngine;

public class FinalWindowFade : MonoBehaviour {

    exSprite fadeObj;

    float fadeSpeed = 2.5f;
    bool fadeUp = true;

		// Use this for initialization
		void Start () {
            fadeObj = GameObject.Find("FadeObject").GetComponent<exSprite>();
            // Start clears the fade object and each exSprite on the window and its direct children
            // to alpha 0, so the fade always begins from invisible.
            fadeObj.color = new Color(0, 0, 0, 0);

            gameObject.GetComponent<exSprite>().color = new Color(1, 1, 1, 0);

            foreach (Transform child in transform)
            {
                if (child.GetComponent<exSprite>())
                {
                    child.GetComponent<exSprite>().color = new Color(1, 1, 1, 0);
                }
            }
		}
		
		// Update is called once per frame
		void Update () {
            if (fadeUp) {
                // Only the window's own sprite decides when fading stops, once FadeUpExSprite
                // returns true for it; the results for the children and the fade object are
                // ignored.
                fadeUp = !GlobalEffects.FadeUpExSprite(gameObject.GetComponent<exSprite>(), 1, fadeSpeed);
                foreach (Transform child in transform)
                    if (child.GetComponent<exSprite>())
                        GlobalEffects.FadeUpExSprite(child.GetComponent<exSprite>(), 1, fadeSpeed);
				
				// The fade object is kept 2 units further along z than the window and follows it
				// if the window moves.
				if (fadeObj.transform.position != new Vector3(transform.position.x, transform.position.y, transform.position.z + 2)){
					fadeObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 2); 
				}
				GlobalEffects.FadeUpExSprite(fadeObj, 0.6f, fadeSpeed);
            }
		}
}
