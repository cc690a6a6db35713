// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo, Prime31.MonoBehaviourGUI). It answers through GoogleIABManager's events in a later
// frame as the store does, and always unpaid: no purchase is owned and a purchase fails, unless a test's own call to
// SetPaidForTest lets purchases succeed. Host.Reset makes it unpaid again.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }
	public string productId { get; internal set; }
	public GooglePurchaseState purchaseState { get; internal set; }
	public override string ToString() { return "<GooglePurchase> productId: " + productId + ", state: " + purchaseState; }
}

public class GoogleSkuInfo
{
	public string productId { get; internal set; }
	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

/// <summary>Raises the store's answers on the main thread in a later frame, as the plug-in's manager object does.</summary>
public class GoogleIABManager : MonoBehaviour
{
	static readonly Queue<Action> answers = new Queue<Action>();
	static GoogleIABManager instance;

	internal static void Answer(Action answer)
	{
		if (!instance)
		{
			var go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<GoogleIABManager>();
			answers.Clear();
		}
		answers.Enqueue(answer);
	}

	void Update()
	{
		for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
	}

	// A new program has no listeners and no answers on the way.
	internal static void Forget()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
		answers.Clear();
	}

	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { Answer(() => billingSupportedEvent?.Invoke()); }
	internal static void InventoryQueried(List<GooglePurchase> p, List<GoogleSkuInfo> s) { Answer(() => queryInventorySucceededEvent?.Invoke(p, s)); }
	internal static void PurchaseSucceeded(GooglePurchase p) { Answer(() => purchaseSucceededEvent?.Invoke(p)); }
	internal static void PurchaseFailed(string error) { Answer(() => purchaseFailedEvent?.Invoke(error)); }
}

public static class GoogleIAB
{
	static bool paid;
	static readonly List<string> owned = new List<string>();

	/// <summary>Test side only: lets the next purchases succeed (true) or fail again (false).</summary>
	public static void SetPaidForTest(bool succeed)
	{
		paid = succeed;
		if (!succeed) owned.Clear();
	}

	internal static void Forget()
	{
		SetPaidForTest(false);
		GoogleIABManager.Forget();
	}

	public static void init(string publicKey)
	{
		Debug.Log("[GoogleIAB] init");
		GoogleIABManager.BillingSupported();
	}

	public static void setAutoVerifySignatures(bool shouldVerify) { }

	public static void unbindService() { Debug.Log("[GoogleIAB] unbindService"); }

	public static void queryInventory(string[] skus)
	{
		Debug.Log("[GoogleIAB] queryInventory " + string.Join(",", skus));
		var purchases = new List<GooglePurchase>();
		var infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
			if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		}
		GoogleIABManager.InventoryQueried(purchases, infos);
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("[GoogleIAB] purchaseProduct " + sku);
		if (!paid)
		{
			GoogleIABManager.PurchaseFailed("User canceled: " + sku);
			return;
		}
		if (!owned.Contains(sku)) owned.Add(sku);
		GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
	}
}

namespace Prime31
{
	/// <summary>Prime31's demo GUI base: columns only lay out buttons, so they do nothing here.</summary>
	public class MonoBehaviourGUI : MonoBehaviour
	{
		protected void beginColumn() { }
		protected void endColumn() { }
	}
}
