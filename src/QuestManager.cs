/*
 * Tracks the main quest chain, where each quest number maps to a list of animal names to kill,
 * held in questInfo and built once in Start. setQuestCount copies the current quest's list into
 * selectedQuest and sets Constants.currentQuestCount to its length. updateQuest receives a killed
 * object's name, strikes a matching name off, bumps the matching QuestUIListener counter, and at
 * zero grants experience and coins, logs analytics, advances ExperienceManager.currentQuest and
 * builds the next quest. Progress lives in static fields on ExperienceManager, Constants and
 * UserPrefs, so other components share it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class QuestManager : MonoBehaviour {
	/******ALERT: This script is for the main quest system, it doesn't have the other IGE and city quests*******/

	private List<string> selectedQuest;

	public GameObject[] snatchQuestSpawnLocArr;
	public GameObject[] cageQuestSpawnLocArr;

	public GameObject meatSnatchLion;
	public GameObject meatSnatchBear;

	public GameObject originalWolfCage;
	public GameObject bigWolfCage;
	public GameObject roboticWolfCage;

	/// <summary>
	/// One list per quest number. Start creates every list before loadQuest fills it, so an index
	/// loadQuest has no case for keeps an empty list, and setQuestCount would give it a count of
	/// zero.
	/// </summary>
	public List<string>[] questInfo = new List<string>[Constants.totalQuests];
		
	// Use this for initialization
	void Start () {
		// setQuestCount reads questInfo at ExperienceManager.currentQuest, so every list is
		// created and filled before it runs.
		for (int i=0; i<Constants.totalQuests; i++) {
			questInfo[i] = new List<string>();
			loadQuest(i);
		}

		setQuestCount();

		// A count of zero here means the current quest's list is empty; only then is a completion
		// progression event logged at startup.
		if (Constants.currentQuestCount == 0) {
			/******GA EVENT *********/
			SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,
			                                                      "MainEnv",
			                                                      "Quest",
			                                                      "Quest No." + Constants.currentQuestCount,
			                                                      0);
		}

	}

	/// <summary>
	/// Quests 11, 13, 15, 16, 18 and 19 need two different animals and the rest need one; names
	/// repeat across quests, such as Boar in 3 and 11. Names must equal the killed object's name
	/// with "(Clone)" stripped, since updateQuest compares against them.
	/// </summary>
	private void loadQuest(int questNumber) {

		switch (questNumber) {
			case 0:
				questInfo[0].Add("Deer");
				break;
			case 1:
				questInfo[1].Add("Goat");
				break;
			case 2:
				questInfo[2].Add("Stag");
				break;
			case 3:
				questInfo[3].Add("Boar");
				break;
			case 4:
				questInfo[4].Add("Cow");
				break;
			case 5:
				questInfo[5].Add("Buffalo");
				break;
			case 6:
				questInfo[6].Add("Fox");
				break;
			case 7:
				questInfo[7].Add("Bear");
				break;
			case 8:
				questInfo[8].Add("Zebra");
				break;
			case 9:
				questInfo[9].Add("Lion");
				break;
			case 10:
				questInfo[10].Add("Sabertooth");
				break;
			case 11:
				questInfo[11].Add("Boar");
				questInfo[11].Add("Goat");
				break;
			case 12:
				questInfo[12].Add("Wolf");
				break;
			case 13:
				questInfo[13].Add("Fox");
				questInfo[13].Add("Deer");
				break;
			case 14:
				questInfo[14].Add("Elephant");
				break;
			case 15:
				questInfo[15].Add("Sheep");
				questInfo[15].Add("Bear");
				break;
			case 16:
				questInfo[16].Add("Stag");
				questInfo[16].Add("Zebra");
				break;
			case 17:
				questInfo[17].Add("Rhino");
				break;
			case 18:
				questInfo[18].Add("Cow");
				questInfo[18].Add("Wolf");
				break;
			case 19:
				questInfo[19].Add("Buffalo");
				questInfo[19].Add("Bear");
				break;
			default:
			break;
		}
	}

	/// <summary>
	/// Example: "Deer(Clone)" during quest 0 becomes "Deer", matches, drops the count from 1 to 0,
	/// and so completes the quest within the same call.
	/// </summary>
	public void updateQuest(string preyName){
		QuestUIListener questUIHandler = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

		string removeString = "(Clone)";
		int index = preyName.IndexOf(removeString);
		string killedPrey = (index < 0) ? preyName : preyName.Remove(index, removeString.Length);

		if(selectedQuest.Any(s => s.Contains(killedPrey))) {
			Constants.currentQuestCount--;
			
			setQuestUI(killedPrey);
			// Removes only the first exact match, so a list holding a name twice needs two kills;
			// breaking right after Remove keeps the foreach from moving on over a list it just
			// changed, which would throw.
			foreach(string animalName in selectedQuest) {
				if(animalName.Equals(killedPrey)) {
					selectedQuest.Remove(animalName);
					break;
				}
			}
		}
		
		//Quest complete
		if(Constants.currentQuestCount <= 0) {

			//Complete
			SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,
			                                                      "MainEnv",
			                                                      Variables.areaID.ToString(),
			                                                      "Challenge#1",
			                                                      0);

			if(ExperienceManager.currentQuest == 0) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::KillMouse");
			}

			questUIHandler.ShowDescriptionPanel();
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.QUESTCOMPLETIONSOUND);

			// The reward uses the index before it advances: finishing index 2 gives 20 × 3 = 60
			// experience.
			int addedExp = 20 * (ExperienceManager.currentQuest + 1); //Quest1 -> 20xp, quest2 -> 40xp etc
			GetComponent<ExperienceManager>().saveExp(addedExp);
			// The analytics check and the reset check below both read this advanced value.
			ExperienceManager.currentQuest += 1;
			
			//Show the "Main Story Quest" animation
			questUIHandler.SendMessage("BlinkQuestPanel");
			
			// This is always true after the increment above, which already made the index the
			// finished quest's number.
			if (ExperienceManager.currentQuest > 0) {
				//Quest analytics
				SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest" + ExperienceManager.currentQuest + "::Complete");
			}
			
			//Update Coins
			UserPrefs.totalCoins += 10;
			UserPrefs.Save();
			SingeltonBase<GAManager>.Instance.LogResourceEvent(false, Constants.currencyType, 10, "QuestReward", "QuestReward");

			//Quest ended, resetting current quest to 0
			if(ExperienceManager.currentQuest >= Constants.totalQuests) {
				// After the last quest, this sets the index back to 0, counts one more pass in
				// UserPrefs.questIterations and saves, so the steps below rebuild quest 0.
				resetGameQuests();
			}
			
			//Save current quest level & build the next quest
			GetComponent<ExperienceManager>().saveQuest();
			// saveQuest and loadQuest run before setQuestCount, which reads the quest index to
			// pick the next list; setCountsToDefaults then setUIComponents refresh the panel for
			// it.
			GetComponent<ExperienceManager>().loadQuest();
			setQuestCount();
			questUIHandler.setCountsToDefaults();
			questUIHandler.setUIComponents();
		}	
	}

	/// <summary>
	/// During quest 14 it first destroys the parent of every object tagged DeadAnimal. It then
	/// places one copy of a single prefab at every snatch location; Random.Range with int bounds
	/// excludes the maximum, so random is 0 or 1, an even pick between lion and bear.
	/// </summary>
	private void spawnCarrion()
	{
		if(ExperienceManager.currentQuest == 14) {
			GameObject[] deadAnimals;
			deadAnimals = GameObject.FindGameObjectsWithTag("DeadAnimal");
			if(deadAnimals.Length > 0){
				foreach(GameObject deadAnimal in deadAnimals){
					Destroy(deadAnimal.transform.parent.gameObject);
				}
			}
		}
		//Spawn at random locations
		int random = UnityEngine.Random.Range(0, 2);
		
		GameObject deadAnimalPrefab;
		if(random == 0){
			deadAnimalPrefab = meatSnatchLion;
		}else{
			deadAnimalPrefab = meatSnatchBear;
		}
		
		for (int i=0; i<snatchQuestSpawnLocArr.Length; i++) {
			Instantiate(deadAnimalPrefab, snatchQuestSpawnLocArr[i].transform.position, Quaternion.identity);
		}
	}

	/// <summary>
	/// During quest 11 it first destroys every object tagged Cage. Then for playerID 0, 1 or 2 it
	/// places the matching cage prefab at every cage location; any other playerID places none.
	/// </summary>
	private void spawnCage()
	{
		if(ExperienceManager.currentQuest == 11) {
			GameObject[] wolfCages;
			wolfCages = GameObject.FindGameObjectsWithTag("Cage");
			if(wolfCages.Length > 0){
				foreach(GameObject wolfCage in wolfCages){
					Destroy(wolfCage);
				}
			}
		}

		if(UserPrefs.playerID == 0) {
			for (int i=0; i<cageQuestSpawnLocArr.Length; i++) {
				Instantiate(originalWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
			}
		}
		else if(UserPrefs.playerID == 1) {
			for (int i=0; i<cageQuestSpawnLocArr.Length; i++) {
				Instantiate(bigWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
			}
		}
		else if(UserPrefs.playerID == 2) {
			for (int i=0; i<cageQuestSpawnLocArr.Length; i++) {
				Instantiate(roboticWolfCage, cageQuestSpawnLocArr[i].transform.position, Quaternion.identity);
			}
		}
		
		
	}
	
	/// <summary>
	/// Example: with currentQuest 11 the copy holds Boar and Goat, so the count becomes 2.
	/// </summary>
	public void setQuestCount() {
		// A copy of the list, so kills remove names from it and questInfo stays whole for the next
		// round of quests.
		List<string> remainingPrey = new List<string>(questInfo[ExperienceManager.currentQuest]);

		Constants.currentQuestCount = remainingPrey.Count;
		selectedQuest = remainingPrey;
	}

	private void resetGameQuests() {
		ExperienceManager.currentQuest = 0;
		UserPrefs.questIterations++;

		QuestUIListener questUIHandler = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

		GetComponent<ExperienceManager>().saveQuest();
		GetComponent<ExperienceManager>().loadQuest();
		setQuestCount();
		questUIHandler.setCountsToDefaults();
		questUIHandler.setUIComponents();
		UserPrefs.Save ();
	}

	/// <summary>
	/// Adds one to the QuestUIListener counter named after the animal and redraws the panel; a name
	/// with no branch changes no counter but still redraws.
	/// </summary>
	private void setQuestUI(string killedPrey) {
		//Get the quest UI elements
		QuestUIListener questUIHandler = GameObject.FindWithTag("QuestPanel").GetComponent<QuestUIListener>();

		if (killedPrey.Equals ("Bear")) {
			questUIHandler.bearCount += 1;
		} else if (killedPrey.Equals ("Rhino")) {
			questUIHandler.rhinoCount += 1;
		} else if (killedPrey.Equals ("Wolf")) {
			questUIHandler.wolfCount += 1;
		} else if (killedPrey.Equals ("Lion")) {
			questUIHandler.lionCount += 1;
		} else if (killedPrey.Equals ("Lioness")) {
			questUIHandler.lionessCount += 1;
		} else if (killedPrey.Equals ("Buffalo")) {
			questUIHandler.buffaloCount += 1;
		} else if (killedPrey.Equals ("Deer")) {
			questUIHandler.deerCount += 1;
		} else if (killedPrey.Equals ("Stag")) {
			questUIHandler.stagCount += 1;
		}else if (killedPrey.Equals ("Hare")) {
			questUIHandler.hareCount += 1;
		}else if (killedPrey.Equals ("Sheep")) {
			questUIHandler.sheepCount += 1;
		} else if (killedPrey.Equals ("Zebra")) {
			questUIHandler.zebraCount += 1;
		} else if (killedPrey.Equals ("Fox")) {
			questUIHandler.foxCount += 1;
		} else if (killedPrey.Equals ("Stegosaurus")) {
			questUIHandler.stegosaurusCount += 1;
		} else if (killedPrey.Equals ("Sabertooth")) {
			questUIHandler.sabertoothCount += 1;
		} else if (killedPrey.Equals ("Goat")) {
			questUIHandler.goatCount += 1;
		} else if (killedPrey.Equals ("Compsognathus")) {
			questUIHandler.compsognathusCount += 1;
		} else if (killedPrey.Equals ("Parasaurolophus")) {
			questUIHandler.parasaurolophusCount += 1;
		} else if (killedPrey.Equals ("Velociraptor")) {
			questUIHandler.velociraptorCount += 1;
		} else if (killedPrey.Equals ("Diplodocus")) {
			questUIHandler.diplodocusCount += 1;
		} else if (killedPrey.Equals ("Rhino")) {
			questUIHandler.rhinoCount += 1;
		} else if (killedPrey.Equals ("Elephant")) {
			questUIHandler.elephantCount += 1;
		}else if (killedPrey.Equals ("Boar")) {
			questUIHandler.boarCount += 1;
		}else if (killedPrey.Equals ("Cow")) {
			questUIHandler.cowCount += 1;
		}

		questUIHandler.setUIComponents();
	}
}
