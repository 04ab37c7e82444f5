/*
 * Drives the coin store screen: each button instance branches on its GameObject name in
 * BtnOnClick, passing a package string to GameManager.PurchasePackage or closing the menu. Unlock
 * takes a package string and, for a listed coin package, refreshes the coin label from
 * UserPrefs.totalCoins, while string.Empty sets the ignore-ads flag. The coin label is found by
 * tag in Start and read again by UpdateCoins, which also hides the remove-ads sprite once ads are
 * ignored.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class StoreMenuListener : MonoBehaviour {

    GameObject coinsLabel;
	GameObject PurchasePanel;
	void Start () {
		
		// hide packages

		if (UserPrefs.isIgnoreAds && GameObject.FindWithTag ("sprite_PurchaseAddRemove")) {
			GameObject.FindWithTag ("sprite_PurchaseAddRemove").SetActive (false);
		}


		// Get reference of Coins label
		coinsLabel = GameObject.FindWithTag("lbl_CoinsStoreMenu");
		// Update Coins
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	
	}

	// Button click handler
	public void BtnOnClick(){

		// The click sound plays before any branch, so every button makes it even if its name
		// matches none.
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

		if(name.Equals("btn_Package1")){

				SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins2500");
	
		}else if(name.Equals("btn_Package2")){
				SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins8000");
		
		}else if(name.Equals("btn_Package3")){
				SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins11000");
			
		}else if(name.Equals("btn_Package4")){
				SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins23500");
			
		}else if(name.Equals("btn_Package5")){
				SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins40000");
			
		}else if(name.Equals("removAds")){
			
				// Both removAds and btn_Store request the same empty package string, the value
				// Unlock treats as removing ads.
				SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
		}
		else if (name.Equals ("btn_Store")) {

			SingeltonBase<GameManager>.Instance.PurchasePackage(string.Empty);
		}else if(name.Equals("btn_Back")){
			// Close Menu
			Destroy(GameObject.FindWithTag("StoreMenu"));
			Resources.UnloadUnusedAssets();
			// Change to Prevoius State
			if(GameManager.Instance.GetPreviousGameState() != GameManager.GameState.CRASHED &&
			   GameManager.Instance.GetPreviousGameState() != GameManager.GameState.TIMEOVER ) {
				// After a CRASHED or TIMEOVER previous state only the state is restored; otherwise
				// MenuManager also rebuilds its start menu.
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, 
				                               SingeltonBase<GameManager>.Instance.GetPreviousGameState());

				SingeltonBase<MenuManager>.Instance.StartMenu();
			}
			else
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, 
				                               SingeltonBase<GameManager>.Instance.GetPreviousGameState());
		}
		// Runs for every button, btn_Back included; Destroy only takes effect at the end of the
		// frame, so coinsLabel is still there.
		this.UpdateCoins ();

	}
	public void UpdateCoins(int coins)
	{
				
		// Looks the label up by tag on each call instead of reading coinsLabel, then shows
		// UserPrefs.totalCoins.
		GameObject.FindWithTag("lbl_CoinsStoreMenu").GetComponent<Text>().text = UserPrefs.totalCoins.ToString();

		Debug.Log ("enter in purchase updated ");

	}

	public void Removeads(){
		
		UserPrefs.isIgnoreAds = true;

	
	}

	/// <summary>
	/// Maps a package string to an action: string.Empty sets the ignore-ads flag, each listed coin
	/// package refreshes the label, and any other string only writes the log line.
	/// </summary>
	public void Unlock(string package){
		
		Debug.Log ("enter in purchase " + package);

		
		if (package == string.Empty) {
			Removeads ();
		} else if (package == "com.brilaro.mountaingoat.coins2500") {
			
			Debug.Log ("enter in purchase package 1 ");
			
			this.UpdateCoins(2500);
			
		} else if (package == "com.brilaro.mountaingoat.coins8000") {
			
			this.UpdateCoins(8000);
			
		} else if (package == "com.brilaro.mountaingoat.coins11000") {
			
			this.UpdateCoins(11000);
			
		} else if (package == "com.brilaro.mountaingoat.coins23500") {
			
			this.UpdateCoins(23500);
			
		} else if (package == "com.brilaro.mountaingoat.coins40000") {
			
			this.UpdateCoins(40000);
			
		}else if(package == "com.brilaro.mountaingoat.vgpcoins40000"){
			
			this.UpdateCoins(40000);
		}
		
		
		
	}

	/// <summary>
	/// Also hides the remove-ads sprite, so a finished ad removal shows on the next call, then
	/// refreshes the label through coinsLabel from Start.
	/// </summary>
	public void UpdateCoins() {
		//// hide packages
		
		if (UserPrefs.isIgnoreAds && GameObject.FindWithTag ("sprite_PurchaseAddRemove")) {
			GameObject.FindWithTag ("sprite_PurchaseAddRemove").SetActive (false);
		}
		
		// Update coins label
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
			
	}

}
