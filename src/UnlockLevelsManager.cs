using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the PluginManager beside PurchaseManager. Each chapter is a purchase of its id in
/// PluginsInfo.sponsorPayIDs; an owned one is stored as Part1Unlocked..Part4Unlocked = 1.
/// </summary>
public class UnlockLevelsManager : MonoBehaviour
{
	void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}

	/// <summary>
	/// Asks the store which chapters the player already owns.
	/// </summary>
	public void StartUnlocks()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			GoogleIAB.queryInventory(PluginsInfo.sponsorPayIDs);
		}
	}

	/// <summary>
	/// Buys the first chapter that is still locked.
	/// </summary>
	public void TryUnlockPart()
	{
		for (int i = 0; i < PluginsInfo.sponsorPayIDs.Length; i++)
		{
			if (PlayerPrefs.GetInt("Part" + (i + 1) + "Unlocked", 0) != 1)
			{
				GoogleIAB.purchaseProduct(PluginsInfo.sponsorPayIDs[i]);
				return;
			}
		}
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		foreach (GooglePurchase purchase in purchases)
		{
			Unlock(purchase);
		}
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Unlock(purchase);
	}

	void Unlock(GooglePurchase purchase)
	{
		int part = System.Array.IndexOf(PluginsInfo.sponsorPayIDs, purchase.productId) + 1;
		if (part > 0 && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
		{
			PlayerPrefs.SetInt("Part" + part + "Unlocked", 1);
			PlayerPrefs.Save();
		}
	}
}
