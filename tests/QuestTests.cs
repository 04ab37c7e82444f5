/*
 * Checks quest progress in the play scene. Kills reported to Quests count against the current
 * quest's prey, and a completed quest pays 10 coins and experience and moves on. After the
 * twentieth quest, the round starts again. Quest state lives in statics on ExperienceManager,
 * Constants and UserPrefs, which the tests set before StartPlay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests : PlayTest
{
	[Fact]
	public void KillingTheQuestDeerPaysTheQuestAndStartsTheNext()
	{
		StartPlay();
		Assert.Equal("0 / 1", Text("lbl_1"));
		Assert.Equal("Quest: 1 / 20", Text("lbl_questNumber"));
		Assert.Equal(Vector3.zero, Tagged("QuestDescription").transform.localScale);

		RunTo(108);
		Press("AttackBtn", "OnAttackDown");
		// Attack is held for at most 300 frames, stopping as soon as the quest moves on, so a
		// missed deer fails the asserts instead of hanging.
		for (int i = 0; i < 300 && ExperienceManager.currentQuest == 0; i++) Host.Step();
		Press("AttackBtn", "OnAttackUp");

		Assert.Equal(1, ExperienceManager.currentQuest);
		Assert.Equal("Quest: 2 / 20", Text("lbl_questNumber"));
		Assert.Equal("0 / 1", Text("lbl_1"));
		Assert.Equal("Fight with Goat", Text("qdlbl_1"));
		Assert.Contains("Resource:Source:Coins:10:QuestReward:QuestReward", GameAnalyticsSDK.GameAnalytics.Events);
		Assert.True(ExperienceManager.currentExpLevel >= 1);
		// The next quest's detail opens; closing it hides it and, past the first quest, shows an ad.
		Wait(0.1f);
		// A short wait later, the next quest's description is at full scale.
		Assert.Equal(Vector3.one, Tagged("QuestDescription").transform.localScale);
		Press("btn_QuestOk", "onBtnClick");
		Wait(0.1f);
		Assert.Equal(Vector3.zero, Tagged("QuestDescription").transform.localScale);
		Assert.False(Tagged("QuestPanel").GetComponent<QuestUIListener>().IsQuestDescriptionAlive);
		Assert.Contains(MoPub.Calls, c => c.StartsWith("show:"));
	}

	[Fact]
	public void KillsCountPerPreyAndQuestsStartAgainAfterTheTwentieth()
	{
		ExperienceManager.currentQuest = 13; // Fox and Deer
		StartPlay();
		Quests.updateQuest("Hare(Clone)"); // not asked for: counts nothing
		Assert.Equal(2, Constants.currentQuestCount);
		// A clone suffix still counts as Deer, cutting the 2 kills still needed to 1.
		Quests.updateQuest("Deer(Clone)");
		Assert.Equal(1, Constants.currentQuestCount);
		Assert.Equal("1 / 1", Text("lbl_2"));
		Assert.Equal("0 / 1", Text("lbl_1"));
		Assert.Equal(13, ExperienceManager.currentQuest);
		int coins = UserPrefs.totalCoins;
		// The last kill completes quest 13: it moves to 14 and pays 10 coins.
		Quests.updateQuest("Fox");
		Assert.Equal(14, ExperienceManager.currentQuest);
		Assert.Equal(coins + 10, UserPrefs.totalCoins);
		Assert.Equal(280f, ExperienceManager.totalExpEarned);

		ExperienceManager.currentQuest = 19; // Buffalo and Bear
		// The saved quest is set to 19 along with the static, and setQuestCount sets its count of
		// kills.
		PreviewLabs.PlayerPrefs.SetInt("currentQuest", 19);
		Quests.setQuestCount();
		Quests.updateQuest("Buffalo");
		// Completing quest 19, the twentieth, wraps to quest 0 and adds one to questIterations.
		Quests.updateQuest("Bear");
		Assert.Equal(0, ExperienceManager.currentQuest);
		Assert.Equal(1, UserPrefs.questIterations);
		Assert.Equal(1, Constants.currentQuestCount);
		Assert.Equal("Quest: 1 / 20", Text("lbl_questNumber"));
		Assert.Equal("Kill a Deer", Text("qdlbl_1"));
		ExperienceManager.currentQuest = 13; // the second round asks again for the Fox and Deer killed above
		Quests.setQuestCount();
		Assert.Equal(2, Constants.currentQuestCount);
	}

	[Fact]
	public void TheGoatOfQuestTwoIsInTheSceneAndAKilledMeatSnatchLionComesBack()
	{
		ExperienceManager.currentQuest = 1; // Fight with Goat
		// The goat and the lion are placed in front of the player before play begins.
		StartPlay(() => { PlaceInFront("Goat"); PlaceInFront("Lion"); });
		GameObject goat = Animal("Goat"), lion = Animal("Lion");
		AttackUntilDead(lion, 8);
		AttackUntilDead(goat, 8);
		Assert.Equal(2, ExperienceManager.currentQuest);
		// After 31 seconds both kinds again have an active member in their AnimalSetup groups,
		// other than the killed goat.
		Wait(31);
		foreach (string kind in new[] { "Goat", "Lion" }) // respawned into their groups
			Assert.Contains(Named("AnimalSetup").transform.Find(kind).Cast<Transform>(), t => t.gameObject.activeSelf && t.gameObject != goat);

		// A numbered copy, as a scene's duplicates are named, is a Fox all the same.
		StartPlay(() => { PlaceInFront("Fox"); Animal("Fox").name = "Fox (1)"; });
		AttackUntilDead(Animal("Fox (1)"), 8);
		Wait(31);
		Assert.Contains(Named("AnimalSetup").transform.Find("Fox").Cast<Transform>(), t => t.gameObject.activeSelf);
	}
}
