using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The play scene as the player meets it: the tutorial prompt and the quest detail closed, then
/// the joystick, the HUD buttons and time. Things stand along +z (Scenes.Spots).
/// </summary>
public abstract class PlayTest : GameTest
{
	protected PlayTest()
	{
		// Statics an earlier test may have changed.
		ExperienceManager.currentQuest = 0;
		Variables.isStealth = false;
		Variables.isAttackBuff = false;
		Variables.grassEatInProgress = false;
		Constants.isType1Killable = true;
		Constants.upperLimitZ = 250f;
		Variables.challengeStarted = Variables.isPaused = false;
		Constants.ChallengeState = false;
		SleepController.timeStamp = -100;
		GoogleMobileAds.Api.InterstitialAd.Calls.Clear();
	}

	/// <summary>Loads the play scene; arrange() may move things before their Start runs.</summary>
	protected static void StartPlay(System.Action arrange = null)
	{
		Scenes.Play();
		if (arrange != null) arrange();
		Host.Step();
		Press("CloseBtn", "OnClick");
		Press("btn_QuestOk", "onBtnClick");
		Wait(0.5f);
	}

	protected static GameObject Named(string name) { return GameObject.Find(name); }
	protected static float Fill(string tag) { return Tagged(tag).GetComponent<Image>().fillAmount; }
	/// <summary>The alpha of the prompt with that tag, else of the one with that name.</summary>
	protected static float Alpha(string tagOrName) { return (Tagged(tagOrName) ?? Named(tagOrName)).GetComponent<CanvasGroup>().alpha; }
	protected static string Text(string name) { return Named(name).GetComponent<Text>().text; }
	protected static QuestManager Quests { get { return Tagged("Manager").GetComponent<QuestManager>(); } }
	protected static void RunTo(float z)
	{
		Named("RunToggle").GetComponent<Toggle>().isOn = true;
		WalkTo(z);
		Named("RunToggle").GetComponent<Toggle>().isOn = false;
	}
	/// <summary>How much of the health bar a hit of 60 (as an animal's, scaled by the player's health constant) takes.</summary>
	protected static float HitCost()
	{
		float before = Fill("HealthBar");
		Tagged("Manager").GetComponent<EventHandler>().healthDecrease(Constants.wolfHealth[UserPrefs.playerID] * 20);
		Wait(0.6f);
		return before - Fill("HealthBar");
	}
	/// <summary>How much of the energy bar 200 frames of running take (turning right, then back left on the spot).</summary>
	protected static float RunCost()
	{
		float before = Fill("EnergyBar");
		Named("RunToggle").GetComponent<Toggle>().isOn = true;
		for (int i = 0; i < 200; i++) { Stick(i < 100 ? 1 : -1, 0); Host.Step(); }
		Stick(0, 0);
		Named("RunToggle").GetComponent<Toggle>().isOn = false;
		return before - Fill("EnergyBar");
	}
	protected static float Bar(GameObject animal) { return animal.GetComponentInChildren<Slider>().value; }
	protected static float Dist(GameObject a) { return Vector3.Distance(Player.transform.position, a.transform.position); }
	/// <summary>The animal of that name (its group under AnimalSetup has the same name).</summary>
	protected static GameObject Animal(string name)
	{
		return new[] { "Type1Animal", "Type2Animal", "Type3Animal" }.SelectMany(GameObject.FindGameObjectsWithTag).First(g => g.name == name);
	}
	protected static void PlaceInFront(string name, float z = 3.5f) { Animal(name).transform.position = new Vector3(0, 0, z); }

	/// <summary>Steers with the joystick towards the object until it is within reach.</summary>
	protected static void Approach(GameObject target, float reach)
	{
		for (int i = 0; i < 6000 && Dist(target) > reach; i++)
		{
			Vector3 to = target.transform.position - Player.transform.position;
			float angle = (Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - Player.transform.eulerAngles.y + 540f) % 360f - 180f;
			Stick(Mathf.Clamp(angle / 20f, -1, 1), Mathf.Abs(angle) > 45 ? 0.2f : 1f);
			Host.Step();
		}
		Stick(0, 0);
	}

