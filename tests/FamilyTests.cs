using UnityEngine;
using Xunit;

/// <summary>The family (mate, feeding, support animals in a fight), sleep, the tutorial's steps and leaving the level.</summary>
public class FamilyTests : PlayTest
{
	static bool Active(string name) { GameObject go = GameObject.Find(name); return go != null && go.activeSelf; }

	[Fact]
	public void BelowLevelFiveTheMateButtonExplainsAtFiveTheMateJoinsAndFightsAlong()
	{
		StartPlay();
		RunTo(Scenes.Spots["Mate"].z - 1);
		Assert.Equal(0f, Alpha("MatePanel"));
		Assert.True(Active("MateLockIcon"));
		Press("btn_Mate", "onMatingBtnClick"); // level 0: the button only tells why not
		Assert.True(Active("MateExperienceText"));
		Assert.False(UserPrefs.supportAnimal1);
		Wait(3.1f);
		Assert.False(Active("MateExperienceText"));

		Tagged("Manager").GetComponent<ExperienceManager>().saveExp(10 + 32 + 64 + 105 + 154); // saved at level 5
		StartPlay();
		Assert.False(Active("MateLockIcon"));
		RunTo(Scenes.Spots["Mate"].z - 1);
		Assert.Equal(1f, Alpha("MatePanel"));
		Press("btn_Mate", "onMatingBtnClick");
		Assert.True(UserPrefs.supportAnimal1 && UserPrefs.isMatingDone);
		Assert.Equal(0f, Alpha("MatePanel"));
		GameObject support = Tagged("SupportPlayer1");
		Assert.True(Vector3.Distance(support.transform.position, Player.transform.position) < 3, "it stands beside the player");

		GameObject deer = GameObject.Find("AnimalSetup/Deer/Deer");
		RunTo(Scenes.Spots["Deer"].z - 8);
		WalkTo(deer.transform.position.z - 2.5f);
		Press("AttackBtn", "OnClick");
		Wait(0.7f);
		float afterOne = Bar(deer);
		Wait(2);
		Assert.True(Bar(deer) < afterOne, "the support animal joins the attack");

		// A meat snatcher in front: a Type1 animal with a controller of its own.
		StartPlay(() => Named("MeatSnatchLion/Lion").transform.position = new Vector3(0, 0, 3.5f));
		GameObject lion = Named("MeatSnatchLion/Lion");
		AttackUntilDead(lion, 1);
		float hit = Bar(lion);
		Wait(3);
		Assert.True(Bar(lion) < hit, "the support animal fights the snatcher too");
	}

	[Fact]
	public void TheFeedButtonNearASupportAnimalMakesItFollow()
	{
		StartPlay();
		Assert.Equal(0f, Alpha("FeedButtonPanel"));
		Stick(-1, 0); // turn left towards support animal 1 at x -10
		for (int i = 0; i < 600 && Mathf.Abs(Player.transform.eulerAngles.y - 270) > 3; i++) Host.Step();
		Stick(0, 1);
		for (int i = 0; i < 900 && Alpha("FeedButtonPanel") < 1; i++) Host.Step();
		Stick(0, 0);
		Assert.Equal(1f, Alpha("FeedButtonPanel"));
		Press("btn_Feed", "onFeedBtnClick");
		Assert.True(UserPrefs.supportAnimal1 && UserPrefs.isSupport1Feeded);
		Assert.Equal(0f, Alpha("FeedButtonPanel"));
		GameObject support = Tagged("SupportPlayer1");
		Stick(0, 1);
		Wait(3);
		Assert.True(Vector3.Distance(support.transform.position, Player.transform.position) < 4, "it follows");
		Assert.Equal(0f, Alpha("FeedButtonPanel")); // fed: it offers no more feeding
	}

