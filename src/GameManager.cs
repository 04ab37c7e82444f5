/*
 * Central singleton that records the current game state, the previous game state and the sound
 * state. It passes each change on to other singletons: the submenu manager swaps menus, the ad and
 * analytics managers react, and UserPrefs flags are set. ChangeState(GameState) may replace a
 * level completion with the rate-us state before menus switch. It also credits coins and applies
 * completed store purchases by mapping package ids to coin amounts. Timer requests are forwarded
 * to tagged objects by message. Start loads UserPrefs before applying music and sound settings.
 */
using UnityEngine;


public class GameManager : SingeltonBase<GameManager> {
	public enum GameState{
		INTRO,
		MAINMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		CAMERAROTATION,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELSKIP,
		LEVELSETTINGS,
		LEVELEXIT,
		THANKYOU,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		DOOROPENED,
		TUTORIAL,
		DOORCLOSED,
		ATTACKINSTRUCTIONS,
		Escape,
		EVOLVEMENU,
		FAMILYMENU,
		PLAYERSELECTIONMENU,
		BUYMORESTEALTH,
	}

	public enum SoundState{
	
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		QUESTCOMPLETIONSOUND,
		LEVELUPSOUND,
		STINGBOMBSOUND,
		PREYEATSOUND,
		PLAYERATTACKSOUND,
		DIGSOUND,
		PLAYERRUNSOUND,
		PLAYERDEATHSOUND,
		WATERSPLASHSOUND,
		PLAYERHEALTHDOWNSOUND,
		PREYATTACKSOUND,
		PREYDEATHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		UPGRADESOUND,
		THUNDERSOUND,
		RAINSOUND,
		NIGHTBGSOUND,
		NONE
		
    	
	}
	
	GameState previousGameState;
	GameState currentGameState;
	SoundState currentSoundState;


	/// <summary>
	/// Counts level completions this session and gates the one-time rate-us prompt.
	/// </summary>
	int RateUsCount=0;
	/// <summary>
	/// True until the main menu first shows its ad, so the very first main menu always shows one.
	/// </summary>
	bool gameLaunch = true;
	// delegate function to listen to current GamerState
	public delegate void StateHandler(GameState state);

	public event StateHandler OnStateChange;

	void Start(){


		SingeltonBase<GAManager>.Instance.LogDesignEvent("GameLaunch::Splash");
		UserPrefs.Load();
		SingeltonBase<SoundManager>.Instance.setMusicAndSound();
	}
	void Update(){
	}
	public GameState GetCurrentGameState(){
	
		return currentGameState;
	}
	public GameState GetPreviousGameState(){
	
		return previousGameState;
	}
	public SoundState GetSoundState(){
		return currentSoundState;
	}

	/// <summary>
	/// The previous state must be captured before overwriting the current one; GetPreviousGameState
	/// depends on this order.
	/// </summary>
	void SetGameState(GameState state){
		previousGameState = currentGameState;//before switching states we have to save the previous state
		currentGameState = state;
	}
	void SetSoundState(SoundState state){
		
		currentSoundState = state;
	}
	
	public void ChangeState(GameState state)
	{

		SetGameState(state);


		// Trace: the first and second LEVELCOMPLETE raise the count to 1 and 2. The third finds 2
		// and, if the player hasn't rated, becomes RATEUS and sets the count to 3, so the prompt
		// appears once. This second SetGameState makes the previous state LEVELCOMPLETE.
		if(RateUsCount==2 && state==GameState.LEVELCOMPLETE){
			if(!UserPrefs.isRatesUS){
				SetGameState(GameState.RATEUS);
				state = GameState.RATEUS;
				RateUsCount++;
			}
		
		}

		//clear away the state and set the state
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu(state);
		// The switch uses currentGameState, so a redirected RATEUS matches no case and skips the
		// LEVELCOMPLETE counter.
		switch(currentGameState){
			case GameState.INTRO:
			//intro
			break;
		case GameState.MAINMENU:
			//ads code
			// this check is to bring the ads in the main menu close
			if(	SingeltonBase<GameManager>.Instance.GetPreviousGameState()==GameState.EVOLVEMENU 

				|| SingeltonBase<GameManager>.Instance.GetPreviousGameState()==GameState.LEVELEXIT 
				|| gameLaunch
				|| SingeltonBase<GameManager>.Instance.GetPreviousGameState()==GameState.GAMEPLAY 
				|| SingeltonBase<GameManager>.Instance.GetPreviousGameState()==GameState.FAMILYMENU
				 ){
				// Shown only on the first launch or when returning from the evolve, level-exit,
				// gameplay or family menus.
				SingeltonBase<AdsManager>.Instance.ShowMopubAdOnMainMenuScreen();
				gameLaunch=false;
			}
			break;
		case GameState.TIMEOVER:
			//timeover
			break;
		case GameState.PAUSED:
			//paused
			break;
		case GameState.GAMEPLAY:
				SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");
			//Admob ad code
			SingeltonBase<AdsManager>.Instance.DisplayAd();
			break;
		case GameState.LEVELCOMPLETE:
			// Counts only completions that weren't redirected to RATEUS.
			RateUsCount++;
			break;
		case GameState.CRASHED:
			break;
		case GameState.DOOROPENED:
			// These cases set the door flag in UserPrefs and switch no menu of their own.
			UserPrefs.openDoor=true;
			break;
		case GameState.DOORCLOSED:
			UserPrefs.closeDoor = true;
			break;
		case GameState.FAMILYMENU:
			SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
			//Request for ad as evolution menu can return to main menu or can start new mission
			break;
		case GameState.EVOLVEMENU:
			SingeltonBase<AdsManager>.Instance.RequestForMopubAd();
			//Request for ad as evolution menu can return to main menu or can start new mission
			break;
		case GameState.VEHICLESELECTIONMENU:
			// When the player will resume the game and go to evolve menu
			SingeltonBase<AdsManager>.Instance.ShowMopubAdOnLevelEnd();
			break;
		}
	}
	/// <summary>
	/// The state is stored first because SoundManager.PlaySound takes no argument and acts on the
	/// stored state.
	/// </summary>
	public void ChangeState(SoundState soundState)
	{
		SetSoundState(soundState);
		// based on SoundStates, SoundManager will play sound
		SingeltonBase<SoundManager>.Instance.PlaySound();
	}
	/// <summary>
	/// The sound is played before the game state switches menus.
	/// </summary>
	public void ChangeState(SoundState soundState,GameState gameState)
	{
		ChangeState(soundState);
		ChangeState(gameState);
	}
	public void PurchasePackage(string package){
		SingeltonBase<StoreManager>.Instance.PurchasePackage(package);// code for purchase a package
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Try:" + GetPackagePrice(package)); 
	}
	public void Restore(){
		SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions ();
		
	}
	public void ShowLeaderBoard(){
	}
	public void GoogleSignIn(){
	}
	