	/// <summary>Presses the HUD attack button until the animal's health bar is gone (at most n presses).</summary>
	protected static int AttackUntilDead(GameObject animal, int n)
	{
		int presses = 0;
		while (presses < n && animal != null && Bar(animal) >= 0.02f)
		{
			Approach(animal, 2.5f);
			Press("AttackBtn", "OnClick");
			Wait(0.7f);
			presses++;
		}
		return presses;
	}
}

public class MovingTests : PlayTest
{
	[Fact]
	public void JoystickWalksTurnsAndRunsAndTheFamilyFollows()
	{
		UserPrefs.supportAnimal1 = true; // a family member from an earlier game
		UserPrefs.Save();
		StartPlay();
		GameObject support = Tagged("SupportPlayer1");
		Stick(0, 0.03f); // inside the dead zone: nothing moves
		Wait(1);
		Assert.Equal(0f, Player.transform.position.z, 2);

		Stick(0, 1);
		Wait(2);
		float walked = Player.transform.position.z;
		Assert.InRange(walked, 1.5f, 3.5f);
		Assert.True(support.transform.position.z > 0 && Dist(support) < 4, "the support animal follows");

		Stick(1, 1);
		Wait(1);
		Assert.InRange(Player.transform.eulerAngles.y, 10f, 90f);

		Press("RunToggle", "Toggle");
		Stick(0, 1);
		Vector3 from = Player.transform.position;
		float supportFrom = support.transform.position.z;
		Wait(3);
		Assert.True(Vector3.Distance(from, Player.transform.position) > 8, "running is faster than walking");
		Assert.True(Fill("EnergyBar") < 0.95f, "running spends energy");
		Assert.True(support.transform.position.z > supportFrom + 5, "the support animal runs along");

		// Running on until no energy is left turns the run toggle off.
		Toggle run = Tagged("RunToggle").GetComponent<Toggle>();
		for (int i = 0; i < 3000 && run.isOn; i++) Host.Step();
		Assert.False(run.isOn);
		Stick(0, 0);
		float tired = Fill("EnergyBar");
		Wait(3);
		Assert.True(Fill("EnergyBar") > tired, "energy returns at rest");

		// A save in the other control mode: the joystick still walks the player and the family.
		UserPrefs.accelerometerFactor = 1;
		UserPrefs.Save();
		StartPlay();
		support = Tagged("SupportPlayer1");
		Stick(0, 1);
		Wait(2);
		Assert.InRange(Player.transform.position.z, 1.5f, 3.5f);
		Assert.True(support.transform.position.z > 0 && Dist(support) < 4, "the support animal follows");
	}

	[Fact]
	public void TheWorldBoundsHold()
	{
		Constants.upperLimitZ = 4f;
		StartPlay();
		WalkTo(4);
		Stick(0, 1);
		Wait(3);
		Stick(0, 0);
		Assert.InRange(Player.transform.position.z, 3.9f, 4.01f);
	}
}

public class AttackTests : PlayTest
{
	[Fact]
	public void AttackButtonKillsTheDeerInFrontWhichPaysCountsAndRespawns()
	{
		StartPlay();
		int coins = UserPrefs.totalCoins;
		Press("AttackBtn", "OnClick"); // nothing in range: nothing happens
		Wait(1);
		Assert.Equal(coins, UserPrefs.totalCoins);

		GameObject deer = Tagged("Type2Animal");
		Press("RunToggle", "Toggle");
		Approach(deer, 3.5f);
		Press("RunToggle", "Toggle");
		Press("AttackBtn", "OnClick");
		Wait(0.7f);
		Assert.InRange(Bar(deer), 0.6f, 0.7f);
		AttackUntilDead(deer, 5);

		Assert.True(deer.GetComponent<Type2NPCAnimalController>().getDeathStatus());
		Assert.Equal(coins + 50 + 10, UserPrefs.totalCoins); // the kill and quest 1's reward
		Assert.Equal(0f, deer.transform.Find("Canvas/HealthBar").GetComponent<CanvasGroup>().alpha);
		Wait(6);
		Assert.True(deer == null, "the body is removed");
		Wait(25);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Type2Animal"), d => d.name.StartsWith("Deer")); // a new one
	}