	[Fact]
	public void SleepingAtTheBedRestoresTheStatsAndTurnsDayToNightAndBack()
	{
		UserPrefs.HealthBarCounter = UserPrefs.EnergyBarCounter = 10;
		UserPrefs.Save();
		StartPlay();
		DayNightController day = Tagged("DayNightManager").GetComponent<DayNightController>();
		Press("btn_Sleep", "onSleepBtnClick"); // away from the bed: refused
		Assert.True(Active("SleepText"));
		Wait(1.5f);
		Assert.Equal(DayNightController.DayPhase.Dawn, day.currentPhase);

		RunTo(Scenes.Spots["SleepingPlace"].z - 1);
		Assert.True(Fill("HungerBar") < 1);
		Assert.True(Fill("EnergyBar") < 1);
		Assert.Equal(1f, Alpha("SleepPanel"));
		float hit = HitCost(), run = RunCost();
		Press("btn_Sleep", "onSleepBtnClick");
		Assert.Equal(0f, Alpha("SleepPanel"));
		Wait(1.5f);
		Assert.Equal(DayNightController.DayPhase.Night, day.currentPhase);
		Assert.True(Fill("HungerBar") > 0.995f);
		Wait(2);
		Assert.Equal(1f, Fill("EnergyBar"), 2);
		// The rest keeps the upgraded maximum health and energy: a hit and a run cost as much as before.
		Assert.True(System.Math.Abs(hit - HitCost()) < 0.01f, "a hit costs " + hit + " before the sleep");
		Assert.True(System.Math.Abs(run - RunCost()) < 0.01f, "a run costs " + run + " before the sleep");

		Stick(0, -1); // step off; after the rest time the bed offers sleep again
		Wait(3);
		Stick(0, 0);
		Wait(8);
		WalkTo(Scenes.Spots["SleepingPlace"].z - 1);
		Press("btn_Sleep", "onSleepBtnClick");
		Wait(1.5f);
		Assert.Equal(DayNightController.DayPhase.Day, day.currentPhase);
	}

	[Fact]
	public void TheTutorialStepsThroughMoveAttackRunAndStealth()
	{
		Constants.MoveFirstTime = false; // a new device: tutorial level 0, not done
		StartPlay();
		Assert.True(Active("Tut0"));
		Press("AttackBtn", "OnAttackDown"); // not the step asked for: the hint stays
		Press("AttackBtn", "OnAttackUp");
		Assert.True(Active("Tut0"));
		Stick(0, 1);
		Wait(0.2f);
		Stick(0, 0);
		Assert.True(Active("Tut1") && !Active("Tut0"));
		Press("AttackBtn", "OnAttackDown");
		Press("AttackBtn", "OnAttackUp");
		Assert.True(Active("Tut2"));
		Press("RunToggle", "Toggle");
		Wait(0.1f);
		Assert.True(Active("Tut3"));
		Press("btn_Stealth", "OnStealthClick");
		Assert.False(Active("Tut3"));
		Assert.True(UserPrefs.tutorialDone);
	}

	[Fact]
	public void PausingToLeaveTheLevelHoldsPlayNoResumesItAndYesGoesBackToTheMainMenu()
	{
		StartPlay();
		Stick(0, 1); // held through the pause: the player stands still
		Press("btn_Reset", "OnResetClick");
		Wait(1);
		Assert.Equal(0f, Player.transform.position.z);
		Assert.True(Variables.isPaused);
		Assert.Equal(GameManager.GameState.LEVELEXIT, State);
		Press("btn_No", "OnClick");
		Wait(1);
		Assert.False(Variables.isPaused);
		Assert.Equal(GameManager.GameState.GAMEPLAY, State);
		Assert.True(Player.transform.position.z > 0, "the game's time runs again");

		UserPrefs.totalCoins = 210; // earned in play, not saved yet
		Press("btn_Reset", "OnResetClick");
		Wait(0.1f);
		Press("btn_Yes", "OnClick");
		Wait(0.1f);
		Assert.False(Variables.isPaused);
		Assert.Equal(Scenes.BootScene, Application.loadedLevelName);
		// The boot scene's second GameManager and StoreManager go before they start.
		Assert.Equal(210, UserPrefs.totalCoins);
		Assert.Single(GameAnalyticsSDK.GameAnalytics.Events, "Design:GameLaunch::Splash");
		GoogleIAB.TestAnswerPaid(true);
		Press("btn_Store", "OnClick");
		Press("btn_Package1", "BtnOnClick");
		Assert.Equal(2710, UserPrefs.totalCoins); // paid once
	}

	[Fact]
	public void FromLevelOneToFourTheMateIsGoneButTheHudMateButtonExplains()
	{
		StartPlay();
		Tagged("Manager").GetComponent<ExperienceManager>().saveExp(10); // level 1
		Assert.Null(Tagged("Mate"));
		Press("btn_Mate", "onMatingBtnClick");
		Assert.True(Active("MateExperienceText") && Active("MateLockIcon"));
	}

	[Fact]
	public void TheFamilyOfTheThirdAnimalFollowsIt()
	{
		UserPrefs.playerID = 2;
		UserPrefs.supportAnimal1 = UserPrefs.supportAnimal2 = true; // the third animal's family from an earlier game
		UserPrefs.Save();
		StartPlay();
		Assert.NotNull(Named("SupportPlayerIbex5"));
		Stick(0, 1);
		Wait(2);
		Assert.True(Dist(Tagged("SupportPlayer1")) < 4 && Dist(Tagged("SupportPlayer2")) < 4, "both follow");
	}
}
