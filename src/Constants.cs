using UnityEngine;

/// <summary>
/// Tuning values and flags shared by the menus and the play scripts.
/// </summary>
public class Constants {

	public static string currencyType = "Coins";

	// Evolve prices: level times the increment, so level 3 costs 300.
	public static int PriceIncrement = 100;
	public static int AttackAddPrice = 100;
	public static int EnergyAddPrice = 100;
	public static int HealthAddPrice = 100;

	// The three selectable animals; attack and health count stat bars (0 to 10), names are sprite keys.
	public static int[] wolfPrices = { 0, 3000, 5000 };
	public static int[] wolfAttack = { 6, 8, 10 };
	public static int[] wolfHealth = { 6, 8, 10 };
	public static string[] wolfName = { "name_Ibex1", "name_Ibex2", "name_Ibex3" };
	public static string[] wolfDescription = {
		"A nimble climber, quick on its feet.",
		"Stronger horns and a thicker coat.",
		"The toughest of the herd."
	};

	public static int stealthPrice = 200;
	public static int stealthReward = 3;

	// 1 to 5: the coin pack bought last.
	public static int currentPackageCoins = 0;
	public static int ChallengeReward = 50;
	public static bool ChallengeState = false;

	// One per challenge area, ChallengeArea1 to ChallengeArea7.
	public static string[] challengeDesc = {
		"Challenge: reach the fruit tree before the time runs out.",
		"Challenge: reach the pond before the time runs out.",
		"Challenge: find the fruit tree across the valley.",
		"Challenge: cool off in the pond beyond the hills.",
		"Challenge: climb to the fruit tree on the ridge.",
		"Challenge: reach the pond past the forest.",
		"Challenge: make it to the fruit tree by the river."
	};

	public static int totalQuests = 20;
	public static int currentQuestCount = 0;
	public static int currentAnimalPanel = 0;

	// Seconds per level, [episode - 1, level - 1]; the HUD's 16 timer segments drain one per timescale seconds.
	public static int[,] timePerLevel = { { 160 } };
	public static int timescale = 10;

	public static float walkSpeed = 6f;

	// World bounds of the play area.
	public static float lowerLimitX = -250f;
	public static float upperLimitX = 250f;
	public static float lowerLimitZ = -250f;
	public static float upperLimitZ = 250f;

	public static bool isType1Killable = true;
	public static bool isType2Killable = true;
	public static bool isType3Killable = true;
	public static bool isMenuAvailable = false;
	public static bool isDiggingDone = false;
	public static bool isMatingDone = false;
	public static bool isWhip = false;
	public static bool timedOut = false;
	public static bool CameraChange = false;
	public static bool PlayFirstTime = false;
	public static bool MoveFirstTime = false;
	public static bool AttackFirstTime = false;

	// Prey speeds, raised with the experience level.
	public static float updatedHareSpeed = 2f;
	public static float updatedRatSpeed = 1.5f;
	public static float updatedSheepSpeed = 1.5f;
}