	[Fact]
	public void EveryKindOfAnimalInFrontTakesTheHitsAndPays()
	{
		foreach (var kind in new[] { new { name = "Hare", coins = 25, hits = 1 }, new { name = "Bear", coins = 75, hits = 5 }, new { name = "Lion", coins = 75, hits = 5 } })
		{
			StartPlay(() => PlaceInFront(kind.name));
			Press("RunToggle", "Toggle"); // the hare flees: run after it
			GameObject animal = Animal(kind.name);
			int coins = UserPrefs.totalCoins;
			Assert.True(kind.hits == AttackUntilDead(animal, 8), kind.name + " " + Bar(animal) + animal.transform.position + Player.transform.position);
			Assert.Equal(coins + kind.coins, UserPrefs.totalCoins);
		}
	}

	[Fact]
	public void TheCageBreaksOnTheThirdHitAndFreesItsAnimal()
	{
		UserPrefs.playerID = 0;
		StartPlay();
		Press("RunToggle", "Toggle");
		WalkTo(Scenes.Spots["Cage"].z - 3);
		Press("RunToggle", "Toggle");
		Wait(1);
		GameObject cage = Tagged("Cage");
		GameObject wolf = Named("OriginalWolf");
		int coins = UserPrefs.totalCoins;
		for (int hit = 1; hit <= 3; hit++)
		{
			Assert.True(cage.GetComponent<BoxCollider>().enabled, "still whole before hit " + hit);
			Press("AttackBtn", "OnClick");
			Wait(0.7f);
		}
		Assert.False(cage.GetComponent<BoxCollider>().enabled);
		Assert.False(cage.transform.Find("iron_cage").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(coins + 20, UserPrefs.totalCoins);
		CageDoorController[] pieces = Object.FindObjectsOfType<CageDoorController>(); // the broken cage's pieces fly up
		Assert.Equal(4, pieces.Length);
		Assert.All(pieces, p => Assert.True(p.transform.position.y > Scenes.Spots["Cage"].y + 4));
		float z = wolf.transform.position.z;
		Wait(1);
		Assert.NotEqual(z, wolf.transform.position.z);
		Assert.Equal(Scenes.Spots["Cage"], Named("BigWolf").transform.position); // only the player's own kind runs free
		Wait(5);
		Assert.True(cage == null);
		Assert.Empty(Object.FindObjectsOfType<CageDoorController>());
	}
}

public class AnimalTests : PlayTest
{
	[Fact]
	public void TheDeerWandersNoticesChasesAndAttacks()
	{
		UserPrefs.tutorialDone = false;
		StartPlay();
		GameObject hare = Animal("Hare"), deer = Animal("Deer");
		Vector3 start = hare.transform.position;
		Wait(2);
		Assert.NotEqual(start, hare.transform.position); // wanders while the player is far
		Press("RunToggle", "Toggle");
		Approach(deer, 8f);
		Press("RunToggle", "Toggle");
		float d = Dist(deer);
		Wait(1);
		Assert.True(Dist(deer) < d, "it chases the player");
		for (int i = 0; i < 300 && Fill("HealthBar") >= 1; i++) Host.Step();
		Assert.True(Fill("HealthBar") < 1, "its bite hurts");
		Assert.Equal(1f, Alpha("DefendPanel"));
		Assert.True(Named("TutDefend").activeSelf, "the tutorial shows how to defend");
	}

	[Fact]
	public void AWoundedBearFleesHealsAndComesBack()
	{
		Constants.isType1Killable = false; // the bear escapes its near-kills
		StartPlay(() => PlaceInFront("Bear"));
		GameObject bear = Animal("Bear");
		AttackUntilDead(bear, 8);
		Assert.False(bear.GetComponent<Type1NPCAnimalController>().getDeathStatus());
		float near = Dist(bear), weak = Bar(bear);
		Wait(2);
		Assert.True(Dist(bear) > near + 1, "it flees");
		Assert.True(Bar(bear) > weak, "it heals");
		Press("AttackBtn", "OnClick"); // too far to hit while it heals
		Wait(25);
		Assert.Equal(1f, Bar(bear), 2);
	}
}

public class PlayerBarTests : PlayTest
{
	[Fact]
	public void HealthFallsUnderAttackAndRegeneratesAfterwards()
	{
		StartPlay(() => PlaceInFront("Bear"));
		GameObject bear = Animal("Bear");
		AttackUntilDead(bear, 8);
		float hurt = Fill("HealthBar");
		Wait(6);
		Assert.True(Fill("HealthBar") > hurt, "health regenerates after the last hit");
	}

