/*
 * Starts billing purchases and inventory queries through GoogleIAB and reports every answer to
 * GameManager.PurchaseProductResult as a product id plus a success flag. Awake subscribes three
 * static handlers to GoogleIABManager's events and OnDestroy removes them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's billing wrapper: asks the billing SDK for a product and reports each answer to
/// GameManager.PurchaseProductResult.
/// </summary>
public class StoreManager : SingeltonBase<StoreManager> {

	string[] products = {
		"com.brilaro.mountaingoat.coins2500",
		"com.brilaro.mountaingoat.coins8000",
		"com.brilaro.mountaingoat.coins11000",
		"com.brilaro.mountaingoat.coins23500",
		"com.brilaro.mountaingoat.coins40000",
		string.Empty
	};

	/// <summary>
	/// The failure event carries no product id, so the last package asked for is reported. If
	/// PurchasePackage is called again before an answer comes, a failure is reported for the newer
	/// package.
	/// </summary>
	static string currentPackage;

	void Awake(){
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceeded;
	}

	void OnDestroy(){
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceeded;
	}

	public void PurchasePackage(string package){
		currentPackage = package;
		GoogleIAB.purchaseProduct(package);
	}

	// Paid purchases not yet consumed are handed out again.
	public void RestoreCompletedTransactions(){
		GoogleIAB.queryInventory(products);
	}

	static void purchaseSucceeded(GooglePurchase purchase){
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(purchase.productId, true);
	}

	static void purchaseFailed(string error, int response){
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(currentPackage, false);
	}

	/// <summary>
	/// Each owned product found is reported as a success, exactly as a new purchase is.
	/// </summary>
	static void queryInventorySucceeded(List<GooglePurchase> purchases){
		foreach(GooglePurchase purchase in purchases){
			SingeltonBase<GameManager>.Instance.PurchaseProductResult(purchase.productId, true);
		}
	}
}
