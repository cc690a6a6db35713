/*
 * Swings a cell that holds one child picture per HOG. Init shows only the current HOG's child, as
 * a black silhouette, and hides the completion child. When end is set, Update swings the cell at a
 * frame-rate independent speed, colours the silhouette and shows the completion child, then clears
 * end, so each trigger plays the animation once.
 */
using UnityEngine;

public class ObjFoundCell : MonoBehaviour {
		public float startAngle;
		public bool end;
		public float rotationAngle=3f;
		public float rotationSpeed=3f;
		public int rotationCount=3;	
		
		private exSprite hidenObject;
		private exSprite hidenObject2;
		
		private bool rotateRight=true;
		private float hoColor;
		public float fadeUpSpeed=0.05f;
		
		private GameObject completeObj;
		
		private bool Fin;
		private bool init;
		
		private bool save;

    
		// Use this for initialization
		void Start () {
			if(!init){
				Init();
			}
		}
		
		void Init(){			        			
		    
			Vector3 ang=transform.eulerAngles;
			ang.z=startAngle;
			transform.eulerAngles=ang;
			
			// With no current HOG only the start angle is applied. completeObj then stays unset,
			// and SaveData needs it.
			if(GameData.currentHog==string.Empty){
				return;
			}
			
						
			if(transform.childCount>0){
				completeObj=transform.GetChild(0).gameObject;
				// A static completion child is left visible and no silhouette is prepared.
				if(!completeObj.isStatic){
					completeObj.SetActive(false);
				}
				foreach (Transform child in transform){
					if(child.name==GameData.currentHog){
						if(!completeObj.isStatic){
							hidenObject=child.GetComponent<exSprite>();
							hidenObject.color=new Color (0,0,0,1);
						}
					}
					else{
						// Other pictures become fully transparent; names containing _complete are
						// left as they are.
						if(!child.name.Contains("_complete")&&GameData.currentHog!=child.name)
						{							
							child.GetComponent<exSprite>().color=new Color(0,0,0,0);
						}
					}
				}	
			}	
			
			
			
			
			init=true;
		}
		
		public void SaveData(){
			// Stores the completion child in the enabled-objects list as "<child name> HOG
			// <current HOG>".
			SaveLoad.SaveEnabledObjects(completeObj.name+" HOG "+GameData.currentHog);
		}
		
		// Update is called once per frame
		void Update () {
			if (end){				
				
				if(!save){
					save=true;
				}
				
												
				
				Vector3 ang=transform.eulerAngles;
				if(startAngle<-rotationAngle){
				rotateRight=false;
				rotationCount--;
				}
				if(startAngle>rotationAngle){
				rotateRight=true;				
				}
				if(rotationCount!=0){
					if(rotateRight){
						// The step is scaled by 50 × deltaTime, so at 50 fps it equals
						// rotationSpeed and the swing takes the same time at any frame rate.
						startAngle-=rotationSpeed*50*Time.deltaTime;
					}
					else{
						startAngle+=rotationSpeed*50*Time.deltaTime;					
					}
				}
				else{
					Fin=true;
					startAngle=0;
					completeObj.SetActive(true);
				}
				
				
				
				//преврашения в цвет
				if(hoColor<1){
					hoColor+=fadeUpSpeed;
					if(hidenObject!=null){
					hidenObject.color = new Color (hoColor,hoColor,hoColor,1);	
					}
				}
				
				ang.z=startAngle;
				transform.eulerAngles=ang;
				if(Fin){						
					if(hidenObject!=null){
						// The silhouette is forced to full white at the end, even if its fade had
						// not reached 1.
						hidenObject.color= new Color(1,1,1,1);
					}
					end=false;
					Fin=false;
				}
				
				}
		}
}