	[Fact]
	public void TheDefendButtonsGuardTheBar()
	{
		StartPlay(() => PlaceInFront("Bear"));
		for (int i = 0; i < 300 && Alpha("DefendPanel") < 1; i++) Host.Step();
		Animator anim = Player.GetComponent<Animator>();
		foreach (string side in new[] { "Front", "Left", "Right" })
		{
			Press("btn_Defend" + side, "OnDefend" + side + "Click");
			Assert.True(anim.GetBool("hit" + side));
			Wait(1.1f);
			Assert.False(anim.GetBool("hit" + side));
		}
	}

	[Fact]
	public void AtZeroHealthThePlayerDiesAnAdIsAskedForAndThePlaySceneLoadsAgain()
	{
		Constants.isType1Killable = false; // hard bites
		StartPlay(() => PlaceInFront("Bear"));
		GameObject player = Player;
		for (int i = 0; i < 1500 && !player.GetComponent<PlayerController>().getDeathStatus(); i++) Host.Step();
		Assert.True(player.GetComponent<PlayerController>().getDeathStatus());
		Assert.Contains(GoogleMobileAds.Api.InterstitialAd.Calls, c => c.StartsWith("load:"));
		Assert.Contains("show:GameplayInterstitial", GoogleMobileAds.Api.InterstitialAd.Calls); // the one asked for when play began
		Press("AttackBtn", "OnClick"); // the dead do not attack
		Wait(4.5f);
		Assert.True(player == null);
		Assert.Equal(Scenes.PlayScene, Application.loadedLevelName);
		Assert.Equal(Vector3.zero, Player.transform.position);
	}

	[Fact]
	public void AHitOnThePlayerPlaysTheHitSound()
	{
		StartPlay(() => PlaceInFront("Bear"));
		for (int i = 0; i < 300 && Game.GetSoundState() != GameManager.SoundState.HITSOUND; i++) Host.Step();
		Assert.Equal(GameManager.SoundState.HITSOUND, Game.GetSoundState()); // the hit animation's event
	}
}

public class EatingTests : PlayTest
{
	[Fact]
	public void GrassHoneycombAndCarrionAreEaten()
	{
		StartPlay();
		Wait(2.5f);
		Assert.False(Player.GetComponent<PlayerController>().getEatStatus());
		Assert.True(Fill("HungerBar") < 1, "hunger drains");

		WalkTo(Scenes.Spots["Grass"].z - 0.3f);
		Assert.Equal(1f, Alpha("EatButtonPanel"));
		Press("btn_Eat", "OnEatDown");
		Wait(2.5f);
		Press("btn_Eat", "OnEatUp");
		Assert.Equal(1f, Fill("HungerBar"));

		int coins = UserPrefs.totalCoins;
		float xp = ExperienceManager.totalExpEarned;
		WalkTo(Scenes.Spots["HoneyComb"].z - 1);
		Press("btn_Eat", "OnEatDown");
		Wait(0.5f);
		Press("btn_Eat", "OnEatUp");
		Assert.True(Named("HoneyComb") == null);
		Assert.Equal(coins + 10, UserPrefs.totalCoins);
		Assert.Equal(xp + 2, ExperienceManager.totalExpEarned);

		WalkTo(Scenes.Spots["Carrion"].z - 1);
		GameObject carrion = Named("Carrion");
		Press("btn_Eat", "OnEatDown");
		Assert.True(Player.GetComponent<PlayerController>().getEatStatus());
		Wait(2.5f);
		Press("btn_Eat", "OnEatUp");
		Assert.True(carrion == null);
		Assert.Equal(xp + 2 + 6, ExperienceManager.totalExpEarned);
	}

