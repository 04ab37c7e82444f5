using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ad wrapper: MoPub interstitials on the main menu and at level ends, an AdMob
/// interstitial in play. Once ads are removed (UserPrefs.isIgnoreAds) nothing is asked for.
/// </summary>
public class AdsManager : SingeltonBase<AdsManager> {

	string mainMenuAdUnit = "MainMenuInterstitial";
	string levelEndAdUnit = "LevelEndInterstitial";
	string admobAdUnit = "GameplayInterstitial";

	InterstitialAd interstitial;

	public void ShowMopubAdOnMainMenuScreen(){
		if(UserPrefs.isIgnoreAds)
			return;
		MoPub.requestInterstitialAd(mainMenuAdUnit);
		MoPub.showInterstitialAd(mainMenuAdUnit);
	}

	public void RequestForMopubAd(){
		if(UserPrefs.isIgnoreAds)
			return;
		MoPub.requestInterstitialAd(levelEndAdUnit);
	}

	public void ShowMopubAdOnLevelEnd(){
		if(UserPrefs.isIgnoreAds)
			return;
		MoPub.showInterstitialAd(levelEndAdUnit);
	}

	// Shows the AdMob interstitial when one has loaded, and asks for the next one.
	public void DisplayAd(){
		if(UserPrefs.isIgnoreAds)
			return;
		if(interstitial != null && interstitial.IsLoaded()){
			interstitial.Show();
		}
		interstitial = new InterstitialAd(admobAdUnit);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void removeAds(){
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save();
		if(interstitial != null){
			interstitial.Destroy();
			interstitial = null;
		}
	}
}
