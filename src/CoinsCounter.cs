/*
 * Counts collected coins in PlayerPrefs under the save key and shows the total out of 10. Each
 * enable of a non-Delete instance adds one coin, and reaching 10 grants item 500. Instances marked
 * Delete count nothing; instead they hide their del objects and themselves once ten coins are
 * held.
 */
using UnityEngine;

public class CoinsCounter : MonoBehaviour {
	
	
	public GameObject[] del;				
	public bool Delete=false;
	private string key;
	
	private exSpriteFont font;
	
	
	void Awake() {
		GameData.CoinsCount=PlayerPrefs.GetInt(GameData.PlayerSaveKey+"_CoinsCount",0);	
		print(GameData.CoinsCount+" .....................................");	
	}
	
	void OnEnable () {
		if(Delete){return;}
		
		// The stored count is re-read before incrementing, so several counter objects stay in
		// step. The text is set only for ru and en.
		GameData.CoinsCount=PlayerPrefs.GetInt(GameData.PlayerSaveKey+"_CoinsCount",0);					
		GameData.CoinsCount++;	
		
		PlayerPrefs.SetInt(GameData.PlayerSaveKey+"_CoinsCount",GameData.CoinsCount);	

		
		if(!font){
			font=gameObject.GetComponent<exSpriteFont>();
		}
		
		 
		if(GameData.CurrentLang=="ru"){
       		font.text= GameData.CoinsCount + " из 10";
		}
		if(GameData.CurrentLang=="en"){
       		font.text= GameData.CoinsCount + " of 10";
		}
			
	
		// Only the exact value 10 grants the item, so an enable that lifts the count past 10 gives
		// nothing more.
		if(GameData.CoinsCount==10){					
			Inventory invent=GameObject.Find ("_inventoreBehavior").GetComponent<Inventory>();
			invent.addItemToInventory(500);
			SaveLoad.SaveInventarItemToPrefs (500,false);	
		}
			
	}
	
    void Update()
    {
        if (Delete && del != null && GameData.CoinsCount == 10)
        {


            for (int i = 0; i < del.Length; i++)
            {

                del[i].SetActive(false);

            }


            gameObject.SetActive(false);

        }
    }
}