	[Fact]
	public void AKilledAnimalIsEatenAndPaysAgain()
	{
		StartPlay(() => PlaceInFront("Bear"));
		GameObject bear = Animal("Bear");
		AttackUntilDead(bear, 8);
		Assert.True(bear.GetComponent<Type1NPCAnimalController>().getDeathStatus());
		Assert.Equal(1f, Alpha("EatButtonPanel")); // the body offers itself
		int coins = UserPrefs.totalCoins;
		Tagged("HungerBar").GetComponent<Image>().fillAmount = 0.5f; // a hungry player
		Press("btn_Eat", "OnEatDown");
		Assert.True(Player.GetComponent<PlayerController>().getEatStatus());
		Wait(0.5f);
		Assert.True(Fill("HungerBar") > 0.6f, "eating fills hunger");
		Wait(2f);
		Press("btn_Eat", "OnEatUp");
		Assert.Equal(coins + 20, UserPrefs.totalCoins);
	}

	[Fact]
	public void TheBearCatchesAFishAtTheBurrow()
	{
		GameObject jaw = null;
		StartPlay(() =>
		{
			// A bear player: the fish button puts a fish into its jaw.
			Player.name = "PlayerBear";
			jaw = new GameObject("Jaw");
			jaw.transform.SetParent(Player.transform, false);
			Player.AddComponent<jaw>().Jaw = jaw;
			Named("Manager").GetComponent<PlayerSpecifcTaskManager>().fish = new GameObject("Fish");
		});
		Wait(10);
		WalkTo(Scenes.Spots["Burrow"].z - 0.5f);
		Assert.Equal(1f, Alpha("PlayerSpecificButtonPanel"));
		Press("btn_PlayerSpecific", "onBtnClick");
		Assert.Equal(1, jaw.transform.childCount);
		Wait(4.5f);
		Assert.Equal(0, jaw.transform.childCount);
	}

	[Fact]
	public void AKilledBodyOffersItselfAndThePromptClosesBeforeTheBodyGoes()
	{
		// The hare stands behind the player: it flees, and ahead the grass has a prompt of its own.
		foreach (var kind in new[] { new { name = "Bear", z = 3.5f }, new { name = "Hare", z = -3.5f } })
		{
			StartPlay(() => PlaceInFront(kind.name, kind.z));
			Press("RunToggle", "Toggle");
			GameObject body = Animal(kind.name);
			AttackUntilDead(body, 8);
			Assert.Equal(1f, Alpha("EatButtonPanel"));
			Wait(5f);
			Assert.Equal(0f, Alpha("EatButtonPanel"));
			Assert.True(body != null, kind.name + " still lies there");
		}
	}

	[Fact]
	public void TheFruitTreeDropsAFruitThePlayerEats()
	{
		StartPlay();
		WalkTo(Scenes.Spots["FruitTree"].z - 1);
		Press("btn_Eat", "OnEatDown");
		Assert.True(Player.GetComponent<PlayerController>().getEatStatus());
		Assert.True(Player.GetComponent<Animator>().GetBool("IsEat"));
	}
}

public class DrinkAndDigTests : PlayTest
{
	[Fact]
	public void DiggingAtTheBurrowRunsItsBarThenCoolsDown()
	{
		StartPlay();
		WalkTo(5);
		Wait(5); // the burrows open ten seconds into the level
		WalkTo(Scenes.Spots["Burrow"].z - 0.5f);
		Assert.Equal(1f, Alpha("DigButtonPanel"));
		Press("btn_Dig", "OnDigDown");
		Wait(1);
		Assert.InRange(Fill("DigProgressBar"), 0.5f, 0.8f);
		Wait(2.5f);
		Press("btn_Dig", "OnDigUp");
		Assert.Equal(0f, Alpha("DigButtonPanel"));
		// One burrow drove the bar and spawned the menu, though the scene has two.
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "CongratulationsMenu(Clone)");

		Stick(0, -1); // step off and back: the burrow is cooling down
		Wait(2);
		WalkTo(Scenes.Spots["Burrow"].z - 0.5f);
		Assert.Equal(0f, Alpha("DigButtonPanel"));
	}

