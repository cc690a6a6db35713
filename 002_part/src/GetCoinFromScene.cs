using UnityEngine;

/// <summary>
/// Only finds the FlyToHUD on the disabled coin window object; clicking does nothing.
/// </summary>
public class GetCoinFromScene : MonoBehaviour {
    public int coinNum=-1;
    private FlyToHUD flyCoin;


    // Use this for initialization
    void Start()
    {
		GameObject winFd = 
				ObjectsRef.FindDisabledObject("coinObjInWindow",typeof(GameObject))
				as GameObject;		
		
		    	
        flyCoin= winFd.GetComponent<FlyToHUD>();
    }

    void OnMouseDown()
    { 
    }
}
