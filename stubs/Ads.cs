// Stands in for the ad services: MoPub and GoogleMobileAds / GoogleMobileAds.Api (AdMob). No network:
// nothing is fetched, an interstitial counts as loaded once a load was asked for on it; each call is
// recorded, in MoPub.Calls ("request:UNIT", "show:UNIT") and InterstitialAd.Calls ("load:UNIT",
// "show:UNIT", "destroy:UNIT").
using System.Collections.Generic;

public static class MoPub
{
	public static readonly List<string> Calls = new List<string>();

	public static void requestInterstitialAd(string adUnitId) { Calls.Add("request:" + adUnitId); }
	public static void showInterstitialAd(string adUnitId) { Calls.Add("show:" + adUnitId); }
}

namespace GoogleMobileAds { }

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		public static readonly List<string> Calls = new List<string>();
		readonly string adUnitId;
		bool loadAsked;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Calls.Add("load:" + adUnitId); loadAsked = true; }
		public bool IsLoaded() { return loadAsked; }
		public void Show() { Calls.Add("show:" + adUnitId); }
		public void Destroy() { Calls.Add("destroy:" + adUnitId); }
	}
}
