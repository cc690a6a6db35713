/*
 * Flies a sprite onto the final window once that window is shown and opaque, fades the sprite out,
 * then sets the active flag of the SetActiveObjHOG found among the window's children. Update runs
 * in two phases split by stop: moving, then fading.
 */
using UnityEngine;



public class FinalObjFly : MonoBehaviour
{
    public Transform finalWin;
    public SetActiveObjHOG activator;    
    private exSprite finalWinSprite;
    private bool stop = false;
    private exSprite thisSp;
    private float smooth = 1f;
    
    float alpha = 1f;
    
    // Use this for initialization
    void Start()
    {
        finalWinSprite = finalWin.gameObject.GetComponent<exSprite>();
        thisSp = gameObject.GetComponent<exSprite>();

        // If several children carry SetActiveObjHOG, the last one in order is kept.
        foreach (Transform child in finalWin)
        {
            if (child.gameObject.GetComponent<SetActiveObjHOG>())
            {
                activator = child.gameObject.GetComponent<SetActiveObjHOG>();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {


        //------------------ рулим 
        if (stop == false)
        {            
            if (finalWin != null && finalWin.gameObject.activeSelf)
            {
                if (finalWinSprite.color.a >= 1)
                {
                    Vector3 temp = new Vector3(finalWin.position.x, finalWin.position.y, -600f);
                    // smooth grows by 0.1 every frame, so the Lerp step grows too. At 60 fps the
                    // first step is about 0.0167 × 1.1 ≈ 0.018 of the remaining distance.
                    transform.position = Vector3.Lerp(transform.position, temp, Time.deltaTime * (smooth+=0.1f));
                }
            }
            if (finalWin)
            {
                // Flight ends once the sprite is higher than 55 units below the window's position.
                if (finalWin.transform.position.y - 55 < transform.position.y)
                {
                    stop = true;
                }
            }
        }    
        //--------------------
        else
        {

            {
                if (thisSp != null)                
                {
                    // Alpha drops by 0.1 a frame, so the fade takes about ten frames before the
                    // activator is triggered and this component removed.
                    if (thisSp.color.a > 0f)
                    {
                        thisSp.color = new Color(1f, 1f, 1f,alpha-=0.1f);  // make it go transparent;
                                          
					}
					else{
						if (!activator.active)
		                {
		                    activator.active = true;
		                }
		                
		                Destroy(this);								
                }
                }
            }



        }
    }
}
