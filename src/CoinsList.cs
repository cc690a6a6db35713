/*
 * Shows or hides each listed coin from its saved state whenever this object is enabled, counting
 * the hidden ones in a shared static counter.
 */
using UnityEngine;

public class CoinsList : MonoBehaviour {
  
    public GameObject[] Coins;
	private Inventory invent;
    public static int foundedCount = 9;
    public int     FinalItemID = -1;
	void Start () {
      
	}
    void HideCoins()
    {

        for (int i = 0; i < Coins.Length; i++)
        {
			
			// Each entry in Coins must carry a CoinScript, whose saved state is loaded before the
			// check below.
			CoinScript coinScript = Coins [i].GetComponent<CoinScript> ();
			coinScript.LoadData ();
			if( !coinScript.enabled )
			{
				Coins[i].SetActive(false);
				// The static counter starts at 9 and rises by one per hidden coin, and it is not
				// reset between enables.
				foundedCount ++;
			}else
			{
				Coins[i].SetActive(true);
		}
    }
	}
    void OnEnable()
    {
        HideCoins();
    }
    void Update()
    {
       
    }

    void OnMouseDown()
    {
    }
}
