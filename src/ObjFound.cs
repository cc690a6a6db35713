/*
 * Once end is set, swings a found item's holder back and forth around startAngle and fades its
 * silhouette from black to full colour, then shows its first child.
 */
using UnityEngine;

public class ObjFound : MonoBehaviour {
		public float startAngle;
		public bool end;
		public float rotationAngle=3f;
		public float rotationSpeed=3f;
		public int rotationCount=3;	
		public exSprite hidenObject;
		
		private bool rotateRight=true;
		private float hoColor;
		public float fadeUpSpeed=0.05f;
		private bool objFin;
		private GameObject finisObj;		
    
		// Use this for initialization
		void Start () {
			finisObj = transform.GetChild(0).gameObject;
			Vector3 ang=transform.eulerAngles;
			ang.z=startAngle;
			transform.eulerAngles=ang;
			
			hidenObject.color=new Color (0,0,0,1);
		}
		
		// Update is called once per frame
		void Update () {
			if (end){	
							
				Vector3 ang=transform.eulerAngles;
				// With the defaults (angle 3, speed 3, count 3) from 0, the angle steps 0, -3, -6.
				// At -6 it turns back and count drops to 2; at 6 it turns again. After the third
				// low turn the angle is set to 0 and the child is shown.
				if(startAngle<-rotationAngle){
				rotateRight=false;
				rotationCount--;
				}
				if(startAngle>rotationAngle){
				rotateRight=true;				
				}
				if(rotationCount!=0){
					if(rotateRight){
						startAngle-=rotationSpeed;
					}
					else{
						startAngle+=rotationSpeed;					
					}
				}
				else{
					startAngle=0;
					finisObj.SetActive(true);
				}
				
				
				
				//преврашения в цвет
				if(hoColor<1){
					// At the default 0.05 per frame the silhouette reaches full colour in 20
					// frames.
					hoColor+=fadeUpSpeed;
					if(hidenObject!=null){
					hidenObject.color = new Color (hoColor,hoColor,hoColor,1);	
					}
				}
				
				ang.z=startAngle;
				transform.eulerAngles=ang;
			}
		}
}
