/*
 * Flies a picked-up item sprite to a HUD target, then adds it to the inventory, saves it as taken
 * and destroys it. Awake resolves the target, inventory, coin and quest components; OnEnable
 * detaches the pick particle so MovePartiacle can drag and fade it along. Update starts the flight
 * once the sprite is opaque and the delay has run out, holding GameData.BlockOnObjectFly
 * meanwhile. Leaving view calls Finish, and OnDestroy repeats the same bookkeeping unless Finish
 * already ran, which added marks.
 */
using UnityEngine;

public class FlyToHUD : MonoBehaviour
{
	public bool Coin;
	public CoinScript coinsObj;
	public string coinsObjName = string.Empty;

	public Transform objToMove;
	private string objToMoveName = "FlyToHUD";

	private Vector3 startPos;
	
	public float speed = 1.0f;
	private float startTime = -1.0f;

	private exSprite mySpriteObj;

	public GameObject inventarScriptObj;
	private Inventory inventarClass;

	public int ObjectID;

	private bool canDelete;

	public bool scale;
	public bool onGui;
	public float scaleSpeed = 0.001f;

	public float TimeToStartFly;

	public float alpha;

	private CardsQ card;

	private WoodQ wood;

	private bool coinFin;

	private GameObject part;
	private Color partColor;
	private Transform partiacleMovePoint;
	private float partFadeSpeed = 0.5f;
	private FlyObjPartiacle partScript;
	private float offset = 2095f;

	private bool added;

	void Awake()
	{
		if (!objToMove)
		{
			objToMove = GameObject.Find(objToMoveName).transform;
		}

		// A coin item with a name but no assigned coin looks it up among inactive objects too.
		if (!coinsObj && Coin && coinsObjName != string.Empty)
		{
			GameObject coin = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode(coinsObjName, typeof(GameObject));
			coinsObj = coin.GetComponent<CoinScript>();
		}

		if (!Coin)
		{
			if (inventarScriptObj)
			{
				inventarClass = inventarScriptObj.GetComponent<Inventory>();
			}
			else
			{
				inventarClass = GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
			}
		}

		if (gameObject.GetComponent<CardsQ>())
		{
			card = gameObject.GetComponent<CardsQ>();
		}

		if (gameObject.GetComponent<WoodQ>())
		{
			wood = gameObject.GetComponent<WoodQ>();
		}

		mySpriteObj = gameObject.GetComponent<exSprite>();
		// Update waits for this alpha to reach 1 before a non-coin item flies, and this class
		// never raises it itself.
		mySpriteObj.color = new Color(1, 1, 1, alpha);
		startPos = transform.position;
	}

	void GetPartiacleData()
	{
		partiacleMovePoint = GameObject.Find("MovePartiacleToPoint").transform;
		
		if (transform.childCount > 0)
		{
			Transform pick = transform.FindChild("pick_item(Clone)");
			if (pick)
				part = pick.gameObject;
			
			if (part)
			{
				partColor = part.renderer.material.GetColor("_TintColor");
				part.GetComponent<ParticleRenderer>().enabled = true;
				partScript = part.AddComponent< FlyObjPartiacle>();
				part.transform.parent = null;
			}
		}
	}

	void MovePartiacle()
	{	
		if (partiacleMovePoint && part)
		{
			// While the particle is still above the move point, it follows the item shifted by
			// offset in x and fades by partFadeSpeed per second; once at or below the point, its
			// own script finishes the fade.
			if (partiacleMovePoint.transform.position.y < part.transform.position.y)
			{
				partColor.a -= partFadeSpeed * Time.deltaTime;
				part.renderer.material.SetColor("_TintColor", partColor);
				Vector3 tPos = new Vector3(transform.position.x + offset, transform.position.y - 25, 100);
				part.transform.position = tPos;
			}
			else if (partScript && !partScript.finishFade)
			{
				partScript.finishFade = true;
			}
		}
	}

	void OnEnable()
	{
		GameObject.DontDestroyOnLoad(gameObject);
		if (gameObject.GetComponent<CardsQ>())
		{
			card = gameObject.GetComponent<CardsQ>();
		}
		
		if (gameObject.GetComponent<WoodQ>())
		{
			wood = gameObject.GetComponent<WoodQ>();
		}

		GetPartiacleData();
	}

