using UnityEngine;


// This class shows off how to interact with the IAB manager. It is not required at all.
public class IABUIManager1 : Prime31.MonoBehaviourGUI
{
	/// <summary>
	/// Each button calls the plugin directly; results come back only as GoogleIABManager events.
	/// </summary>
	void OnGUI()
	{
		beginColumn();

		if( GUILayout.Button( "Initialize IAB" ) )
		{
			// setup the publicKey for the store here
			var androidPublicKey = "YOUR_ANDROID_PUBLIC_KEY";
			GoogleIAB.init( androidPublicKey );
		}

		if( GUILayout.Button( "Query Inventory" ) )
		{
			// Queries the same SKUs the test purchase buttons below buy.
			var skus = new string[] { "android.test.canceled", "android.test.purchased", "android.test.item_unavailable" };
			GoogleIAB.queryInventory( skus );
		}

		if( GUILayout.Button( "Test Purchase with Test Product" ) )
		{
			GoogleIAB.purchaseProduct( "android.test.purchased" );
		}

		if( GUILayout.Button( "Test Canceled Purchase" ) )
		{
			GoogleIAB.purchaseProduct( "android.test.canceled" );
		}

		if( GUILayout.Button( "Test Unavailable Item" ) )
		{
			GoogleIAB.purchaseProduct( "android.test.item_unavailable" );
		}

		if( GUILayout.Button( "Test purchase prime31 test item" ) )
		{
			GoogleIAB.purchaseProduct( "com.prime31.testproduct" );
		}

		if( GUILayout.Button( "Quit" ) )
		{
			Application.Quit();
		}

		endColumn();
	}
}
