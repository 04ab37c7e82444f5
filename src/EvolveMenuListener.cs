// Evolve Menu Listener
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Attached to several Evolve menu buttons, each instance branches on its own GameObject name, so
/// one script drives back, store and the three stat upgrades. Prices live in Constants and bar
/// counts in UserPrefs, both static, so every instance reads and changes the same values.
/// </summary>
public class EvolveMenuListener: MonoBehaviour{

	/// <summary>
	/// Prefab loaded from Resources in Start and cloned at the button on each successful upgrade.
	/// </summary>
	private GameObject upgradeEffect;
	/// <summary>
	/// Component on the scene object tagged Referrer, used to fetch the filled bar sprite by name.
	/// </summary>
	private ReferenceScript references;
	private Vector3 upgradeEffectPosition;

	/// <summary>
	/// Each instance looks these labels up by tag in its own Start, so every button holds its own
	/// references to the same label objects.
	/// </summary>
	GameObject coinsLabel;
	GameObject healthLabel;
	GameObject attackLabel;
	GameObject energyLabel;

	/// <summary>
	/// Parents of the bar images, found by name; their children are looked up by a prefix plus a
	/// 1-based index, such as Attackbar_1.
	/// </summary>
	GameObject attackBarPanel;
	GameObject energyBarPanel;
	GameObject healthBarPanel;

	void Start () {
		// Load Upgrade effect
		upgradeEffect = (GameObject) Resources.Load("Effects/UpgradeEffect");
		// Get Reference of Scripts
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		// Get references
		coinsLabel 		= GameObject.FindWithTag("lbl_CoinsEvolveMenu");
		attackLabel 	= GameObject.FindWithTag("lbl_AttackPrice");
		energyLabel 	= GameObject.FindWithTag("lbl_EnergyPrice");
		healthLabel 	= GameObject.FindWithTag("lbl_HealthPrice");
		attackBarPanel 	= GameObject.Find("AttackBarPanel");
		energyBarPanel 	= GameObject.Find("EnergyBarPanel");
		healthBarPanel 	= GameObject.Find("HealthBarPanel");
		// Update Total Coins
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		// Check if its Attack Purchase button
		if(this.name.Equals("btn_AttackPurchase")){
			// Update Dynamic Prices
			Constants.AttackAddPrice   =  UserPrefs.AttackBarCounter * Constants.PriceIncrement;
			// Prices are rebuilt from the saved counters as counter times PriceIncrement: a
			// counter of 3 with an increment of 100 gives 300. Only the attack button instance
			// does this and the bar setup, so that work runs once per menu load.
			Constants.EnergyAddPrice   =  UserPrefs.EnergyBarCounter * Constants.PriceIncrement;
			Constants.HealthAddPrice   =  UserPrefs.HealthBarCounter * Constants.PriceIncrement;
			// update label for prices
			UpdateLabels();

			// Initialize bars with counter
			InitializeBars();

			// Check for max level
			if(UserPrefs.AttackBarCounter == 10){
				// At level 10 the button hides itself so no further purchase can start; the energy
				// and health buttons run the same check on their own counters.
				this.gameObject.SetActive(false);
			}


		}else if(this.name.Equals("btn_EnergyPurchase")){
			// Check for max level
			if(UserPrefs.EnergyBarCounter == 10){
				this.gameObject.SetActive(false);
			}
		}else if(this.name.Equals("btn_HealthPurchase")){
			// Check for max level
			if(UserPrefs.HealthBarCounter == 10){
				this.gameObject.SetActive(false);
			}
		}
	}

	// Button click handler
	public void BtnOnClick(){

		// Every branch compares this object's name, so one handler serves every button of the
		// menu.
		if(name.Equals("btn_Back")) {
			Close ();
		}
		
		else if(name.Equals("btn_Store")) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent ("EvolveMenu::Store");
			// The menu is removed before the state switches to STORE; DestroyObject behaves like
			// Destroy.
			DestroyObject(GameObject.FindGameObjectWithTag("EvolveMenu"));
			Resources.UnloadUnusedAssets ();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		}

