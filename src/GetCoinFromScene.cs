using UnityEngine;

/// <summary>
/// A coin in a close-up: the click hands it to the coin window's FlyToHUD, which puts it in the
/// purse, and stores it as taken as GetCoin does.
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
        flyCoin.GetComponent<exSprite>().color = new Color(1, 1, 1, 1);
        SaveLoad.SaveDeletedObjects(name);
        collider.enabled = false;
    }
}
