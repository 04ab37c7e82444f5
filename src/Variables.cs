using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Run-time flags shared by the play scripts; nothing here is saved.
/// </summary>
public class Variables {

	public static bool isStealth = false;
	public static bool isAttackBuff = false;
	public static bool isAttackCage = false;
	public static bool isPaused = false;
	public static bool challengeStarted = false;
	public static int areaID = 0;
	public static bool grassEatInProgress = false;
	// Set when an animal is unlocked, so the next LevelAnimalUnlock pop-up tells of it.
	public static bool animalUnlock = false;
	public static int unlockedAnimal = 0;

	// The live animals that attack the player; PlayerController hides the defend panel when none
	// of them is near.
	public static List<GameObject> animals = new List<GameObject>();
	public static bool animalsReady = false;

	public static void UpdateAnimals () {
		animals.Clear ();
		animals.AddRange (GameObject.FindGameObjectsWithTag ("Type1Animal"));
		animals.AddRange (GameObject.FindGameObjectsWithTag ("Type2Animal"));
		animalsReady = true;
	}
}
