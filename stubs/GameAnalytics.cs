// Stands in for the GameAnalyticsSDK analytics service (GAPlatform and GAPlatformSignUp are in src/):
// no network; each event GAManager hands on is recorded in GameAnalytics.Events, e.g.
// "Design:GameLaunch::Splash", "Progression:GAProgressionStatusComplete:MainEnv:Quest:Quest No.1:0",
// "Resource:Sink:Coins:100:Evolve:AttackUpgraded".
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public class GA_Progression
	{
		public enum GAProgressionStatus { GAProgressionStatusStart, GAProgressionStatusComplete, GAProgressionStatusFail }
	}

	public enum GAResourceFlowType { Source, Sink }

	public static class GameAnalytics
	{
		public static readonly List<string> Events = new List<string>();

		public static void NewDesignEvent(string eventName) { Events.Add("Design:" + eventName); }

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Events.Add("Progression:" + status + ":" + progression01 + ":" + progression02 + ":" + progression03 + ":" + score);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Events.Add("Resource:" + flowType + ":" + currency + ":" + amount + ":" + itemType + ":" + itemId);
		}
	}
}
