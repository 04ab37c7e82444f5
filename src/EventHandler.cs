/*
 * Drives the player's survival HUD and stats from UI input. Each LateUpdate reads the run toggle,
 * updates hunger, energy, health and the eat progress bar, and fires repeated attacks while attack
 * is held. Health and energy are stored as absolute points, and their ratio to level-scaled maxima
 * becomes the bar fill; hunger and eat progress live directly in their Image fill amounts. Button
 * handlers set flags that these per-frame checks read, and Invoke timers later clear hit, defend
 * and low-health effects. The class also floats coin and XP rewards and runs a challenge
 * countdown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class EventHandler : MonoBehaviour {
	
	PlayerController playerController;
	DigHandler digHandler;
	// Level No Label
	private Text levelNumber;
	
	// Experience Percentage Label
	private Text expPercentage;
	
	// Toggle for Running
	private Toggle runToggle;
	
	// Status Bars
	private Image energyBar;
	private Image hungerBar;
	private Image healthBar;
	private Image expBar;
	// Eating
	private Image eatProgressBar;
	private CanvasGroup eatPanel;
	
	GameObject player;
	/// <summary>
	/// Public and static. OnEatDown and OnEatUp act on it only when it is non-null and within 2.7
	/// units of the player.
	/// </summary>
	public static GameObject HoneyComb;

	// Health related
	// Health on hungry.
	private float onHungryHealthDecrement;
	private float speedTransitionRate;
	private float walkSpeed;
	private float runSpeed;
	/// <summary>
	/// Target energy ratio after an attack; energyCheck slides the bar toward it while the player
	/// attacks.
	/// </summary>
	private static float newEnergyValue;
	/// <summary>
	/// Rate per second at which hunger refills while eating, set through hungerGain.
	/// </summary>
	private float newHungerValue;
	/// <summary>
	/// Target health ratio after a hit; healthCheck lowers the bar toward it while isPlayerHit
	/// holds.
	/// </summary>
	private float newHealthValue;
	private float playerBaseHealth;
	/// <summary>
	/// Current health in absolute points. totalHealth is the maximum it is divided by to get the
	/// bar fill.
	/// </summary>
	private float playerUpdatedHealth;
	private float healthUpgradeIncrement;
	private float totalHealth;
	private float playerBaseEnergy;
	private float playerUpdatedEnergy;
	private float energyUpgradeIncrement;
	private float totalEnergy;
	private float healthBarReduceSpeed;
	private float hungerBarReduceSpeed;
	private float eatProgressSpeed;
	private float energyBarReduceSpeed;
	private float energyBarIncreaseSpeed;
	private float attackEnergy;
	private float runEnergy;
	private float healthRegenerateRate;
	private float energyRegenerateRate;
	private float healthRegenerationStartDelay;
	private float attackTimeStamp;
	private float attackInterval;
	private bool isRepeatAttack;
	private bool isPlayerRun;
	private static bool isPlayerEat;
	private bool isPlayerDrink;
	private bool isPlayerHit;
	private bool isHungry;
	private bool isThirsty;
	private bool blinkHunger;
	/// <summary>
	/// True while the eat button is held during a grass meal; it keeps eatProgress draining just as
	/// isPlayerEat does.
	/// </summary>
	private bool grassBeingEaten;
	private bool healthSound;
	private bool fadeHealth;
	private GameObject HealthPanel;
	private GameObject healthFadePanel;
	public Text CoinsWon;
	public CanvasGroup CoinsWonPanel;
	public Text XPWon;
	public CanvasGroup XPWonPanel;
	
	
	float timeInterval = 3f;
	GUITexture bloodtexture;
	/// <summary>
	/// Time the blood overlay last started; together with timeInterval it limits the flash to once
	/// every 3 seconds.
	/// </summary>
	static float timeStamp;
	
	GameObject manager;
	bool isRobot;
	Animator playerAnimator;
	bool playerDefending;
	bool tutOnce = true;
	
	void Start ()
	{
		healthFadePanel = GameObject.Find("HungerBar");
		HealthPanel = GameObject.FindWithTag("HealthBarPanel");
		player = GameObject.FindWithTag("Player");
		playerAnimator = player.GetComponent<Animator>();
		playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController> ();
		expPercentage = GameObject.FindWithTag ("ExperiencePercentage").GetComponent<Text> ();
		CoinsWon = GameObject.FindWithTag ("CoinsWon").GetComponent<Text> ();
		XPWon = GameObject.FindWithTag ("XPWon").GetComponent<Text> ();
		runToggle = GameObject.FindWithTag ("RunToggle").GetComponent<Toggle> ();
		energyBar = GameObject.FindWithTag ("EnergyBar").GetComponent<Image> ();
		hungerBar = GameObject.FindWithTag ("HungerBar").GetComponent<Image> ();
		healthBar = GameObject.FindWithTag ("HealthBar").GetComponent<Image> ();
		expBar = GameObject.FindWithTag ("ExperienceBar").GetComponent<Image> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image> ();
		eatPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup> ();
		CoinsWonPanel =  GameObject.FindWithTag("CoinsWonPanel").GetComponent<CanvasGroup>();
		XPWonPanel =  GameObject.FindWithTag("XPWonPanel").GetComponent<CanvasGroup>();
		
		digHandler = GameObject.FindGameObjectWithTag ("Manager").GetComponent<DigHandler> ();
		manager = GameObject.FindGameObjectWithTag ("Manager");
		
		playerBaseHealth = 100;
		healthUpgradeIncrement = 20;
		// Example: with HealthBarCounter 2 and level 3, health is 100 + 2*10 + 20*3 = 180, used as
		// both the current value and the maximum.
		playerUpdatedHealth = playerBaseHealth + 
			UserPrefs.HealthBarCounter * 10+
				healthUpgradeIncrement* PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerUpdatedHealth;
		playerBaseEnergy = 100;
		energyUpgradeIncrement = 5;
		// Energy scales the same way with smaller steps: EnergyBarCounter 2 and level 3 give 100 +
		// 4 + 15 = 119.
		playerUpdatedEnergy = playerBaseEnergy +
			UserPrefs.EnergyBarCounter * 2 +
				energyUpgradeIncrement*
				PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
		totalEnergy = playerUpdatedEnergy;
		
		
		// The eat panel starts hidden and click-through. CarrionController's trigger shows it when
		// the player comes close.
		eatPanel.alpha = 0;
		eatPanel.interactable = false;
		eatPanel.blocksRaycasts = false;
		CoinsWonPanel.alpha = 0;
		XPWonPanel.alpha = 0;
		energyBar.fillAmount = 1;
		
		speedTransitionRate = 0.1f;
		walkSpeed = 0.02f;
		runSpeed = 0.98f;
		onHungryHealthDecrement = 0.025f;
		attackEnergy = 5;
		runEnergy = 0.12f;
		healthRegenerateRate = 4f;
		energyRegenerateRate = 5f;
		healthRegenerationStartDelay = 5f;
		
		healthBarReduceSpeed = 0.4f;
		hungerBarReduceSpeed = 0.0035f;
		eatProgressSpeed = 0.5f;
		
		energyBarReduceSpeed = 0.2f; 
		energyBarIncreaseSpeed = 0.2f;
		attackInterval = 1.4f;
		// Both timestamps start at the current time, so no attack and no blood flash can fire
		// until a full interval has passed after Start.
		attackTimeStamp = Time.time;
		timeStamp = Time.time;
		fadeHealth =false;
		healthSound = false;
		
		runToggle.isOn = false;
		isPlayerRun = false;
		isPlayerEat = false;
		isPlayerHit = false;
		isHungry = false;
		isThirsty = false;
		playerDefending = false;
		blinkHunger = false;
		// playerID 2 is treated as the robot, which skips hungerCheck in LateUpdate, so isHungry
		// stays false and hunger never drains its health.
		if(UserPrefs.playerID == 2)
			isRobot = true;
		else
			isRobot = false;
		
		Variables.isStealth = false;
		
	}
	
	void setBackground(GUITexture tex)
	{
		bloodtexture = tex;
		
		StartCoroutine(Fade(2f,0f,1f));
	}
	
	/// <summary>
	/// Fades the overlay alpha from startLevel to endLevel over duration seconds. With (2, 0, 1)
	/// the alpha starts at 2 and falls by about 2 per second.
	/// </summary>
	IEnumerator Fade(float startLevel,float endLevel,  float duration)
	{
		float speed = 1.0f / duration;
		for( float t = 0f; t < 1; t += Time.deltaTime * speed)
		{
			Color c = bloodtexture.color;
			c.a = Mathf.Lerp(startLevel, endLevel, t);
			bloodtexture.color = c;
			// Waiting zero seconds resumes the loop on a later frame, so t advances by one frame's
			// deltaTime per step.
			yield return new WaitForSeconds(0f);
		}
		
		
	}
	void LateUpdate ()
	{
		onCheck ();
		if(!isRobot)
		hungerCheck ();
		energyCheck ();
		healthCheck ();
		eatProgress ();
		
		// While attack is held, one attack fires every attackInterval (1.4 s). Each one spends
		// attackEnergy points at once and sets newEnergyValue, which energyCheck then drains the
		// bar toward.
		if (isRepeatAttack && Time.time > attackTimeStamp + attackInterval) {
			attackTimeStamp = Time.time;
			newEnergyValue = updateEnergy (attackEnergy, false);
			playerController.playerAttack ();
			// Throw attack event
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERATTACKSOUND);
		}

		// Below 20% health the blood overlay flashes and fades out at most every timeInterval
		// seconds; the warning sound and panel dim are each gated by a flag that Invoke resets later.
		if (healthBar.fillAmount <= 0.2f)
		{
			if (Time.time >= timeStamp + timeInterval) {
				GUITexture tex =  GameObject.Find("BloodyScreen").gameObject.GetComponent<GUITexture>();
				timeStamp = Time.time;
				setBackground(tex);
			
			}
			if(HealthPanel != null)
			{
				if(!healthSound)
				{
					SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PLAYERHEALTHDOWNSOUND);
					healthSound = true;
					Invoke("ResetHealthSound",2f);
				}
				if(!fadeHealth)
				{
					HealthPanel.GetComponent<CanvasGroup>().alpha = 0.5f;
					
					fadeHealth = true;
					Invoke("ResetFadeHealth",0.5f);
				}
				
			}
		}
		else
		{
			// Leaving the low-health range re-arms the warning sound and restores the panel to
			// full opacity.
			healthSound = false;
			HealthPanel.gameObject.GetComponent <CanvasGroup>().alpha =1f;
		}
		
	}
	
	/// <summary>
	/// Invoked 2 s after the warning sound, so the sound repeats every 2 seconds while health stays
	/// at or below 20%.
	/// </summary>
	void ResetHealthSound()
	{
		healthSound = false;
	}
	
	public bool getPlayerRunStatus() {
		return isPlayerRun;
	}
	
	public void setPlayerRunStatus(bool runStatus) {
		isPlayerRun = runStatus;
	}
	
	/// <summary>
	/// Shows the label opaque and drifts it up 0.25 local units over 3 seconds. resetExtraScore
	/// then fades it, moves it back down and hides its panel.
	/// </summary>
	public void SetExtraScore(String str)
	{
		CoinsWonPanel.alpha = 1;
		CoinsWon.text = str.ToString ();
		iTween.FadeTo(CoinsWon.gameObject, 1, 0);
		iTween.MoveTo(CoinsWon.gameObject, iTween.Hash("position",new Vector3(CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y+0.25f,CoinsWon.gameObject.transform.localPosition.z),"time",3,"islocal",true));
		
		Invoke("resetExtraScore",3f);
		
	}

	private void resetExtraScore ()
	{
		
		iTween.FadeTo(CoinsWon.gameObject, 0, 1);
		iTween.MoveTo(CoinsWon.gameObject, iTween.Hash("position",new Vector3(CoinsWon.gameObject.transform.localPosition.x,CoinsWon.gameObject.transform.localPosition.y-0.25f,CoinsWon.gameObject.transform.localPosition.z),"time",0.1f,"islocal",true));
		
		CoinsWonPanel.alpha = 0;
	}

	/// <summary>
	/// Same float-up and reset sequence as SetExtraScore, applied to the XP label and panel.
	/// </summary>
	public void SetExtraXP(String str)
	{
		XPWonPanel.alpha = 1;
		XPWon.GetComponent<Text>().text = str.ToString ();
		iTween.FadeTo(XPWon.gameObject, 1, 0);
		iTween.MoveTo(XPWon.gameObject, iTween.Hash("position",new Vector3(XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y+0.25f,XPWon.gameObject.transform.localPosition.z),"time",3,"islocal",true));
		
		Invoke("resetExtraXP",3f);
	}
	
	private void resetExtraXP ()
	{
		iTween.FadeTo(XPWon.gameObject, 0, 1);
		iTween.MoveTo(XPWon.gameObject, iTween.Hash("position",new Vector3(XPWon.gameObject.transform.localPosition.x,XPWon.gameObject.transform.localPosition.y-0.25f,XPWon.gameObject.transform.localPosition.z),"time",0.1f,"islocal",true));
		
		XPWonPanel.alpha = 0;
	}





	/// <summary>
	/// Works with SetFadeHealth to make a blink. LateUpdate dims the panel to 0.5, this returns it
	/// to full after 0.5 s, and it can dim again 0.5 s later, giving one blink per second while
	/// health is low.
	/// </summary>
	private void ResetFadeHealth()
	{
		HealthPanel.GetComponent <CanvasGroup>().alpha = 1f;
		Invoke ("SetFadeHealth", 0.5f);
	}
	
	private void SetFadeHealth()
	{
		fadeHealth = false;
	}
	
	/// <summary>
	/// Each frame runs one of three branches. Regeneration runs when the bar is not full, the
	/// player is neither hit nor hungry, and at least 5 s have passed since the last hit.
	/// Otherwise, during a hit, the bar slides toward newHealthValue unless defending. Otherwise
	/// the death animation plays at zero. Any hunger drain is added on top.
	/// </summary>
	public void healthCheck () {
		if (healthBar.fillAmount < 1 && !isPlayerHit && !isHungry && Time.time > (playerController.getHitTime() + healthRegenerationStartDelay)) {
			if (!Constants.isMenuAvailable) {
				// Regeneration is skipped while Constants.isMenuAvailable is set.
				healthBar.fillAmount = updateHealth (0, 1);
			}
		} else if (healthBar.fillAmount > 0 && healthBar.fillAmount > newHealthValue && isPlayerHit && !playerDefending) {
			// At 0.4 per second the bar slides down to the new value instead of jumping. While
			// defending, the bar stays where it is.
			healthBar.fillAmount -= Time.deltaTime * healthBarReduceSpeed;
		} else if (healthBar.fillAmount <= 0) {
			playerController.deathAnimation();
		}
		if (isHungry) {
			// Each hungry frame removes 0.025 points and sets the bar to the resulting ratio. With
			// a maximum of 180 that is about 0.00014 of the bar per frame.
			healthBar.fillAmount = updateHealth (onHungryHealthDecrement, 0);
		}
	}
	
	/// <summary>
	/// Energy regenerates when it is not full and the player is neither attacking nor running.
	/// During an attack the bar slides toward newEnergyValue at 0.2 per second. While running, 0.12
	/// points are spent every frame. At zero the run toggle is switched off.
	/// </summary>
	private void energyCheck () {
		
		if (energyBar.fillAmount < 1 && !playerController.getAttackStatus() && !isPlayerRun) {
			energyBar.fillAmount = updateEnergy (0, true);
		} else if (energyBar.fillAmount > 0 && energyBar.fillAmount > newEnergyValue && playerController.getAttackStatus ()) {
			energyBar.fillAmount -= Time.deltaTime * energyBarReduceSpeed;
		} else if (energyBar.fillAmount > 0 && isPlayerRun) {
			energyBar.fillAmount = updateEnergy (runEnergy, false);
		} else if (energyBar.fillAmount <= 0) { 
			// Reset the run toggle to false because there is not enough energy.
			runToggle.isOn = false;
		} 
	}

	/// <summary>
	/// Hunger refills at newHungerValue per second only while the player eats and the eat panel
	/// still blocks raycasts, that is, while the eat bar has not run out. Otherwise it empties at
	/// 0.0035 per second, about 286 seconds from full. Once it reaches zero, isHungry turns true.
	/// </summary>
	private void hungerCheck () {
		
		if (hungerBar.fillAmount < 1 && playerController.getEatStatus () && eatPanel.blocksRaycasts) {
			isHungry = false;
			hungerBar.fillAmount += Time.deltaTime * newHungerValue;
		} else if (hungerBar.fillAmount > 0 && !playerController.getEatStatus ()) {
			isHungry = false;
			hungerBar.fillAmount -= Time.deltaTime * hungerBarReduceSpeed;
		} else if (hungerBar.fillAmount <= 0) {
			isHungry = true;
		}
	}
	
	/// <summary>
	/// While eating meat or grass, the eat progress bar empties at 0.5 per second, so a full bar
	/// lasts 2 seconds. At zero the panel hides and eat status is cleared, which ends the hunger
	/// refill and lets CarrionController consume the carcass.
	/// </summary>
	private void eatProgress () {
		if (isPlayerEat || grassBeingEaten) {
			if (eatProgressBar.fillAmount > 0) {
				eatProgressBar.fillAmount -= Time.deltaTime * eatProgressSpeed;	
				eatPanel.blocksRaycasts = true;
			} else if (eatProgressBar.fillAmount <= 0) {
				eatPanel.blocksRaycasts = false;
				eatPanel.interactable = false;
				eatPanel.alpha = 0;
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setEatStatus (false);
			}
		} else if (eatProgressBar.fillAmount > 0) {
			// Releasing early refills a partly drained bar, so an interrupted meal starts over. An
			// empty bar stays empty until a carcass trigger resets it.
			eatProgressBar.fillAmount = 1;
		}
	}

	/// <summary>
	/// Each frame the run toggle sets the direction of the speed transition: walk to run when on,
	/// run to walk when off.
	/// </summary>
	private void onCheck () {
		
		if (runToggle != null) {
			if (runToggle.isOn) {
				playerController.playerSpeed (walkSpeed, runSpeed, speedTransitionRate);
				// Switching the toggle on during tutorial step 2 advances the tutorial; tutOnce
				// keeps later frames from advancing it again.
				if (UserPrefs.tutorialLevel == 2 && tutOnce && !UserPrefs.tutorialDone) {
					tutOnce = false;
					UserPrefs.tutorialLevel++;
					UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
					UserPrefs.Save();
					TutorialScript.instance.NextTut();
				
				}
			}
			else {
				if (playerController != null)
					playerController.playerSpeed (runSpeed, walkSpeed, speedTransitionRate);
				else 
					playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
			}
		}

	}
	
	/// <summary>
	/// Recomputes maximum health and energy from the current level and upgrade counters, sets both
	/// current values to that maximum and refills hunger. The health and energy bars show the new
	/// ratio the next time their regeneration branch runs.
	/// </summary>
	public void setFullStatsOnLevelUp()
	{
		playerUpdatedHealth = playerBaseHealth + 
			UserPrefs.HealthBarCounter * 10+
				healthUpgradeIncrement* PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerBaseHealth + 
			UserPrefs.HealthBarCounter * 10+
				healthUpgradeIncrement* PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
			
		playerUpdatedEnergy = playerBaseEnergy +
			UserPrefs.EnergyBarCounter * 2 +
				energyUpgradeIncrement*
				PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
			
		totalEnergy = playerBaseEnergy +
			UserPrefs.EnergyBarCounter * 2 +
				energyUpgradeIncrement*
				PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
			hungerBar.fillAmount = 1;
	}
	
	/// <summary>
	/// Applies the same full recomputation and hunger refill when the player sleeps.
	/// </summary>
	public void setPlayerStatsOnSleep()
	{
		playerUpdatedHealth = playerBaseHealth + 
			UserPrefs.HealthBarCounter * 10 +
				healthUpgradeIncrement* PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		totalHealth = playerBaseHealth + 
			UserPrefs.HealthBarCounter * 10 + 
				healthUpgradeIncrement* PreviewLabs.PlayerPrefs.GetInt("currentExpLevel");
		playerUpdatedEnergy = playerBaseEnergy +
			UserPrefs.EnergyBarCounter * 2 +
				energyUpgradeIncrement*
				PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
		totalEnergy = playerBaseEnergy +
			UserPrefs.EnergyBarCounter * 2 +
				energyUpgradeIncrement*
				PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel");
		hungerBar.fillAmount = 1;
		
	}
	
	/// <summary>
	/// Tutorial step 3 advances on a stealth press. Everything else is skipped while a
	/// BuyMoreStealth object exists in the scene.
	/// </summary>
	public void OnStealthClick () {
		
		if(UserPrefs.tutorialLevel == 3 && !UserPrefs.tutorialDone)
		{
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		
		}
		if(GameObject.FindWithTag("BuyMoreStealth") != null)
			return;
		
		// With charges left and stealth not already active, one charge is spent and the count
		// label is refreshed. With none left, the buy-more-stealth state opens and a resource
		// event at the stealth price is logged.
		if(UserPrefs.stealthCounter > 0 && !Variables.isStealth)
		{
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().turnStealthOn();
		
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().decrementStealthCount();
			GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displatytStealthLabelCount();
		}
		else if(UserPrefs.stealthCounter <= 0)
		{
		SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD::BuyMoreStealth");
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.BUYMORESTEALTH);
		
		SingeltonBase<GAManager>.Instance.LogResourceEvent (true, Constants.currencyType, Constants.stealthPrice, 
			"StealthPurchase", "Stealth");
		
		}
	}

	public void OnAttackDown () {
		if(UserPrefs.tutorialLevel == 1 && !UserPrefs.tutorialDone)
		{
			UserPrefs.tutorialLevel++;
			UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
			UserPrefs.Save();
			TutorialScript.instance.NextTut();
		
		}
		
		// Repeated attacks start only if stored energy covers one attack of 5 points. LateUpdate
		// then fires them until OnAttackUp clears the flag.
		if (playerUpdatedEnergy - attackEnergy >= 0) {
			isRepeatAttack = true;
		}
	}

	public void OnAttackUp () {
		isRepeatAttack = false;
	}

	/// <summary>
	/// Marks eating, sends mode 0 to a honeycomb within 2.7 units, calls playerEat and plays the
	/// eat sound. It also counts as grass eating when Variables.grassEatInProgress is set.
	/// </summary>
	public void OnEatDown () { 
		isPlayerEat = true;
		#region HoneyComb
		if ((HoneyComb != null) && Vector3.Distance (player.transform.position, HoneyComb.transform.position) < 2.7f) {
			HoneyComb.GetComponent<HoneyCombController>().getEaten(0);
		}
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerEat ();
		// Throw eat event
		#endregion
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.PREYEATSOUND);
		if (Variables.grassEatInProgress) {
			grassBeingEaten = true;
		}
	}
	/// <summary>
	/// Ends drinking through the same eat-status reset that ends eating; isPlayerDrink is set in
	/// OnDrinkDown.
	/// </summary>
	public void OnDrinkUp()
	{
		if(isPlayerDrink)
		{
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setEatStatus (false);
			isPlayerEat = false;
		}
		
	}
	
	public void OnDrinkDown()
	{
		isPlayerDrink = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDrink ();
	
	}

	/// <summary>
	/// Release sends mode 1 to a nearby honeycomb and stops eating. A grass meal counts only if the
	/// eat bar fully drained: hunger is then set to 1 and the grass flag cleared. Otherwise grass
	/// eating simply stops.
	/// </summary>
	public void OnEatUp () {
		
		if (isPlayerEat) {
			#region HoneyComb
			if ((HoneyComb != null) && Vector3.Distance (player.transform.position, HoneyComb.transform.position) < 2.7f) {
				HoneyComb.GetComponent<HoneyCombController>().getEaten(1);
			}
			#endregion
	
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setEatStatus (false);
			isPlayerEat = false;
		}
		
		if (Variables.grassEatInProgress && eatProgressBar.fillAmount <= 0) {
			Variables.grassEatInProgress = false;
			grassBeingEaten = false;
			hungerBar.fillAmount = 1;
		} else
			grassBeingEaten = false;
	}
	
	public void OnResetClick () {
		GetComponent<PauseResume> ().pauseGame ();
		// Throw reset event
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELEXIT);
	}
	
	/// <summary>
	/// A rate, not an amount: at 0.3 per second, a 2-second eat bar adds 0.6 to hunger.
	/// </summary>
	public void hungerGain (float gain) {
		newHungerValue = gain;
	}
	
	/// <summary>
	/// Scales damage by the current character's entry in Constants.wolfHealth; any playerID other
	/// than 0 or 1 uses index 2. Example: decrease 10 with an entry of 30 becomes 10/30*3 = 1
	/// point. The hit flag blocks regeneration and lets healthCheck slide the bar for 0.5 s.
	/// </summary>
	public void healthDecrease (float decrease) {
		isPlayerHit = true;
		int x;
		if(UserPrefs.playerID==0)
			x = Constants.wolfHealth[0];
		else if(UserPrefs.playerID==1)
			x = Constants.wolfHealth[1];
		else
			x = Constants.wolfHealth[2];
		decrease = (decrease/x)*3;
		newHealthValue = updateHealth (decrease, 0);
		Invoke ("isPlayerHitFalse", 0.5f);
	}
	
	/// <summary>
	/// Mode 0 subtracts change and returns the ratio after it. Any other mode returns the ratio
	/// before this frame's regeneration of 4 points per second is added. Example: 90 of 180 returns
	/// 0.5, then the stored value rises by 4 × deltaTime.
	/// </summary>
	private float updateHealth (float change, int mode) {
		float healthRatio = 0f;
		if (mode == 0) {
			// Update the changed damage value.
			healthRatio = (playerUpdatedHealth - change) / totalHealth;
			playerUpdatedHealth = playerUpdatedHealth - change;
		} else {
			healthRatio = playerUpdatedHealth / totalHealth;
			playerUpdatedHealth += Time.deltaTime * healthRegenerateRate;
		}
		
		return healthRatio;
	}
	
	/// <summary>
	/// With false, it spends change points and returns the new ratio. With true, it regenerates 5
	/// per second, plus a fixed 0.4 per frame while digging, and returns the ratio from before the
	/// increase.
	/// </summary>
	private float updateEnergy (float change,  bool updateMode) {
		float energyRatio = 0f;
		if (!updateMode) {
			// Energy reduction
			energyRatio = (playerUpdatedEnergy - change) / totalEnergy;
			playerUpdatedEnergy = playerUpdatedEnergy - change;
			
		} else {
			// Energy increment
			if (digHandler.getDigStatus () ) {	
				energyRatio = playerUpdatedEnergy / totalEnergy;
				playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate + energyBarIncreaseSpeed*2; 
			} else {
				// Default energy increment
				energyRatio = playerUpdatedEnergy / totalEnergy;
				playerUpdatedEnergy += Time.deltaTime * energyRegenerateRate;
			}
		}
		
		return energyRatio;
	}
	
	/// <summary>
	/// exp is a fraction from 0 to 1: 0.456 fills the bar to 0.456 and shows "46 %". The bar and
	/// label are fetched again if their references were lost.
	/// </summary>
	public void expGain (float exp, int level) {
		if (expBar == null) {
			expBar = GameObject.FindWithTag ("ExperienceBar").GetComponent<Image> ();
			expPercentage = GameObject.FindWithTag ("ExperiencePercentage").GetComponent<Text> ();
		}
		expBar.fillAmount = exp;
		expPercentage.text = (exp*100).ToString ("F0") + " %";
		
	}
	private void isPlayerHitFalse () {
		isPlayerHit = false;
	}
	
	/// <summary>
	/// Each defend direction runs only if its animator flag is not already set. It sets
	/// playerDefending, which stops the health bar from sliding in healthCheck. ResetAnimator
	/// clears all three flags and returns to idle one second later.
	/// </summary>
	public void OnDefendFrontClick(){
		if(!playerAnimator.GetBool("hitFront"))
		{
			playerDefending = true;
			playerAnimator.SetBool("hitFront",true);
			playerAnimator.SetBool("isIdle",false);
			playerAnimator.SetBool("isLocomotion",false);
			Invoke("ResetAnimator",1f);
		}
	}
	
	
	public void OnDefendLeftClick(){

        if (!playerAnimator.GetBool("hitLeft"))
        {
            playerDefending = true;

            playerAnimator.SetBool("hitLeft", true);

            Invoke("ResetAnimator", 1f);
        }
	}
	
	
		public void OnDefendRightClick(){

        if (!playerAnimator.GetBool("hitRight"))
        {
            playerDefending = true;
            playerAnimator.SetBool("hitRight", true);
            playerAnimator.SetBool("isIdle", false);
            playerAnimator.SetBool("isLocomotion", false);
            Invoke("ResetAnimator", 1f);
        }
		
		
      
	}

	void ResetAnimator()
	{
		playerDefending = false;
		playerAnimator.SetBool("hitFront",false);
		playerAnimator.SetBool("hitLeft",false);
		playerAnimator.SetBool("hitRight",false);
		playerAnimator.SetBool("isIdle",true);
	
	}
	float challengeTimeStamp;
	int challengeTimer;
	/// <summary>
	/// Stops the challenge countdown alone; the health fade, hit and animator resets still run.
	/// </summary>
	public void StopTimer()
	{
		CancelInvoke ("decrementTimer");
	}
	
	/// <summary>
	/// Called every second by SetChallengeTimer. While paused the count holds; at zero the
	/// repeating call stops and the challenge fails.
	/// </summary>
	void decrementTimer()
	{
		if(challengeTimer <= 0)
		{
			CancelInvoke("decrementTimer");
			SingletonForScripts<ChallengeManager>.Instance.ChallengeFailed();
		}
		else if(!Variables.isPaused)
		{	
			challengeTimer--;
			UpdateTimerText();
		}
	}

    /// <summary>
    /// Starts a 1000-second countdown that calls decrementTimer immediately and then once per
    /// second.
    /// </summary>
    public void SetChallengeTimer()
    {
        challengeTimeStamp = Time.time;
        challengeTimer = 1000;
        InvokeRepeating("decrementTimer", 0f, 1f);
    }
    /// <summary>
    /// Formats seconds as m:ss, so 1000 becomes 16:40 and 65 becomes 1:05.
    /// </summary>
    private void UpdateTimerText()
    {
        int timer = challengeTimer;
        int minute = timer / 60;
        int seconds = timer % 60;
        string minuteText = minute.ToString();
        string secondText = seconds.ToString();
        if (seconds < 10)
        {
            secondText = "0" + seconds.ToString();
        }
        string timerString = minuteText + ":" + secondText;
        GameObject.FindWithTag("lbl_Time").GetComponent<Text>().text = timerString;
    }
	
	/// <summary>
	/// Adds 0.3 to hunger, capped at full: 0.85 becomes 1 and 0.5 becomes 0.8.
	/// </summary>
	public void EatBarFull()
	{
		float sum = hungerBar.fillAmount + 0.3f;
		
		if(sum >1)
			hungerBar.fillAmount = 1;
		else
			hungerBar.fillAmount = sum;
	}

}
