/*
 * Drives the character selection menu. One script instance sits on each of several buttons, and
 * BtnOnClick branches on the host object's name. Start looks up the shared labels, bar panels,
 * lock and unlock canvas groups and the ReferenceScript sprite source, then calls SetStats for
 * UserPrefs.playerID, so every lookup must finish first. SetStats shows the price, name sprite,
 * description, lock state and ten-step attack and health bars for one index. Buying reads and
 * writes the coin total, the unlock flags and the saved prefs in UserPrefs, and turns to a coin
 * package when the balance is short.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerSelectionListener : MonoBehaviour 
{	
	GameObject moreGamesLabel;
	GameObject levelLabel;
	GameObject coinsLabel;
	GameObject[] lionsArray;
	LionSelectionCamera moveCamera;
	
	
	CanvasGroup unlockCG, lockCG;
	GameObject healthBarPanel;
	GameObject attackBarPanel;
	
	GameObject wolfPrice;
	GameObject wolfName;
	GameObject wolfDesc;
	
	GameObject unlockBtn;
	
	ReferenceScript references;
	public  Hashtable ht;
	public GameObject camera;
	
	private static bool isDisable = false;
	// Use this for initialization
	void Start () 
	{
		moveCamera = Camera.main.GetComponent<LionSelectionCamera>();
		ht = new Hashtable();
		camera = GameObject.FindWithTag("MainCamera").gameObject;
		
		// When this instance is on the unlock button it hides that button at start; SetStats at
		// the end of Start then sets the final visibility from the current player's unlock flag.
		if(gameObject.name.Equals("btn_Unlock"))
		{	
			unlockCG = GetComponent<CanvasGroup>();
			unlockCG.alpha = 0;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;
		}
		
		// These tag and name lookups expect the objects to be in the scene and active; if one is
		// not found, the chained member access on the next line fails.
		coinsLabel = GameObject.FindWithTag("lbl_CoinsSelectionMenu");
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
		
		attackBarPanel = GameObject.Find("AttackBarPanel");
		healthBarPanel = GameObject.Find("HealthBarPanel");
		unlockBtn = GameObject.Find("btn_Unlock");
		
		wolfPrice = GameObject.FindWithTag("lbl_WolfPrice");
		wolfName = GameObject.FindWithTag("WolfName");
		wolfDesc = GameObject.FindWithTag("lbl_WolfDescription");
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		
		// unlockCG and lockCG are set here for every instance, because both SetStats and the
		// unlock branch toggle the two groups.
		unlockCG = unlockBtn.GetComponent<CanvasGroup>();
		lockCG = GameObject.FindWithTag("lock_SelectionMenu").GetComponent<CanvasGroup>();
		
		SetStats(UserPrefs.playerID);
	}
	
	/// <summary>
	/// Refreshes the coin label from UserPrefs.totalCoins. Once ads are turned off it also hides
	/// the ad-removal purchase sprite, if one is still active, since FindWithTag only finds active
	/// objects.
	/// </summary>
	public void UpdateCoins()
	{
		if(UserPrefs.isIgnoreAds && GameObject.FindWithTag("sprite_PurchaseAddRemove"))
		{
			GameObject.FindWithTag("sprite_PurchaseAddRemove").SetActive(false);
		}
		coinsLabel.GetComponent<Text>().text = UserPrefs.totalCoins.ToString();
	}
	
	public void BtnOnClick()
	{
		Debug.Log(this);
		// Play only goes ahead for an unlocked player. Otherwise the warning group is made visible
		// through its alpha alone, and its interactable and raycast settings are left unchanged.
		if(this.name.Equals("btn_Play"))
		{
			if(!UserPrefs.vehicleUnlockArray[UserPrefs.playerID])
			{
				GameObject.Find("SelectionBuyWarning").GetComponent<CanvasGroup>().alpha = 1;
				return;
			}
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Play");
			// Index 0 and index 1 each log their own analytics name, and every other index logs
			// the last one.
			if(UserPrefs.playerID == 0)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::African Cheetah");
			}
			else if(UserPrefs.playerID == 1)
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Asiatic Cheetah");
			}
			else
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::White Cheetah");
			}
			// The click sound state is set and then set straight back to NONE before the menu
			// switches.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND); 
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
		}
		else if(this.name.Equals("btn_Back"))
		{
			GameObject.Find("PlayerSelectionScript").GetComponent<MenuIbexManager>().DisableSlectionScript();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Back");
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.NONE);
			SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
		}
		else if(this.name.Equals("btn_Store"))
		{
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Store");
			// The selection menu object is destroyed before unused assets are released and the
			// state changes to STORE.
			Destroy(GameObject.FindWithTag("PlayerSelectionMenu"));
		    Resources.UnloadUnusedAssets();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
		}
		else if(this.name.Equals("btn_Unlock"))
		{
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			// Example: with a price of 5000 and 6200 coins, 1200 coins remain and the player is
			// unlocked. With 1200 coins, the shortfall of 3800 goes to PurchasePackage.
			if(UserPrefs.totalCoins >= Constants.wolfPrices[UserPrefs.playerID])
			{
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayerSelection::Unlock::Cheetah");
				UserPrefs.totalCoins -= Constants.wolfPrices[UserPrefs.playerID];
				UserPrefs.vehicleUnlockArray[UserPrefs.playerID] = true;
				// The coin total and the unlock flag are changed in memory first and then saved
				// together in one call.
				UserPrefs.Save();
				unlockCG.alpha = 0;
				unlockCG.interactable = false;
				unlockCG.blocksRaycasts = false;
				lockCG.alpha = 0;
				lockCG.interactable = false;
				lockCG.blocksRaycasts = false;
				UpdateCoins();
				// The price is read again by playerID for the resource event. The item label joins
				// a fixed prefix to the index.
				SingeltonBase<GAManager>.Instance.LogResourceEvent(true, Constants.currencyType, Constants.wolfPrices[UserPrefs.playerID], "PlayerSelectionPurchase","Goat"+UserPrefs.playerID.ToString());
			}
			else
			{
				PurchasePackage(Constants.wolfPrices[UserPrefs.playerID] - UserPrefs.totalCoins);
			}
		}
	}
	
	/// <summary>
	/// Requests the smallest coin package that covers requiredCoins, testing the thresholds in
	/// ascending order. For example, 3800 picks the 8000 package and exactly 2500 picks the 2500
	/// one. Above 40000 no package is requested and only the coin label is refreshed.
	/// </summary>
	void PurchasePackage(int requiredCoins)
	{
		if(requiredCoins <= 2500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins2500");
		}
		else if(requiredCoins <= 8000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins8000");
		}
		else if(requiredCoins <= 11000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins11000");
		}
		else if(requiredCoins <= 23500)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins23500");
		}
		else if(requiredCoins <= 40000)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.mountaingoat.coins40000");
		}
		UpdateCoins();
	}
	
	/// <summary>
	/// Fills the info panel for the player at index. The index must be valid for
	/// Constants.wolfPrices, wolfName, wolfDescription, wolfAttack and wolfHealth, and for
	/// UserPrefs.vehicleUnlockArray. A price of zero is shown as Free instead of a number.
	/// </summary>
	public void SetStats(int index)
	{
		if(Constants.wolfPrices[index] == 0)
		{
			wolfPrice.GetComponent<Text>().text = "Free";
		}
		else
		{
			wolfPrice.GetComponent<Text>().text = Constants.wolfPrices[index].ToString();
		}
		wolfName.GetComponent<Image>().sprite = references.GetSprite(Constants.wolfName[index]);
		wolfDesc.GetComponent<Text>().text = Constants.wolfDescription[index];
		
		// For an unlocked player, both the lock overlay and the unlock button are hidden and take
		// no input. For a locked player, both are shown and enabled.
		if(UserPrefs.vehicleUnlockArray[index])
		{
			unlockCG.alpha = 0;
			unlockCG.interactable = false;
			unlockCG.blocksRaycasts = false;
			lockCG.alpha = 0;
			lockCG.interactable = false;
			lockCG.blocksRaycasts = false;
		}
		else
		{
			unlockCG.alpha = 1;
			unlockCG.interactable = true;
			unlockCG.blocksRaycasts = true;
			lockCG.alpha = 1;
			lockCG.interactable = true;
			lockCG.blocksRaycasts = true;
		}
		
		//attackBar
		for(int attack = 1; attack <= 10; attack++)
		{
			GameObject bars = attackBarPanel.transform.Find("WolfAttackbar_"+attack.ToString()).gameObject;
			bars.GetComponent<Image>().sprite = references.GetSprite("disable");
		}
		//healthBar
		for(int health = 1; health <= 10; health++)
		{
			GameObject bars = healthBarPanel.transform.Find("WolfHealthbar_"+health.ToString()).gameObject;
			bars.GetComponent<Image>().sprite = references.GetSprite("disable");
		}
		
		// The first wolfAttack[index] attack bars are filled, as the health bars below.
		for(int attack = 1; attack <= Constants.wolfAttack[index]; attack++)
		{
			GameObject ba = attackBarPanel.transform.Find("WolfAttackbar_"+attack.ToString()).gameObject;
			ba.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
		}
		for(int health=1; health <= Constants.wolfHealth[index]; health++)
		{
			GameObject hb = healthBarPanel.transform.Find("WolfHealthbar_"+health.ToString()).gameObject;
			hb.GetComponent<Image>().sprite = references.GetSprite("bar-filled");
		}
	}
}