	void Update()
	{	
		if (Coin)
		{
			// A coin item skips the flight: as soon as its sprite has any alpha, it enables the
			// coin, releases the block flag and destroys itself.
			if (mySpriteObj.color.a > 0 && !coinFin)
			{
				coinsObj.EnableCoin();
				coinFin = true;
				GameData.BlockOnObjectFly = false;
				Destroy(gameObject);
			}
		}

		if (mySpriteObj.color.a >= 1.0f && !Coin)
		{
			if (!GameData.BlockOnObjectFly)
			{
				GameData.BlockOnObjectFly = true;
			}
			TimeToStartFly -= Time.deltaTime;
			if (TimeToStartFly <= 0)
			{
				canDelete = true;
				// -1 means the flight has not begun; canDelete, set just above, lets Finish and
				// OnDestroy do the inventory work.
				if (startTime == -1.0f)
				{
					startTime = Time.time;
				}
				
				// Progress is (now - startTime) / speed, so with speed 1 the item reaches the
				// target after one second.
				transform.position = Vector3.Lerp(startPos, objToMove.position,
				                                  (Time.time - startTime) / speed);
				MovePartiacle();
				if (scale)
				{
					transform.localScale = new Vector3(transform.localScale.x - scaleSpeed, transform.localScale.y - scaleSpeed, transform.localScale.z);
				}
			}
		}
	}

	void OnBecameInvisible()
	{
		Finish();
	}

	void OnDestroy()
	{
		// Finish sets added before its own Destroy, so this bookkeeping runs only when the object
		// is destroyed some other way.
		if (added)
		{
			return;
		}

		GameData.BlockOnObjectFly = false;
		
		// An item destroyed before its flight began only releases the block flag.
		if (!canDelete)
		{
			return;
		}
		
		if (partScript && !partScript.finishFade)
		{
			partScript.finishFade = true;
		}
		
		if (Coin)
		{
			coinsObj.EnableCoin();
		}

		if (inventarClass)
		{
			inventarClass.addItemToInventory(ObjectID);
			SaveLoad.SaveInventarItemToPrefs(ObjectID, false);
			InventMasks.added = true;
		}
		else 
		{
			Debug.LogError("Not found inventarClass!!!");
		}
		
		if (wood != null)
		{
			wood.UpdateIcon();
			
			WoodQ.ID = ObjectID;
			
			// With WoodQ.counter at 3 or below, the item just added is removed from the inventory
			// again and saved as deleted.
			if (WoodQ.counter <= 3)
			{
				SaveLoad.SaveDeletedItems(ObjectID, false);
				inventarClass.deleteItem(ObjectID);
			}
			
		}
		if (card != null)
		{
			card.UpdateIcon();
			
			CardsQ.ID = ObjectID;
			
			// The cards rule is the same with a limit of 2.
			if (CardsQ.counter <= 2)
			{
				SaveLoad.SaveDeletedItems(ObjectID, false);
				inventarClass.deleteItem(ObjectID);
			}
		}
		
		SaveLoad.SaveDeletedObjects(name);
	}

	/// <summary>
	/// Runs the same steps as OnDestroy, then sets added so the Destroy at its end does not repeat
	/// them.
	/// </summary>
	void Finish()
	{
		GameData.BlockOnObjectFly = false;
		
		if (!canDelete)
		{
			return;
		}
		
		if (partScript && !partScript.finishFade)
		{
			partScript.finishFade = true;
		}
		
		if (Coin)
		{
			coinsObj.EnableCoin();
		}

		if (inventarClass)
		{
			inventarClass.addItemToInventory(ObjectID);
			SaveLoad.SaveInventarItemToPrefs(ObjectID, false);
			InventMasks.added = true;
		}
		else 
		{
			Debug.LogError("Not found inventarClass!!!");
		}
		
		if (wood != null)
		{
			wood.UpdateIcon();
			
			WoodQ.ID = ObjectID;
			
			if (WoodQ.counter <= 3)
			{
				SaveLoad.SaveDeletedItems(ObjectID, false);
				inventarClass.deleteItem(ObjectID);
			}
			
		}
		if (card != null)
		{
			card.UpdateIcon();
			
			CardsQ.ID = ObjectID;
			
			if (CardsQ.counter <= 2)
			{
				SaveLoad.SaveDeletedItems(ObjectID, false);
				inventarClass.deleteItem(ObjectID);
			}
		}

		added = true;
		
		SaveLoad.SaveDeletedObjects(name);
		Destroy(gameObject);
	}
}
