/*
 * Exercises the menus end to end in a booted game. MenuTest boots to the main menu with a saved
 * coin total, presses buttons by object and method name and steps frames. The subclasses then read
 * back game state, menu labels, sprites, saved prefs, played sounds, and the recorded billing, ad
 * and analytics calls. Each test sets the static prefs it depends on before it boots, because the
 * boot reads them. StorePackages boots once to learn which package id each store button asks for,
 * so later tests can check which pack a purchase that is short of coins requests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using GS = GameManager.GameState;

/// <summary>Menu helpers: the boot scene with saved progress, and what the menus show.</summary>
public abstract class MenuTest : GameTest
{
	/// <summary>Saves the coins (as an earlier game would have) and boots to the main menu.</summary>
	protected static void BootWith(int coins)
	{
		// Coins are set and saved before the boot so the menus read them as earlier progress;
		// tests set their other counters the same way before calling this.
		UserPrefs.totalCoins = coins;
		UserPrefs.Save();
		Constants.ChallengeState = false; // else a paid pack pays the challenge reward too
		// Billing requests from an earlier boot are dropped, so assertions on Requested see only
		// this test's own clicks.
		GoogleIAB.Requested.Clear();
		Scenes.Boot();
		// A tenth of a second lets the boot's first frames build the main menu before the test
		// looks for it.
		Wait(0.1f);
	}
	/// <summary>Presses a button (its handler must not throw: the start only prints that) and runs a frame.</summary>
	protected static void Click(string objectName, string method)
	{
		// Console output is captured around the press, because a handler that throws is only
		// printed, not rethrown; an empty capture is how such a throw fails the test.
		System.IO.TextWriter was = System.Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		// The old writer is restored in finally, so a failing press never leaves later output
		// going into this buffer.
		try { Press(objectName, method); } finally { System.Console.SetOut(was); }
		Assert.Equal("", output.ToString());
		// One frame runs after the press, so the state change or menu swap it starts has taken
		// effect before the caller asserts.
		Host.Step();
	}
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static Sprite SpriteOf(string panel, string bar) { return Find(panel).transform.Find(bar).GetComponent<Image>().sprite; }
	protected static float Alpha(string name) { return Find(name).GetComponent<CanvasGroup>().alpha; }
	/// <summary>
	/// Reads the saved int as a string, so it compares the same way as the menu labels, e.g. "700"
	/// for 700 coins.
	/// </summary>
	protected static string Saved(string key) { return PreviewLabs.PlayerPrefs.GetInt(key).ToString(); }
	/// <summary>
	/// The second AudioSource records the clips it played; a muted click adds nothing here, as the
	/// click tests show.
	/// </summary>
	protected static System.Collections.Generic.List<AudioClip> Sounds { get { return SingeltonBase<SoundManager>.Instance.GetComponents<AudioSource>()[1].Played; } }
	/// <summary>The package ids the store's buttons btn_Package1 to 5 ask billing for (unpaid), pressed in the store opened from the main menu.</summary>
	protected static string[] StorePackages()
	{
		// With no coins, no package is paid and each press only records its request.
		BootWith(0);
		Click("btn_Store", "OnClick");
		for (int i = 1; i <= 5; i++)
			Click("btn_Package" + i, "BtnOnClick");
		// Element i-1 is the id btn_Package i asked for; when paid, index 0 gives 2500 coins and
		// index 1 gives 8000 in the tests below.
		string[] packages = GoogleIAB.Requested.ToArray();
		// Cleared, so the calling test's requests start from nothing even if it never boots again.
		GoogleIAB.Requested.Clear();
		return packages;
	}
}

/// <summary>
/// Booting, state changes and what goes with them: analytics events, ad calls, the rate prompt,
/// door flags and state sounds.
/// </summary>
public class BootAndStateTests : MenuTest
{
	[Fact]
	public void BootOpensTheMainMenuLogsTheLaunchAndAsksForTheMainMenuAd()
	{
		BootWith(0);
		Assert.Equal(GS.MAINMENU, State);
		Assert.NotNull(Find("MainMenu(Clone)"));
		Assert.Contains("Design:GameLaunch::Splash", GameAnalyticsSDK.GameAnalytics.Events);
		// With ads not removed, the boot asks MoPub for the main-menu interstitial and then shows
		// it, in that order.
		Assert.Equal(new[] { "request:MainMenuInterstitial", "show:MainMenuInterstitial" }, MoPub.Calls);
	}

	[Fact]
	public void NoAdIsAskedForOnceAdsAreRemoved()
	{
		// Set before booting, since the ad request happens during the boot.
		UserPrefs.isIgnoreAds = true;
		BootWith(0);
		Assert.Equal(GS.MAINMENU, State);
		Assert.Empty(MoPub.Calls);
	}

	[Fact]
	public void ChangeStateOpensTheStatesMenuAndClosesTheLast()
	{
		BootWith(0);
		Game.ChangeState(GS.EVOLVEMENU);
		// A frame runs before the finds, so the swap of menu objects that the state change starts
		// has finished.
		Host.Step();
		Assert.Null(Find("MainMenu(Clone)"));
		Assert.NotNull(Find("EvolveMenu(Clone)"));
		Assert.Equal(GS.MAINMENU, Game.GetPreviousGameState());
		Game.ChangeState(GS.GAMEPLAY);
		Host.Step();
		Assert.Null(Find("EvolveMenu(Clone)"));
		Assert.Contains("Design:PlayArea:Start", GameAnalyticsSDK.GameAnalytics.Events);
	}

	[Fact]
	public void RateUsReplacesTheLevelCompleteAfterTwoUntilRated()
	{
		BootWith(0);
		Game.ChangeState(GS.LEVELCOMPLETE);
		Game.ChangeState(GS.LEVELCOMPLETE);
		Assert.Equal(GS.LEVELCOMPLETE, State);
		// The third level complete in a row without a rating is turned into RATEUS; the first two
		// stay LEVELCOMPLETE.
		Game.ChangeState(GS.LEVELCOMPLETE);
		Assert.Equal(GS.RATEUS, State);
		Host.Step();
		// Rating sets isRatesUS and goes straight back to gameplay.
		Click("btn_RateUs", "OnClick");
		Assert.True(UserPrefs.isRatesUS);
		Assert.Equal(GS.GAMEPLAY, State);

		// Rated: a new game never asks again.
		BootWith(0);
		// BootWith leaves isRatesUS set, so four level completes (one more than brought up the
		// prompt above) still end on LEVELCOMPLETE.
		for (int i = 0; i < 4; i++)
			Game.ChangeState(GS.LEVELCOMPLETE);
		Assert.Equal(GS.LEVELCOMPLETE, State);
	}

	[Fact]
	public void DoorStatesSetTheirFlagsAndASoundStatePlaysItsSound()
	{
		// Both flags start false, so each assertion shows what a single state change set.
		UserPrefs.openDoor = UserPrefs.closeDoor = false;
		BootWith(0);
		Game.ChangeState(GS.DOOROPENED);
		Assert.True(UserPrefs.openDoor);
		Assert.False(UserPrefs.closeDoor);
		Game.ChangeState(GS.DOORCLOSED);
		Assert.True(UserPrefs.closeDoor);

		// Sound states go through the same ChangeState and play the clip of the same name.
		Game.ChangeState(GameManager.SoundState.LEVELUPSOUND);
		Assert.Equal("LEVELUPSOUND", Sounds.Last().name);
		// NONE plays nothing, so the last clip is still the level-up sound.
		Game.ChangeState(GameManager.SoundState.NONE);
		Assert.Equal("LEVELUPSOUND", Sounds.Last().name);
	}
}

/// <summary>
/// Main-menu buttons, whose OnClick acts according to which object was clicked.
/// </summary>
public class SubMenuClickTests : MenuTest
{
	[Fact]
	public void MainMenuClicksActByTheClickedObjectsName()
	{
		BootWith(0);
		Click("btn_SoundOff", "OnClick");
		// Muting both sound and music saves isSoundMuted and mutes the first AudioSource as well.
		Click("btn_MusicOff", "OnClick");
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isSoundMuted"));
		AudioSource[] sources = SingeltonBase<SoundManager>.Instance.GetComponents<AudioSource>();
		Assert.True(sources[0].mute);
		int played = Sounds.Count;
		// With sound muted, this click adds nothing to Sounds, yet it still changes the state.
		Click("btn_Evolve", "OnClick");
		Assert.Equal(GS.EVOLVEMENU, State);
		Assert.Equal(played, Sounds.Count); // muted: the click is not heard

		Game.ChangeState(GS.MAINMENU);
		Host.Step();
		// Unmuting first makes the next click audible, so the store click shows up as
		// BUTTONCLICKSOUND.
		Click("btn_SoundOn", "OnClick");
		Click("btn_Store", "OnClick");
		Assert.Equal(GS.STORE, State);
		Assert.Equal("BUTTONCLICKSOUND", Sounds.Last().name);
	}
}

/// <summary>
/// The store opened from the evolve menu: one billing request per package, and what a paid answer
/// changes.
/// </summary>
public class StoreTests : MenuTest
{
	[Fact]
	public void EachPackageAsksBillingAndOnlyAPaidAnswerAddsCoinsRemovesAdsAndRefreshesTheLabels()
	{
		BootWith(100);
		Click("btn_Evolve", "OnClick");
		Click("btn_Store", "BtnOnClick");
		Assert.Equal(GS.STORE, State);
		for (int i = 1; i <= 5; i++)
			Click("btn_Package" + i, "BtnOnClick");
		Click("removAds", "BtnOnClick");
		string[] packages = GoogleIAB.Requested.ToArray();
		Assert.Equal(6, packages.Distinct().Count()); // each button asks for its own package
		Assert.Equal(100, UserPrefs.totalCoins); // unpaid
		Assert.False(UserPrefs.isIgnoreAds);

		// From here on, billing answers paid, so the next package press completes at once.
		GoogleIAB.TestAnswerPaid(true);
		Click("btn_Package2", "BtnOnClick");
		// The 100 starting coins plus the 8000 of the second package give 8100, which is shown in
		// the store label and saved.
		Assert.Equal(8100, UserPrefs.totalCoins);
		Assert.Equal("8100", Label("lbl_CoinsStoreMenu"));
		// Any paid purchase also removes ads and takes the remove-ads sprite away.
		Assert.True(UserPrefs.isIgnoreAds);
		Assert.Null(Tagged("sprite_PurchaseAddRemove"));
		// The paid product is consumed under the id the same button requested, packages[1].
		Assert.Equal(packages[1], GoogleIAB.Consumed.Last());
		Assert.Equal("8100", Saved("totalCoins"));

		// Back returns to the evolve menu, whose coin label already shows the new total.
		Click("btn_Back", "BtnOnClick");
		Assert.Equal(GS.EVOLVEMENU, State);
		Assert.Null(Find("StoreMenu(Clone)"));
		Assert.Equal("8100", Label("lbl_CoinsEvolveMenu"));
	}
}

/// <summary>
/// Upgrades in the evolve menu, and the fall back to billing when coins run short.
/// </summary>
public class EvolveMenuTests : MenuTest
{
	[Fact]
	public void AnUpgradeSpendsItsPriceRaisesTheLevelSavesAndTheNextCostsMore()
	{
		// Counters are set before the boot so the menu opens on these levels; each price below is
		// the current level times 100, so 3 gives 300.
		UserPrefs.AttackBarCounter = 3;
		UserPrefs.EnergyBarCounter = 1;
		UserPrefs.HealthBarCounter = 2;
		BootWith(1000);
		Click("btn_Evolve", "OnClick");
		Assert.Equal("300", Label("lbl_AttackPrice"));
		Assert.Equal("100", Label("lbl_EnergyPrice"));
		Assert.Equal("200", Label("lbl_HealthPrice"));
		Assert.Equal("1000", Label("lbl_CoinsEvolveMenu"));
		// Bars up to the current level show bar-fill, and the next bar has no sprite.
		Assert.Equal("bar-fill", SpriteOf("AttackBarPanel", "Attackbar_3").name);
		Assert.Null(SpriteOf("AttackBarPanel", "Attackbar_4"));
		Assert.Equal("bar-fill", SpriteOf("HealthBarPanel", "Healthbar_2").name);

		// Attack at 3 costs 300, so 1000 - 300 leaves 700; the level becomes 4, the next price is
		// 400 and the fourth bar fills, with coins and level saved at once.
		Click("btn_AttackPurchase", "BtnOnClick");
		Assert.Equal(700, UserPrefs.totalCoins);
		Assert.Equal(4, UserPrefs.AttackBarCounter);
		Assert.Equal("400", Label("lbl_AttackPrice"));
		Assert.Equal("700", Label("lbl_CoinsEvolveMenu"));
		Assert.Equal("bar-fill", SpriteOf("AttackBarPanel", "Attackbar_4").name);
		Assert.Equal("4", Saved("AttackBarCounter"));
		Assert.Equal("700", Saved("totalCoins"));
		Assert.Contains("Design:Evolve::Upgrade::Attack", GameAnalyticsSDK.GameAnalytics.Events);

		// Health at 2 costs 200, so 700 falls to 500 and the next price is 300.
		Click("btn_HealthPurchase", "BtnOnClick");
		Assert.Equal(500, UserPrefs.totalCoins);
		Assert.Equal(3, UserPrefs.HealthBarCounter);
		Assert.Equal("300", Label("lbl_HealthPrice"));
	}

	[Fact]
	public void TheButtonHidesAtLevelTen()
	{
		// Energy is already at 10, so its button is gone when the menu opens; attack at 9 costs
		// 900, 5000 - 900 = 4100, and reaching 10 hides its button too.
		UserPrefs.AttackBarCounter = 9;
		UserPrefs.EnergyBarCounter = 10;
		UserPrefs.HealthBarCounter = 1;
		BootWith(5000);
		Click("btn_Evolve", "OnClick");
		Assert.Null(Find("btn_EnergyPurchase"));
		Click("btn_AttackPurchase", "BtnOnClick");
		Assert.Equal(10, UserPrefs.AttackBarCounter);
		Assert.Equal(4100, UserPrefs.totalCoins);
		Assert.Equal("bar-fill", SpriteOf("AttackBarPanel", "Attackbar_10").name);
		Assert.Null(Find("btn_AttackPurchase"));
		Assert.NotNull(Find("btn_HealthPurchase"));
	}

	[Fact]
	public void TooFewCoinsAskForTheSmallestCoveringPackAndAPaidPackShowsInTheMenu()
	{
		// Learned first, because StorePackages boots a game of its own.
		string[] packages = StorePackages();
		UserPrefs.AttackBarCounter = 1;
		UserPrefs.EnergyBarCounter = 5;
		// Energy at 5 costs 500, but only 50 coins are there, so the purchase is 450 short.
		BootWith(50);
		Click("btn_Evolve", "OnClick");
		Click("btn_EnergyPurchase", "BtnOnClick");
		// Being short asks only for packages[0], the smallest pack covering 450, and buys nothing.
		Assert.Equal(new[] { packages[0] }, GoogleIAB.Requested);
		Assert.Equal(5, UserPrefs.EnergyBarCounter);
		Assert.Equal(50, UserPrefs.totalCoins);

		// Paid this time, the same press adds the pack's 2500 coins: 50 + 2500 = 2550, shown in
		// the menu, while energy stays at 5.
		GoogleIAB.TestAnswerPaid(true);
		Click("btn_EnergyPurchase", "BtnOnClick");
		Assert.Equal(2550, UserPrefs.totalCoins);
		Assert.Equal("2550", Label("lbl_CoinsEvolveMenu"));
		Assert.Equal(5, UserPrefs.EnergyBarCounter);
	}

	[Fact]
	public void BackGoesToTheMainMenuAndStoreToTheStore()
	{
		BootWith(0);
		Click("btn_Evolve", "OnClick");
		Click("btn_Back", "BtnOnClick");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Find("EvolveMenu(Clone)"));
		Assert.NotNull(Find("MainMenu(Clone)"));
		Click("btn_Evolve", "OnClick");
		Click("btn_Store", "BtnOnClick");
		Assert.Equal(GS.STORE, State);
		Assert.Null(Find("EvolveMenu(Clone)"));
		Assert.NotNull(Find("StoreMenu(Clone)"));
	}
}

/// <summary>
/// The animal selection menu: labels and bars for each animal, next and previous browsing, taps on
/// the 3D animals, locks and unlocking.
/// </summary>
public class AnimalSelectionTests : MenuTest
{
	/// <summary>
	/// Boots with the given coins and opens selection from the main menu's play button.
	/// </summary>
	static void OpenSelection(int coins)
	{
		BootWith(coins);
		Click("btn_Play", "OnClick");
		Assert.Equal(GS.PLAYERSELECTIONMENU, State);
	}

	/// <summary>Taps the screen point where the main camera sees a world point and runs a frame.</summary>
	static void TapAt(Vector3 world)
	{
		Transform cam = Camera.main.transform;
		// d is the offset in the camera's own axes, so d.z is the depth ahead; the point must be
		// in front, with d.z > 0.
		Vector3 d = cam.InverseTransformDirection(world - cam.position);
		// h is half the view height at depth 1 for the vertical field of view; the half width is h
		// times the aspect ratio.
		float h = (float)System.Math.Tan(Camera.main.fieldOfView * Mathf.Deg2Rad / 2f);
		// Each axis maps d/d.z, as a fraction of the half extent from -1 to 1, onto 0 to the
		// screen size; a point straight ahead taps the centre, and d.y/d.z = h taps the top edge.
		Host.Tap((d.x / d.z / (h * Screen.width / Screen.height) + 1f) / 2f * Screen.width, (d.y / d.z / h + 1f) / 2f * Screen.height);
		Host.Step();
	}

	[Fact]
	public void EachAnimalShowsItsPriceNameDescriptionBarsAndLock()
	{
		OpenSelection(0);
		// Animal 0 is free and unlocked, so the lock is hidden; its health and attack bars fill up
		// to 6.
		Assert.Equal("Free", Label("lbl_WolfPrice"));
		Assert.Equal("name_Ibex1", Tagged("WolfName").GetComponent<Image>().sprite.name);
		Assert.Equal(Constants.wolfDescription[0], Label("lbl_WolfDescription"));
		Assert.Equal(0, Alpha("lock"));
		Assert.Equal("bar-filled", SpriteOf("HealthBarPanel", "WolfHealthbar_6").name);
		Assert.Equal("disable", SpriteOf("HealthBarPanel", "WolfHealthbar_7").name);
		Assert.Equal("bar-filled", SpriteOf("AttackBarPanel", "WolfAttackbar_6").name);
		Assert.Equal("disable", SpriteOf("AttackBarPanel", "WolfAttackbar_7").name);

		Vector3 camera = Camera.main.transform.position;
		// Next moves to animal 1: price 3000, locked, bars filled to 8, and the previous button
		// appears.
		Click("next", "NextOnCLick");
		Assert.Equal(1, UserPrefs.playerID);
		Assert.Equal("3000", Label("lbl_WolfPrice"));
		Assert.Equal("name_Ibex2", Tagged("WolfName").GetComponent<Image>().sprite.name);
		Assert.Equal(1, Alpha("lock"));
		Assert.Equal("bar-filled", SpriteOf("HealthBarPanel", "WolfHealthbar_8").name);
		Assert.Equal("bar-filled", SpriteOf("AttackBarPanel", "WolfAttackbar_8").name);
		Assert.Equal("disable", SpriteOf("AttackBarPanel", "WolfAttackbar_9").name);
		Assert.NotNull(Find("prev"));
		// Six seconds let the camera finish moving to this animal's viewpoint.
		Wait(6f);
		Assert.Equal(Find("pos2").transform.position, Camera.main.transform.position);

		Click("next", "NextOnCLick");
		Assert.Equal(2, UserPrefs.playerID);
		Assert.Null(Find("next")); // the third animal is the last
		// Two previous presses go back from the last animal to the first, where previous is
		// hidden.
		Click("prev", "PreviousOnCLick");
		Click("prev", "PreviousOnCLick");
		Assert.Equal(0, UserPrefs.playerID);
		Assert.Null(Find("prev"));
		Wait(6f);
		Assert.Equal(Find("pos1").transform.position, Camera.main.transform.position);
		// Back at animal 0 the camera rests at pos1, which is not where it stood when the menu
		// opened.
		Assert.NotEqual(camera, Camera.main.transform.position);
	}

	[Fact]
	public void PlayIsRefusedWhileLockedAndUnlockingForCoinsLetsItGoOnIntoPlay()
	{
		string[] packages = StorePackages();
		OpenSelection(0);
		Click("next", "NextOnCLick");
		// Play on a locked animal only shows the buy warning and keeps the menu open.
		Click("btn_Play", "BtnOnClick");
		Assert.Equal(1, Alpha("SelectionBuyWarning"));
		Assert.Equal(GS.PLAYERSELECTIONMENU, State);

		Click("btn_Unlock", "BtnOnClick"); // 3000 short: the 8000 pack
		Assert.Equal(new[] { packages[1] }, GoogleIAB.Requested);
		Assert.False(UserPrefs.vehicleUnlockArray[1]);

		// With 3500 coins the 3000 unlock goes through: 500 remain, the unlock is kept in the
		// array and saved under vehicleUnlock1, and the lock is hidden.
		UserPrefs.totalCoins = 3500;
		Click("btn_Unlock", "BtnOnClick");
		Assert.Equal(500, UserPrefs.totalCoins);
		Assert.True(UserPrefs.vehicleUnlockArray[1]);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("vehicleUnlock1"));
		Assert.Equal(0, Alpha("lock"));
		Assert.Equal("500", Label("lbl_CoinsSelectionMenu"));

		Click("btn_Play", "BtnOnClick");
		Assert.Equal(GS.LOADING, State);
	}

	[Fact]
	public void TheAnimalChosenWithNextIsTheOnePlayed()
	{
		// Animal 1 is unlocked beforehand, so play can start on it without coins.
		UserPrefs.vehicleUnlockArray[1] = true;
		OpenSelection(0);
		Click("next", "NextOnCLick");
		Click("btn_Play", "BtnOnClick");
		// Two seconds of loading end in the play scene, with the chosen id still 1.
		Wait(2f);
		Assert.Equal(Scenes.PlayScene, Application.loadedLevelName);
		Assert.Equal(1, UserPrefs.playerID);
	}

	[Fact]
	public void AClickOnAMenuAnimalSelectsItAndBackReturnsToTheMainMenu()
	{
		OpenSelection(0);
		GameObject ibex3 = Find("Ibex3");
		// A tap where the camera sees Ibex3 selects animal 2, saves the id and moves the highlight
		// circle from Ibex1 to it.
		TapAt(ibex3.transform.position);
		Assert.Equal(2, UserPrefs.playerID);
		Assert.Equal("2", Saved("playerID"));
		Assert.True(ibex3.transform.Find("HighlightCircle").GetComponent<MeshRenderer>().enabled);
		Assert.False(Find("Ibex1").transform.Find("HighlightCircle").GetComponent<MeshRenderer>().enabled);
		Assert.Equal("5000", Label("lbl_WolfPrice"));

		Click("btn_Back", "BtnOnClick");
		Assert.Equal(GS.MAINMENU, State);
		Assert.Null(Find("PlayerSelectionMenu(Clone)"));
		// Leaving the menu also disables the selection script that handles the taps.
		Assert.False(Find("PlayerSelectionScript").GetComponent<PlayerSelectionScript>().enabled);
	}

	[Fact]
	public void TheBottomBarSlidesIntoPlaceAsTheMenuOpens()
	{
		OpenSelection(0);
		Transform bar = Find("BottomBar").transform;
		// Right after opening, the bar is still above y 90; 1.1 seconds later it sits at the
		// origin.
		Assert.True(bar.position.y > 90);
		Wait(1.1f);
		Assert.Equal(Vector3.zero, bar.position);
	}
}

/// <summary>
/// The family menu opened from the play HUD, paging through Stag, Lion and Rhino and unlocking
/// them.
/// </summary>
public class AnimalUnlockMenuTests : MenuTest
{
	[Fact]
	public void TheHudOpensItUnlockingSpendsSavesMakesTheAnimalAvailableAndCongratulatesCloseReturnsToPlay()
	{
		string[] packages = StorePackages();
		// animalUnlock is cleared before play starts, and the quest description shown on entering
		// play is dismissed so the HUD can be pressed.
		Variables.animalUnlock = false;
		Scenes.Play();
		Wait(0.1f);
		Click("btn_QuestOk", "onBtnClick");
		Wait(1f);
		// 500 coins with earlier requests cleared, so the short unlock below makes the only
		// request.
		UserPrefs.totalCoins = 500;
		GoogleIAB.Requested.Clear();
		Click("btn_Family", "OnClick");
		Assert.Equal(GS.FAMILYMENU, State);
		Assert.Equal("1000", Label("lbl_StagUnlockPrice"));
		Assert.Equal("1500", Label("lbl_RhinoUnlockPrice"));
		Assert.Equal(1, Alpha("panel_Stag"));
		// Press is called directly here so its false result can be asserted, rather than going
		// through Click.
		Assert.False(Program.Press("btn_Back", "BtnOnClick")); // shut on the first panel

		Click("btn_Unlock", "BtnOnClick"); // 500 short
		// Stag costs 1000, so packages[0] is asked for and nothing is unlocked.
		Assert.Equal(new[] { packages[0] }, GoogleIAB.Requested);
		Assert.False(UserPrefs.isStagUnlocked);

		// 3000 coins cover the stag: 1000 is spent, leaving 2000; two animals remain to unlock,
		// the flag is saved, the stag joins the active animals, and a congratulation tagged
		// LevelAnimalUnlock appears.
		UserPrefs.totalCoins = 3000;
		AnimalUnlockManger unlock = Tagged("Manager").GetComponent<AnimalUnlockManger>();
		Click("btn_Unlock", "BtnOnClick");
		Assert.Equal(2000, UserPrefs.totalCoins);
		Assert.True(UserPrefs.isStagUnlocked);
		Assert.Equal(2, UserPrefs.remainingAnimalsToUnlock);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("isStagUnlocked"));
		Assert.True(unlock.stag.activeSelf);
		Assert.Contains(unlock.stag, Variables.animals);
		Assert.Equal(0, Alpha("lockStag"));
		Assert.NotNull(Tagged("LevelAnimalUnlock"));

		// Next hides the current panel and shows the following one; Back shows from the second
		// panel on, and Next hides on the last panel, Rhino.
		Click("btn_Next", "BtnOnClick");
		Assert.Equal(0, Alpha("panel_Stag"));
		Assert.Equal(1, Alpha("panel_Lion"));
		Assert.Equal(1, Alpha("btn_Back"));
		Click("btn_Next", "BtnOnClick");
		Assert.Equal(1, Alpha("panel_Rhino"));
		Assert.Equal(0, Alpha("btn_Next"));
		// Rhino costs 1500, so 2000 drops to 500, while the skipped Lion stays locked.
		Click("btn_Unlock", "BtnOnClick");
		Assert.Equal(500, UserPrefs.totalCoins);
		Assert.True(UserPrefs.isRhinoUnlocked);
		Assert.False(UserPrefs.isLionUnlocked);
		Assert.True(unlock.rhino.activeSelf);

		// Back walks the panels in reverse and hides itself again on the first.
		Click("btn_Back", "BtnOnClick");
		Assert.Equal(1, Alpha("panel_Lion"));
		Assert.Equal(1, Alpha("btn_Next"));
		Click("btn_Back", "BtnOnClick");
		Assert.Equal(1, Alpha("panel_Stag"));
		Assert.Equal(0, Alpha("btn_Back"));

		// Close returns to gameplay and removes the menu.
		Click("btn_Close", "OnClick");
		Assert.Equal(GS.GAMEPLAY, State);
		Assert.Null(Find("FamilyMenu(Clone)"));
	}
}

/// <summary>
/// The stealth purchase popup opened from the HUD.
/// </summary>
public class StealthPopupTests : MenuTest
{
	[Fact]
	public void BuySpendsThePriceAndAddsCharges()
	{
		string[] packages = StorePackages();
		UserPrefs.stealthCounter = 0;
		UserPrefs.totalCoins = 100;
		Scenes.Play();
		Wait(0.1f);
		// Requests made while play started are dropped, so only the popup's request is left to
		// check.
		GoogleIAB.Requested.Clear();
		Click("btn_Stealth", "OnStealthClick");
		Assert.Equal(GS.BUYMORESTEALTH, State);
		Assert.Equal("200", Label("lbl_StealthPrice"));
		Click("btn_Buy", "BtnOnClick"); // 100 short
		// The missing 100 asks for packages[0], and the popup stays open with no charges added.
		Assert.Equal(new[] { packages[0] }, GoogleIAB.Requested);
		Assert.Equal(0, UserPrefs.stealthCounter);
		Assert.NotNull(Tagged("BuyMoreStealth"));

		// With 500 coins the 200 price leaves 300 and adds 3 charges, which are saved and shown in
		// the HUD; the popup closes back to gameplay.
		UserPrefs.totalCoins = 500;
		Click("btn_Buy", "BtnOnClick");
		Assert.Equal(300, UserPrefs.totalCoins);
		Assert.Equal(3, UserPrefs.stealthCounter);
		Assert.Equal("3", Saved("stealthCounter"));
		Assert.Equal("3", Label("lbl_StealthCounter"));
		Assert.Null(Tagged("BuyMoreStealth"));
		Assert.Equal(GS.GAMEPLAY, State);
	}
}

/// <summary>
/// Progress written by one game and read back by the next.
/// </summary>
public class SavedProgressTests : MenuTest
{
	[Fact]
	public void WhatWasSavedIsThereAfterARestart()
	{
		// Attack at 2 costs 200, so 500 coins become 300 and the level becomes 3, both saved by
		// the purchase.
		UserPrefs.AttackBarCounter = 2;
		BootWith(500);
		Click("btn_Evolve", "OnClick");
		Click("btn_AttackPurchase", "BtnOnClick");
		Scenes.Play();
		Wait(0.1f);
		Tagged("Manager").GetComponent<ExperienceManager>().saveExp(15);
		UserPrefs.totalCoins = 9999; // never saved

		// Resetting the prefs and zeroing the experience statics makes every value below come from
		// what was saved.
		PreviewLabs.PlayerPrefs.Reset();
		ExperienceManager.currentExpLevel = 0;
		ExperienceManager.expNeeded = 0;
		UserPrefs.Load();
		// Load brings back 300, not the 9999 that was never saved.
		Assert.Equal(300, UserPrefs.totalCoins);
		Assert.Equal(3, UserPrefs.AttackBarCounter);
		Scenes.Play();
		Wait(0.1f);
		// The play scene restores level 1, with 32 needed and 5 points, from the 15 saved above.
		Assert.Equal(1, ExperienceManager.currentExpLevel);
		Assert.Equal(32f, ExperienceManager.expNeeded);
		Assert.Equal(5f, ExperienceManager.currentExpPoints);
		// After a fresh boot the evolve menu also shows 300 coins, and 300 as the price of attack
		// level 3.
		Scenes.Boot();
		Wait(0.1f);
		Click("btn_Evolve", "OnClick");
		Assert.Equal("300", Label("lbl_CoinsEvolveMenu"));
		Assert.Equal("300", Label("lbl_AttackPrice"));
	}

	[Fact]
	public void ASecondRunOfTheStartGoesOnFromWhatTheFirstSaved()
	{
		// Each string is fed to Program.Main as standard input: the first run waits and mutes
		// sound, the second only waits.
		foreach (string typed in new[] { "wait 0.1\npress btn_SoundOff OnClick\n", "wait 0.1\n" })
		{
			PreviewLabs.PlayerPrefs.Reset(); // a new run reads the saved file again
			System.Console.SetIn(new System.IO.StringReader(typed));
			Program.Main();
		}
		// The second run pressed nothing, yet its sound source is muted from what the first run
		// saved.
		Assert.True(SingeltonBase<SoundManager>.Instance.GetComponents<AudioSource>()[1].mute);
	}
}

/// <summary>
/// The loading menu's ad label, and its move on into play.
/// </summary>
public class LoadingScreenTests : MenuTest
{
	[Fact]
	public void TheAdLabelFollowsWhetherAdsWereRemovedAndTheLoadingGoesOnIntoPlay()
	{
		BootWith(0);
		Click("btn_Play", "OnClick");
		Click("btn_Play", "BtnOnClick");
		Assert.NotNull(Find("LoadingMenu(Clone)"));
		// While ads are shown, the label offers their removal over a background.
		Assert.Equal("Any Purchase will remove ads", Find("lbl_Ad").GetComponent<Text>().text);
		Assert.NotNull(Find("AdLabelBG"));
		// 1.2 seconds of loading reach the play scene.
		Wait(1.2f);
		Assert.Equal(Scenes.PlayScene, Application.loadedLevelName);

		// With ads removed, the same menu opened straight by state shows an empty label and no
		// background.
		UserPrefs.isIgnoreAds = true;
		BootWith(0);
		Game.ChangeState(GS.LOADING);
		Host.Step();
		Assert.Equal("", Find("lbl_Ad").GetComponent<Text>().text);
		Assert.Null(Find("AdLabelBG"));
	}
}