	public void ShowAchievements(){
	}
	
	public void SubmitScore(long vehiclesParked,long coinsCollected)
	{
	}
	
	public void SubmitAchievement(){
	}
	
	
	
	/// <summary>
	/// While Constants.ChallengeState is set, each call also credits ChallengeReward, whatever the
	/// coin source. coinsCollected receives only the passed amount.
	/// </summary>
	public void AddCoins(int coins){

		if (Constants.ChallengeState) {
			UserPrefs.totalCoins += Constants.ChallengeReward;
		}
		UserPrefs.totalCoins += coins;
		UserPrefs.coinsCollected += coins;
		UserPrefs.Save();
	}
	public void SubtractCoins(int coins){
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save();
		
	}
	/// <summary>
	/// Only a successful result changes anything. Any success also sets isIgnoreAds and consumes
	/// the product, so it can be bought again.
	/// </summary>
	public void PurchaseProductResult(string package,bool result){
		int val = 0;
		LogGAEvent(package,result);
		if (result) {
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Shop::IAP::Success");
			UserPrefs.isIgnoreAds = true;
			GoogleIAB.consumeProduct (package);
			SingeltonBase<SoundManager>.Instance.PlaySound ();

			// Each known coin package sets a package index, credits coins and records the amount
			// in val for the resource event.
			if(package =="com.brilaro.mountaingoat.coins2500"){
				Constants.currentPackageCoins = 1;
				AddCoins (2500);
				val = 2500;		
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package =="com.brilaro.mountaingoat.coins8000"){
				Constants.currentPackageCoins = 2;
				AddCoins (8000);
				val = 8000;
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package =="com.brilaro.mountaingoat.coins11000"){
				Constants.currentPackageCoins = 3;
				AddCoins (11000);
				val = 11000;
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package =="com.brilaro.mountaingoat.coins23500"){
				Constants.currentPackageCoins = 4;
				AddCoins (23500);
				val = 23500;
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package =="com.brilaro.mountaingoat.coins40000"){
				Constants.currentPackageCoins = 5;
				AddCoins (40000);
				val = 40000;
				UserPrefs.isCoinsPurchsed = true;
			}
			else if (package==string.Empty)
			{
				SingeltonBase<AdsManager>.Instance.removeAds();
			}
			else if (package =="com.brilaro.mountaingoat.vgpcoins40000"){
				Constants.currentPackageCoins = 5;
				AddCoins (40000);
				UserPrefs.isCoinsPurchsed = true;
			}
			UserPrefs.Save();
			SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package,result);
			// val remains 0 for any package whose branch does not set it.
			SingeltonBase<GAManager>.Instance.LogResourceEvent(false,Constants.currencyType,val,"Store",SingeltonBase<GameManager>.Instance.GetCurrentGameState().ToString()+package);

		}


	}
	void LogGAEvent(string package,bool result)
	{
	}
	/// <summary>
	/// Returns the amount logged with a purchase attempt for each known package id, and 0 for
	/// anything else.
	/// </summary>
	int GetPackagePrice(string package)
	{
		int amt = 0;
			if (package =="com.brilaro.mountaingoat.coins2500"){
			amt = 99;
		}
		else if (package =="com.brilaro.mountaingoat.coins8000"){
			amt = 199;
		}
		else if (package =="com.brilaro.mountaingoat.coins11000"){
			amt = 299;
		}
		else if (package =="com.brilaro.mountaingoat.coins23500"){
			amt = 399;
		}
		else if (package ==string.Empty)
		{
			amt = 99;
		}
		return amt;
	}

	/// <summary>
	/// The target is found by tag on every call and receives the value through SendMessage.
	/// </summary>
	public void AddTime(float time){
		GameObject A = GameObject.FindWithTag("Thumb");
		A.SendMessage("AddTime",time);
	}
	public void ShowTime(int price){

		GameObject A = GameObject.FindWithTag("TimerText");
		A.SendMessage("ScaledTimerText",price);
	}
}
