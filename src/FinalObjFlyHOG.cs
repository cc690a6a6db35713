/*
 * Launches result sprites one after another onto the HOG result screen, then reveals the screen's
 * activator, OK button and end particles. All instances share the static nextFly. An instance
 * starts flying when its flyTurn equals nextFly and, shortly after, calls FlyNext to pass the turn
 * on. Each sprite moves toward the screen until it is high enough, then waits for nextFly to reach
 * 8 before fading out. When faded, it reveals the activator. The flyTurn 7 instance also grows the
 * activator back to full size, while the others remove themselves.
 */
using UnityEngine;

public class FinalObjFlyHOG : MonoBehaviour {
   
    public ActivateExitButtonAddObjToInventar activator;     
    private Transform finalWin;
    private exSprite finalWinSprite;
    private bool stop = false;
    private exSprite thisSp;        	
    private Vector3 ActivatorOriginalScale;
    private exSprite ActivatorSprite;
    
    private static GameObject ParticlePlayOnEnd;
    
    private static exSpriteFont okButtonFont;
	public int flyTurn;//which is now turn to fly
	
	/// <summary>
	/// Static, so every instance sees the same turn; Start resets it to 0 in each instance.
	/// </summary>
	private static int nextFly=0;// establish flight sequence
 
	
	private bool startMove;//prepare fly
	
	float smooth = 10.2f;
	
	
	
	Transform finalWn;
	
	GameObject button;

    float alpha = 1f;

    static GameObject finBtn;

    bool nowFly;
       
	void Awake(){		
	
		GameObject activeWin = GameObject.Find("HUD.HOG.resultscreen");
		if(activeWin) finalWn = activeWin.transform;
		// finalWin is private and starts null, so the result screen is always looked up here,
		// including when it is disabled.
		if(!finalWin){
			
				GameObject winFd = 
				ObjectsRef.FindDisabledObjectOnPlayMode("HUD.HOG.resultscreen",typeof(GameObject))
				as GameObject;						
			
			finalWin = winFd.transform;

		}
	}

    // Use this for initialization

	
    void Start()
    {	
    	finBtn=ObjectsRef.FindDisabledObjectOnPlayMode("HID.HOG.okanim",typeof(GameObject))
			as GameObject;	
			
		
    	if(finBtn){
    		// The OK button stays unclickable until a fully faded sprite re-enables it at the end.
    		finBtn.collider.enabled=false;
    	}	
		
		
		
		nextFly=0;
	          
	  if(GameObject.Find("HOG_result_effect")){
        ParticlePlayOnEnd=GameObject.Find("HOG_result_effect");
            if( ParticlePlayOnEnd.activeInHierarchy){
                ParticlePlayOnEnd.SetActive(false); 
            }
	  }	  
        finalWinSprite = finalWin.GetComponent<exSprite>();
		
        thisSp = gameObject.GetComponent<exSprite>();

        foreach (Transform child in finalWin){
            		
            // Only the activator whose currentHog matches the current HOG is used. It is shrunk to
            // a tenth of its size here and grown back at the end.
            if (child.gameObject.GetComponent<ActivateExitButtonAddObjToInventar>()
			&&GameData.currentHog ==child.gameObject.GetComponent<ActivateExitButtonAddObjToInventar>().currentHog)
			{
                
                activator=child.gameObject.GetComponent<ActivateExitButtonAddObjToInventar>();
                               			                
                ActivatorOriginalScale=activator.transform.localScale;				
				activator.transform.localScale=new Vector3(0.1f,.1f,activator.transform.localScale.z);
                
				
                ActivatorSprite = activator.GetComponent<exSprite>();
            }
        }




                            
                             
                             
    }
	
	void FlyNext(){
		nextFly++;
	} 

    // Update is called once per frame
    void Update()
    {

		if(finalWinSprite && flyTurn==nextFly){													            
            if (finalWinSprite.color.a >=1f && startMove == false && !nowFly)
            {     
                if (thisSp.color.a >= 1f)
                {
		
                    nowFly = true;
					startMove = true;
					// The turn is passed on after 0.15 s, or after 0.20 s from turn 7; that last
					// increment brings nextFly to 8.
					if(nextFly!=7){
						Invoke("FlyNext",0.15f);
					}
					else{
						Invoke("FlyNext",0.20f);
					}
				}
			}
		} 


        //------------------ рулим 

        if (!startMove)
        {            
            return;
        }
        



        if (stop == false){

			  
            if (finalWin)
            {
                if (finalWin.gameObject.activeSelf)
                {
                    if (finalWinSprite.color.a >= 1)
                    {	                    	                    	                    	                    	                    	
						Vector3 temp = new Vector3(finalWin.position.x, finalWin.position.y, -1000f);
                        // smooth starts at 10.2 and rises 0.1 per frame, so at 60 fps the first
                        // step covers about 0.17 of the distance. Once deltaTime × smooth reaches
                        // 1, Lerp lands on the target.
                        transform.position = Vector3.Lerp(transform.position, temp, Time.deltaTime * (smooth+=0.1f));	
                                    
                    }
                }
                if(finalWin.transform.position.y - 55 < transform.position.y )
                {
                    stop = true;
                }
            }
        }          
        else
        {
            {
                if (thisSp != null)                
                {
					// Fading waits until nextFly is 8, that is until turn 7 has been passed on, so
					// no sprite vanishes before the last one has started.
					if(nextFly==8){
						if (thisSp.color.a > 0f){																	
	                    	thisSp.color = new Color(1f, 1f, 1f,alpha-=0.1f);  // make it go transparent;                  									
						}
                	}
                }
            }



        }



		
        // This check runs in both phases, but alpha only reaches zero through the fade above, so
        // it fires once the sprite is invisible and the last turn has passed.
        if (thisSp.color.a <= 0f && nextFly==8)
        {		       
            if (!activator.active)
            {
                activator.active = true;
            }
                                 
                                               
            ActivatorSprite = activator.GetComponent<exSprite>();
            ActivatorSprite.color = new Color(1f, 1f, 1f, 1f);
			
						
			activator.gameObject.SetActive(true);
			

			//Button
			okButtonFont=GameObject.Find("Ok_hog_txt").GetComponent<exSpriteFont>();					
			if(okButtonFont){
            	okButtonFont.topColor = new Color(1,1,1,1);
            	okButtonFont.botColor = new Color(1,1,1,1);
			}
			
			if(finBtn){
    				finBtn.collider.enabled=true;
    		}	
			
			
			
			//-----------------------------------------------
            
            if (ParticlePlayOnEnd != null && !ParticlePlayOnEnd.activeInHierarchy)
            {
                ParticlePlayOnEnd.SetActive(true);
                // The particles are placed at the activator's x and y, 2 units lower in z.
                ParticlePlayOnEnd.transform.position = new Vector3(activator.transform.position.x, activator.transform.position.y, activator.transform.position.z - 2);
            }
			
			
			// Only the flyTurn 7 instance grows the activator, by 0.1 per frame while its x scale
			// is below 1, which is about nine steps from 0.1. Every other instance removes itself
			// on its first pass here.
			if(activator.transform.localScale.x<1.0f && flyTurn==7 ){
				var newScale= new Vector3 ( 
						activator.transform.localScale.x+0.1f,				
						activator.transform.localScale.y+0.1f,
						activator.transform.localScale.z);
				activator.transform.localScale=newScale;
			}
			else{
				Destroy(this);	
			}
			
			//---------------
        }
    }
}
