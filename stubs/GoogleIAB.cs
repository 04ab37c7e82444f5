// Stands in for the GoogleIAB billing plug-in (in-app purchases). No store, no network: every purchase
// is answered at once through GoogleIABManager.purchaseFailedEvent (unpaid). Only a test's own call,
// GoogleIAB.TestAnswerPaid(true), makes later purchases answer paid, through purchaseSucceededEvent.
// queryInventory answers with the purchases paid and not yet consumed.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;

	internal static void Answer(string sku, bool paid)
	{
		if (paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku }); }
		else if (purchaseFailedEvent != null) purchaseFailedEvent("User canceled: " + sku, 1);
	}

	internal static void Inventory(List<GooglePurchase> owned)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned);
	}
}

public static class GoogleIAB
{
	public static readonly List<string> Requested = new List<string>();
	public static readonly List<string> Consumed = new List<string>();
	static readonly List<string> owned = new List<string>();
	static bool answerPaid;

	// For tests only: true makes the purchases that follow answer paid, false unpaid again.
	public static void TestAnswerPaid(bool paid) { answerPaid = paid; }

	public static void purchaseProduct(string sku)
	{
		Requested.Add(sku);
		if (answerPaid) owned.Add(sku);
		GoogleIABManager.Answer(sku, answerPaid);
	}

	public static void consumeProduct(string sku)
	{
		Consumed.Add(sku);
		owned.Remove(sku);
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> found = new List<GooglePurchase>();
		foreach (string sku in owned)
			if (Array.IndexOf(skus, sku) >= 0) found.Add(new GooglePurchase { productId = sku });
		GoogleIABManager.Inventory(found);
	}
}
