using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// The game's analytics wrapper: hands each event to the analytics SDK.
/// </summary>
public class GAManager : SingeltonBase<GAManager> {

	public void LogDesignEvent(string eventName){
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03, int score){
		GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
	}

	// isSpent true: coins spent (a sink); false: coins gained (a source).
	public void LogResourceEvent(bool isSpent, string currency, int amount, string itemType, string itemId){
		GameAnalytics.NewResourceEvent(isSpent ? GAResourceFlowType.Sink : GAResourceFlowType.Source, currency, amount, itemType, itemId);
	}
}
