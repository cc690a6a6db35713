/*
 * Subscribes to the Google billing plugin's static events while the component is enabled, but only
 * when both PluginsInfo plugin flags are on, and reacts to them as they arrive. Billing support
 * and successful inventory queries are passed on to the PurchaseManager on the same GameObject,
 * which is looked up lazily. A returned purchase of the configured product in the Purchased state
 * marks the full version in PluginsInfo and in PlayerPrefs. All other events are only logged and
 * kept in lastMessage.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

// Listens to the IAB events and forwards billing results to the PurchaseManager on the same object.
public class GoogleIABEventListener1 : MonoBehaviour
{
	/// <summary>
	/// Set by Init from this transform; handlers that use it call Init themselves in case an event
	/// arrives before Start.
	/// </summary>
	private PurchaseManager manager;
	/// <summary>
	/// Overwritten by every handler; only the inventory handler prints it.
	/// </summary>
	private string lastMessage = "...";
	
	void Start()
	{

		if (!manager)
			Init ();
	}

	void Init()
	{
		manager = transform.GetComponent<PurchaseManager>();
	}

	void OnEnable()
	{
		// Removal in OnDisable uses the same flags, so if they are turned off while this component
		// is enabled, the static events keep referencing its handlers.
		if(PluginsInfo.pluginsEnabled && PluginsInfo.googleiapEnabled)
		{
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		}
	}
	
	
	void OnDisable()
	{
		if(PluginsInfo.pluginsEnabled && PluginsInfo.googleiapEnabled)
		{
			// Remove all event handlers
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}
	}


	void billingSupportedEvent()
	{
		// Unity's bool test on a component is false for null or destroyed objects, so this also
		// recovers a lost reference.
		if (!manager)
			Init ();

		manager.BillingSupportSuccess ();

		Debug.Log( "billingSupportedEvent" );
		lastMessage = "billingSupportedEvent";
	}
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		lastMessage = "billingNotSupportedEvent: " + error;
	}
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		print ("________________________Purchases _________Begin__________");
		print ("purchases.Count - "+purchases.Count);
		// Only the first purchase in the list is examined. For example, a single purchase with the
		// configured product id in state Purchased sets fullVersionPurchased and writes 1 to
		// IsFullVersionPurchased, while an empty list goes to the else branch.
		if(purchases.Count > 0 && purchases[0].productId == PluginsInfo.GoogleIABproductID && purchases[0].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			PluginsInfo.fullVersionPurchased = true;

			PlayerPrefs.SetInt("IsFullVersionPurchased", 1);
			PlayerPrefs.GetInt("Full_Version_",1);

			print ("IsFullVersionPurchased ---------------------------------- 1");
		}
		else
			print ("IsFullVersionPurchased ---------------------------------- 0");

		if (!manager)
			Init ();
		// Runs on every successful query, whether or not the full version was found.
		manager.EndQueryInventory ();

		Debug.Log( "queryInventorySucceededEvent" );
		lastMessage = "queryInventorySucceededEvent";
		// Builds a multi-line dump with one line per purchase and per sku, printed below.
		lastMessage += "\n purchases: ";
		foreach( var p in purchases )
		{
			lastMessage += "\n " + p.ToString();
		}

		lastMessage += "\n skus: ";
		foreach( var s in skus )
		{
			lastMessage += "\n " + s.ToString();
		}

		print (lastMessage);
		print ("________________________Purchases _________End__________");
	}
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		lastMessage = "queryInventoryFailedEvent: " + error;
	}
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		lastMessage = "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature;
	}
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Applies the same product and state test as the inventory check to this single purchase;
		// BuySuccessed is called without the Init guard, so manager must already be set by Start
		// or an earlier handler.
		if(purchase.productId == PluginsInfo.GoogleIABproductID && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			PluginsInfo.fullVersionPurchased = true;
			manager.BuySuccessed();
			
			PlayerPrefs.SetInt("IsFullVersionPurchased", 1);
		}

		Debug.Log( "purchaseSucceededEvent: " + purchase );
		lastMessage = "purchaseSucceededEvent: " + purchase;

	}
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		lastMessage = "purchaseFailedEvent: " + error;
	}
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		lastMessage = "consumePurchaseSucceededEvent: " + purchase;
	}
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		lastMessage = "consumePurchaseFailedEvent: " + error;
	}
}
