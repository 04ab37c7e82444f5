/*
 * Keeps the player's progress in static fields and moves it to and from the PreviewLabs
 * PlayerPrefs store, each field under a key spelled like the field's name. Load runs once by
 * itself from the static constructor on first use of the class, so other code sees stored values
 * without calling it. Callers change the fields and then call Save, which writes every field and
 * flushes. Load and Save must stay in step: a key renamed or left out on one side makes that value
 * come back as its new-game default.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The saved progress. Save writes every field to the prefs file, Load reads them back; a key
/// never saved gives the value a new game starts with.
/// </summary>
public class UserPrefs {

	public static int totalCoins;
	public static int coinsCollected;
	public static int playerID;
	/// <summary>
	/// The array's length decides which keys are used, since Load and Save loop over it: three
	/// entries give vehicleUnlock0 to vehicleUnlock2.
	/// </summary>
	public static bool[] vehicleUnlockArray = new bool[3];
	public static int AttackBarCounter;
	public static int EnergyBarCounter;
	public static int HealthBarCounter;
	public static int Family1Counter;
	public static int Family2Counter;
	public static bool supportAnimal1;
	public static bool supportAnimal2;
	public static bool isSupport1Feeded;
	public static bool isSupport2Feeded;
	public static bool isMatingDone;
	public static bool isStagUnlocked;
	public static bool isLionUnlocked;
	public static bool isRhinoUnlocked;
	public static int remainingAnimalsToUnlock;
	public static int stealthCounter;
	public static int questIterations;
	public static int tutorialLevel;
	public static int tutorialLevelCheck;
	public static bool tutorialDone;
	public static int currentEpisode;
	public static int currentLevel;
	public static int currentCameraControl;
	// 1 steers by tilt, 2 by the on-screen joystick.
	public static int accelerometerFactor;
	public static string remainingtTimeForCurrentLevel;
	public static bool isIgnoreAds;
	public static bool isCoinsPurchsed;
	public static bool isRatesUS;
	public static bool isAttackInstructions;
	public static bool didDetect;
	public static bool didKill;
	public static bool openDoor;
	public static bool closeDoor;

	/// <summary>
	/// Because Load runs here, the first read or write of any field loads the store. A later
	/// explicit Load discards any field changes that were not saved.
	/// </summary>
	static UserPrefs () {
		Load ();
	}

	public static void Load () {
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		coinsCollected = PlayerPrefs.GetInt ("coinsCollected", 0);
		playerID = PlayerPrefs.GetInt ("playerID", 0);
		// Save still writes vehicleUnlock0, but Load never reads it, so entry 0 comes back true
		// even if false was saved.
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			// The first animal is free and open from the start.
			vehicleUnlockArray[i] = i == 0 || PlayerPrefs.GetBool ("vehicleUnlock" + i);
		}
		// New-game values differ by field. The three bar counters, currentEpisode, currentLevel
		// and currentCameraControl start at 1, remainingAnimalsToUnlock starts at 3,
		// accelerometerFactor at 2, and the other counters at 0.
		AttackBarCounter = PlayerPrefs.GetInt ("AttackBarCounter", 1);
		EnergyBarCounter = PlayerPrefs.GetInt ("EnergyBarCounter", 1);
		HealthBarCounter = PlayerPrefs.GetInt ("HealthBarCounter", 1);
		Family1Counter = PlayerPrefs.GetInt ("Family1Counter", 0);
		Family2Counter = PlayerPrefs.GetInt ("Family2Counter", 0);
		supportAnimal1 = PlayerPrefs.GetBool ("supportAnimal1");
		supportAnimal2 = PlayerPrefs.GetBool ("supportAnimal2");
		isSupport1Feeded = PlayerPrefs.GetBool ("isSupport1Feeded");
		isSupport2Feeded = PlayerPrefs.GetBool ("isSupport2Feeded");
		isMatingDone = PlayerPrefs.GetBool ("isMatingDone");
		isStagUnlocked = PlayerPrefs.GetBool ("isStagUnlocked");
		isLionUnlocked = PlayerPrefs.GetBool ("isLionUnlocked");
		isRhinoUnlocked = PlayerPrefs.GetBool ("isRhinoUnlocked");
		remainingAnimalsToUnlock = PlayerPrefs.GetInt ("remainingAnimalsToUnlock", 3);
		stealthCounter = PlayerPrefs.GetInt ("stealthCounter", 0);
		questIterations = PlayerPrefs.GetInt ("questIterations", 0);
		tutorialLevel = PlayerPrefs.GetInt ("tutorialLevel", 0);
		tutorialLevelCheck = PlayerPrefs.GetInt ("tutorialLevelCheck", 0);
		tutorialDone = PlayerPrefs.GetBool ("tutorialDone");
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);
		currentCameraControl = PlayerPrefs.GetInt ("currentCameraControl", 1);
		accelerometerFactor = PlayerPrefs.GetInt ("accelerometerFactor", 2);
		// The value is stored as an int but kept as text: Load turns the number into decimal text
		// (45 becomes "45") and Save parses it back. At Save time the field must therefore hold
		// text that int.Parse accepts. Text such as "1:30" throws FormatException, which leaves
		// the later keys of that Save unwritten and nothing flushed.
		remainingtTimeForCurrentLevel = PlayerPrefs.GetInt ("remainingtTimeForCurrentLevel", 0).ToString ();
		isIgnoreAds = PlayerPrefs.GetBool ("isIgnoreAds");
		isCoinsPurchsed = PlayerPrefs.GetBool ("isCoinsPurchsed");
		isRatesUS = PlayerPrefs.GetBool ("isRatesUS");
		isAttackInstructions = PlayerPrefs.GetBool ("isAttackInstructions");
		didDetect = PlayerPrefs.GetBool ("didDetect");
		didKill = PlayerPrefs.GetBool ("didKill");
		openDoor = PlayerPrefs.GetBool ("openDoor");
		closeDoor = PlayerPrefs.GetBool ("closeDoor");
	}

	public static void Save () {
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt ("playerID", playerID);
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			PlayerPrefs.SetBool ("vehicleUnlock" + i, vehicleUnlockArray[i]);
		}
		PlayerPrefs.SetInt ("AttackBarCounter", AttackBarCounter);
		PlayerPrefs.SetInt ("EnergyBarCounter", EnergyBarCounter);
		PlayerPrefs.SetInt ("HealthBarCounter", HealthBarCounter);
		PlayerPrefs.SetInt ("Family1Counter", Family1Counter);
		PlayerPrefs.SetInt ("Family2Counter", Family2Counter);
		PlayerPrefs.SetBool ("supportAnimal1", supportAnimal1);
		PlayerPrefs.SetBool ("supportAnimal2", supportAnimal2);
		PlayerPrefs.SetBool ("isSupport1Feeded", isSupport1Feeded);
		PlayerPrefs.SetBool ("isSupport2Feeded", isSupport2Feeded);
		PlayerPrefs.SetBool ("isMatingDone", isMatingDone);
		PlayerPrefs.SetBool ("isStagUnlocked", isStagUnlocked);
		PlayerPrefs.SetBool ("isLionUnlocked", isLionUnlocked);
		PlayerPrefs.SetBool ("isRhinoUnlocked", isRhinoUnlocked);
		PlayerPrefs.SetInt ("remainingAnimalsToUnlock", remainingAnimalsToUnlock);
		PlayerPrefs.SetInt ("stealthCounter", stealthCounter);
		PlayerPrefs.SetInt ("questIterations", questIterations);
		PlayerPrefs.SetInt ("tutorialLevel", tutorialLevel);
		PlayerPrefs.SetInt ("tutorialLevelCheck", tutorialLevelCheck);
		PlayerPrefs.SetBool ("tutorialDone", tutorialDone);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("currentCameraControl", currentCameraControl);
		PlayerPrefs.SetInt ("accelerometerFactor", accelerometerFactor);
		PlayerPrefs.SetInt ("remainingtTimeForCurrentLevel", int.Parse (remainingtTimeForCurrentLevel));
		PlayerPrefs.SetBool ("isIgnoreAds", isIgnoreAds);
		PlayerPrefs.SetBool ("isCoinsPurchsed", isCoinsPurchsed);
		PlayerPrefs.SetBool ("isRatesUS", isRatesUS);
		PlayerPrefs.SetBool ("isAttackInstructions", isAttackInstructions);
		PlayerPrefs.SetBool ("didDetect", didDetect);
		PlayerPrefs.SetBool ("didKill", didKill);
		PlayerPrefs.SetBool ("openDoor", openDoor);
		PlayerPrefs.SetBool ("closeDoor", closeDoor);
		// The Set calls above change only the in-memory store; this call writes it to the prefs
		// file, so leaving before it loses those values.
		PlayerPrefs.Flush ();
	}
}