		// Attack
		else if(name.Equals("btn_AttackPurchase")) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			// A purchase needs both enough coins and a counter below 10; if coins suffice but the
			// counter is already 10, only the click sound plays.
			if(UserPrefs.totalCoins >= Constants.AttackAddPrice && UserPrefs.AttackBarCounter<10){
				upgradeEffectPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
				Instantiate(upgradeEffect, upgradeEffectPosition, this.transform.rotation);
				// Call Upgrade Sound
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
				// Log Event
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Attack");
				// Deduct Coins
				UserPrefs.totalCoins -= Constants.AttackAddPrice;
				// Update Price
				Constants.AttackAddPrice += Constants.PriceIncrement;
				
				// Update Bar
				UserPrefs.AttackBarCounter++;
				// Price rose by one increment and the counter by one before saving, so price stays
				// counter times increment: counter 3 at price 300 becomes counter 4 at price 400.
				// The amount logged later is price minus increment, which is the 300 just paid.
				UserPrefs.Save();
				
				// Check for max level
				if(UserPrefs.AttackBarCounter == 10){
					// Deactivating does not stop this method, so the bar update and logging below
					// still run for the tenth level.
					this.gameObject.SetActive(false);
				}
				
				// Update Bar UI
				GameObject bar = attackBarPanel.transform.Find("Attackbar_" + UserPrefs.AttackBarCounter).gameObject;
				bar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");
				
				// Update Labels
				UpdateLabels();
				
				// Log Event
				SingeltonBase<GAManager>.Instance.LogResourceEvent(true,Constants.currencyType,Constants.AttackAddPrice - Constants.PriceIncrement,"Evolve","AttackUpgraded");
				
			}else if(UserPrefs.totalCoins < Constants.AttackAddPrice){
				// The shortfall chooses which coin package is offered: a price of 3000 with 1000
				// coins asks PurchasePackage for 2000.
				PurchasePackage(Constants.AttackAddPrice-UserPrefs.totalCoins);
			}

		}

		// Energy
		else if(name.Equals("btn_EnergyPurchase")) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			if(UserPrefs.totalCoins >= Constants.EnergyAddPrice && UserPrefs.EnergyBarCounter < 10){

				// The effect spawns offset from the button, whereas the attack branch uses the
				// button position itself.
				upgradeEffectPosition = new Vector3(this.transform.position.x + 0.5f, this.transform.position.y + 0.002f, this.transform.position.z - 0.05f);
				Instantiate(upgradeEffect, upgradeEffectPosition, this.transform.rotation);
				// Call Upgrade Sound
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);
				// Log Event
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Energy");
				// Deduct coins
				UserPrefs.totalCoins -= Constants.EnergyAddPrice;
				// Update Price
				Constants.EnergyAddPrice += Constants.PriceIncrement;

				// Update Bar
				UserPrefs.EnergyBarCounter++;
				UserPrefs.Save();

				// Check for max level
				if(UserPrefs.EnergyBarCounter == 10){
					this.gameObject.SetActive(false);
				}

				// Update Bar UI
				GameObject bar = energyBarPanel.transform.Find("Energybar_" + UserPrefs.EnergyBarCounter).gameObject;
				bar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");

				// Update Labels
				UpdateLabels();

				// Log Event
				SingeltonBase<GAManager>.Instance.LogResourceEvent(true,Constants.currencyType,Constants.EnergyAddPrice - Constants.PriceIncrement,"Evolve","EnergyUpgraded");

			}else if(UserPrefs.totalCoins < Constants.EnergyAddPrice){
				PurchasePackage(Constants.EnergyAddPrice-UserPrefs.totalCoins);
			}

		}

		// Health
		else if(name.Equals("btn_HealthPurchase")) {
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			// Same flow as attack and energy: coins are deducted, the price raised, the counter
			// incremented and saved, then the new bar filled.
			if(UserPrefs.totalCoins >= Constants.HealthAddPrice && UserPrefs.HealthBarCounter < 10){

				upgradeEffectPosition = new Vector3(this.transform.position.x + 0.5f, this.transform.position.y + 0.005f, this.transform.position.z - 0.05f);
				Instantiate(upgradeEffect, upgradeEffectPosition, this.transform.rotation);

				// Call Upgrade Sound
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UPGRADESOUND);

				// Log Event
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Evolve::Upgrade::Health");
				// Deduct coins
				UserPrefs.totalCoins -= Constants.HealthAddPrice;
				// Update Price
				Constants.HealthAddPrice += Constants.PriceIncrement;

				// Update Bar
				UserPrefs.HealthBarCounter++;
				UserPrefs.Save();

				// Check for max level
				if(UserPrefs.HealthBarCounter == 10){
					this.gameObject.SetActive(false);
				}

				// Update Bar UI
				GameObject bar = healthBarPanel.transform.Find("Healthbar_" + UserPrefs.HealthBarCounter).gameObject;
				bar.GetComponentInChildren<Image>().sprite = references.GetSprite("bar-fill");

				// Update Labels
				UpdateLabels();

				// Log Event
				SingeltonBase<GAManager>.Instance.LogResourceEvent(true,Constants.currencyType,Constants.HealthAddPrice - Constants.PriceIncrement,"Evolve","HealthUpgraded");

			}else if(UserPrefs.totalCoins < Constants.HealthAddPrice){
				PurchasePackage(Constants.HealthAddPrice-UserPrefs.totalCoins);
			}
			
		}

	}
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the menu objects still exist while the
	/// state returns to MAINMENU and MenuManager builds the start menu.
	/// </summary>
	public void Close() {
			
			// Close Menu
			Destroy(GameObject.FindWithTag("EvolveMenu"));
			Resources.UnloadUnusedAssets();
			
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, 
			                                   GameManager.GameState.MAINMENU);
			SingeltonBase<MenuManager>.Instance.StartMenu();
			
		}
	// Update Coins
	public void UpdateCoins() {
		// Refreshes only the coin count and leaves the three price labels as they are.
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}

	// Update Labels
	void UpdateLabels(){

		// Writes the current coins and all three prices; called after any change to coins or
		// prices so the labels match the shared values.
		coinsLabel.GetComponent<Text>().text 		= UserPrefs.totalCoins.ToString();
		healthLabel.GetComponent<Text>().text 		= Constants.HealthAddPrice.ToString();
		attackLabel.GetComponent<Text>().text 		= Constants.AttackAddPrice.ToString();
		energyLabel.GetComponent<Text>().text 		= Constants.EnergyAddPrice.ToString();
	}

	// Initialize bars
	void InitializeBars(){

		// Init Attack Bars
		for(int i=1;i<=UserPrefs.AttackBarCounter;i++){
			// Fills bars 1 through the saved counter; a counter of 0 fills none.
			GameObject bar = attackBarPanel.transform.Find("Attackbar_" + i).gameObject;
			bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
		}


		// Init Energy Bars
		for(int i=1;i<=UserPrefs.EnergyBarCounter;i++){
			GameObject bar = energyBarPanel.transform.Find("Energybar_" + i).gameObject;
			bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
		}

		// Init Health Bars
		for(int i=1;i<=UserPrefs.HealthBarCounter;i++){
			GameObject bar = healthBarPanel.transform.Find("Healthbar_" + i).gameObject;
			bar.GetComponent<Image>().sprite = references.GetSprite("bar-fill");
		}
	}

	// Purchase Required Packages
	void PurchasePackage(int requiredCoins){
		// Chooses the smallest package tier that covers the shortfall: 2000 goes to the 2500 tier
		// and 9000 to the 11000 tier; a shortfall above 40000 matches no branch and nothing is
		// requested.
		if(requiredCoins <= 2500){
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins2500");
		}
		else if(requiredCoins <= 8000){
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins8000");
		}
		else if(requiredCoins <= 11000){
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins11000");
		}
		else if(requiredCoins <= 23500){
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins23500");
		}
		else if(requiredCoins <= 40000){
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins40000");
		}
	}
	void Reset()
	{
		// Unity calls Reset in the editor when the component is added or reset; here it sets all
		// three counters to 1 and saves them.
		UserPrefs.AttackBarCounter = 1;
		UserPrefs.EnergyBarCounter = 1;
		UserPrefs.HealthBarCounter = 1;
		UserPrefs.Save();
	}

}
