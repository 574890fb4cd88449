// Stand-in for the Prime31 Google Play in-app billing plugin (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo). There is no store account here: billing is supported, the
// inventory holds no purchases and no price details, and every purchase fails as unpaid. Only a
// test's own call (GoogleIAB.TestGrantNextPurchase) can make one purchase succeed. Callbacks arrive
// on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;

	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId + ", price: " + price; }
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
#pragma warning disable 0067, 0414 // subscribed by the game, never raised here
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore 0067, 0414

	/// <summary>A new start of the app: the last run's subscribers are gone.</summary>
	internal static void Reset()
	{
		billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
		purchaseSucceededEvent = null; purchaseFailedEvent = null; consumePurchaseSucceededEvent = null; consumePurchaseFailedEvent = null;
	}

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void QuerySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
	internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
	internal static void ConsumeFailed(string sku) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(sku); }
}

public static class GoogleIAB
{
	// Purchases made and not yet consumed, by sku.
	private static Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	private static bool grant_next = false;

	public static void init(string publicKey) { FrameDriver.Later(GoogleIABManager.BillingSupported); }

	public static void unbindService() { }

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>(owned.Values);
		FrameDriver.Later(() => GoogleIABManager.QuerySucceeded(purchases, new List<GoogleSkuInfo>()));
	}

	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		if (!grant_next)
		{
			FrameDriver.Later(() => GoogleIABManager.PurchaseFailed("Unable to buy item: not paid, there is no store account here (response: 6:Error)"));
			return;
		}
		grant_next = false;
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		owned[sku] = purchase;
		FrameDriver.Later(() => GoogleIABManager.PurchaseSucceeded(purchase));
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (owned.TryGetValue(sku, out purchase))
		{
			owned.Remove(sku);
			FrameDriver.Later(() => GoogleIABManager.ConsumeSucceeded(purchase));
		}
		else
			FrameDriver.Later(() => GoogleIABManager.ConsumeFailed(sku));
	}

	/// <summary>TEST ONLY: makes the next purchaseProduct succeed, once. Nothing in the game or the
	/// example may call this.</summary>
	public static void TestGrantNextPurchase() { grant_next = true; }
}