	[Fact]
	public void DrinkingAtThePoolRunsItsBarThenCoolsDown()
	{
		StartPlay();
		WalkTo(Scenes.Spots["Pool"].z);
		Assert.Equal(1f, Alpha("DrinkButtonPanel"));
		Press("btn_Drink", "OnDrinkDown");
		Wait(2);
		float drunk = Fill("DrinkProgressBar");
		Assert.InRange(drunk, 0.96f, 0.99f); // one pool drains the bar, though the scene has two
		Press("btn_Drink", "OnDrinkUp"); // let go early: the bar starts over
		Wait(0.1f);
		Assert.Equal(1f, Fill("DrinkProgressBar"));
		Press("btn_Drink", "OnDrinkDown");
		for (int i = 0; i < 3000 && Fill("DrinkProgressBar") > 0; i++) Host.Step();
		Host.Step();
		Press("btn_Drink", "OnDrinkUp");
		Assert.False(Tagged("DrinkButtonPanel").GetComponent<CanvasGroup>().interactable);
		Stick(0, -1);
		Wait(3);
		WalkTo(Scenes.Spots["Pool"].z);
		Assert.Equal(0f, Alpha("DrinkButtonPanel"));
	}

	[Fact]
	public void AwayFromABurrowTheDigButtonTakesNoPress()
	{
		StartPlay();
		Assert.False(Program.Press("btn_Dig", "OnDigDown")); // its hidden prompt lets no click through
		Wait(1);
		Assert.Equal(1f, Fill("DigProgressBar"));
		WalkTo(2);
		Assert.False(Player.GetComponent<PlayerController>().getDigStatus());
	}
}

public class ExperienceTests : PlayTest
{
	[Fact]
	public void PointsAddUpToLevelsThatUnlockTheStagLionRhinoAndMate()
	{
		UserPrefs.isStagUnlocked = UserPrefs.isLionUnlocked = UserPrefs.isRhinoUnlocked = false;
		UserPrefs.remainingAnimalsToUnlock = 3;
		StartPlay();
		ExperienceManager xp = Named("Manager").GetComponent<ExperienceManager>();
		GameObject stag = GameObject.FindObjectsOfType<Type2NPCAnimalController>().Select(c => c.gameObject).First(g => g.name == "Stag");
		xp.saveExp(6);
		Assert.Equal(0, ExperienceManager.currentExpLevel);
		Assert.Equal("60 %", Label("ExperiencePercentage"));
		xp.saveExp(6); // 12 of 10
		Assert.Equal(1, ExperienceManager.currentExpLevel);
		Assert.Equal(2f, ExperienceManager.currentExpPoints);
		Assert.NotNull(Tagged("LevelComplete"));
		Assert.False(Tagged("Mate") != null, "no mate below level 5");

		xp.saveExp(30); // level 2
		Assert.Equal(2, ExperienceManager.currentExpLevel);
		Assert.True(stag.activeSelf && UserPrefs.isStagUnlocked);
		Wait(2.5f);
		Assert.NotNull(Tagged("LevelAnimalUnlock"));

		xp.saveExp(64 + 105); // levels 3 and 4 at once
		Assert.Equal(4, ExperienceManager.currentExpLevel);
		Assert.True(UserPrefs.isLionUnlocked && !UserPrefs.isRhinoUnlocked);
		xp.saveExp(154);
		Assert.Equal(5, ExperienceManager.currentExpLevel);
		Assert.True(UserPrefs.isRhinoUnlocked);
		Assert.Equal(0, UserPrefs.remainingAnimalsToUnlock);
		Assert.NotNull(Tagged("Mate"));
		Assert.False(Named("MateLockIcon") != null && Named("MateLockIcon").activeSelf);

		// The level-up gives the maximum energy that the level's start gives.
		float run = RunCost();
		StartPlay();
		Assert.Equal(5, ExperienceManager.currentExpLevel);
		Assert.True(System.Math.Abs(run - RunCost()) < 0.005f, "the same run costs " + run + " after the level-up");
	}
}
