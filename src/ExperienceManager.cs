/*
 * Tracks the player's experience level and points, stores them through the PreviewLabs PlayerPrefs
 * alias, and reacts to each level-up. Start either seeds a fresh save or reloads the saved values.
 * It must run before saveExp, which relies on the lookup table, event handler and player that
 * Start fetches. saveExp adds points, then loops one level per pass until the points fall below
 * the threshold. Each pass handles the mate, special unlocks, prey speeds, menus, the effect and
 * saving. The progress fields are static, so other classes read the same values this component
 * writes.
 */
using UnityEngine;
using GameAnalyticsSDK;
using PreviewLabs;
using UnityEngine.UI;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
public class ExperienceManager : MonoBehaviour {
	private EventHandler eventHandler;
	private GameObject player;//used for storing reference to load level up effect on the player
	/// <summary>
	/// Ranges from 0 up to totalExpLevels (20). Once it reaches 20, saveExp ignores further gains.
	/// </summary>
	public static int currentExpLevel = 0;
	private GameObject levelUpEffect;//used for storing reference to level up effect prefab to instantiate on the player
	public static float currentExpPoints;
	public static float remainingExpPoints;
	/// <summary>
	/// Points required to leave the current level. It comes from expLookupTable indexed by the
	/// current level, or is 1 once the cap is reached.
	/// </summary>
	public static float expNeeded;
	/// <summary>
	/// Cumulative total that is never reduced by a level-up, unlike currentExpPoints.
	/// </summary>
	public static float totalExpEarned;
	public static bool gameStarted = false;
	private Text levelNumber;
	/// <summary>
	/// Threshold per level index, filled in Start. Entry N is what level N must collect before it
	/// becomes level N+1.
	/// </summary>
	private int[] expLookupTable;
	private int totalExpLevels;

	/// <summary>
	/// Saved by Start's first-run branch and by saveQuest; loadQuest reads it back.
	/// </summary>
	public static int currentQuest = 0;
	private AnimalUnlockManger unlockManager;
	private GameObject mate;
	void Start(){
		
		eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler>();
		unlockManager = GameObject.FindWithTag ("Manager").GetComponent<AnimalUnlockManger> ();
		levelUpEffect = (GameObject)Resources.Load ("Effects/LevelUpEffect");
		player = GameObject.FindWithTag ("Player");
		totalExpLevels = 20;

		expLookupTable=new int[totalExpLevels];
	
		// Entry 0 becomes the first requirement, so a new player needs 10 points to reach level 1.
		expLookupTable[0]=10;
	
		expLookupTable[1]=32;
		
		expLookupTable[2]=64;
		
		expLookupTable[3]=105;

		expLookupTable[4]=154;
	
		expLookupTable[5]=210;

		expLookupTable[6]=273;

		expLookupTable[7]=342;
	
		expLookupTable[8]=418;

		expLookupTable[9]=501;
	
		expLookupTable[10]=589;
	
		expLookupTable[11]=683;
	
		expLookupTable[12]=783;
	
		expLookupTable[13]=888;
		
		expLookupTable[14]=998;
	
		expLookupTable[15]=1114;
	
		expLookupTable[16]=1235;
	
		expLookupTable[17]=1361;
		
		expLookupTable[18]=1492;
		
		expLookupTable[19]=1628;

		if (!PlayerPrefs.GetBool ("gameStarted")) {//If the game is newly installed
			gameStarted=true;
			currentExpLevel = 0;
			currentExpPoints=0;
			remainingExpPoints=0;

			expNeeded=expLookupTable[0];
	
			totalExpEarned=0;//always zero at the start of the game
			// On a fresh save the bar fraction is 0/10 = 0.
			eventHandler.expGain(currentExpPoints/expNeeded,currentExpLevel);//calling expGain function in event handler class and providing current level to be displayed along with gain of exp points

			PlayerPrefs.SetBool("gameStarted",gameStarted);//saving game state as started for first time players	
			PlayerPrefs.SetInt("currentExpLevel",currentExpLevel);//exp level of player
			PlayerPrefs.SetFloat("currentExpPoints",currentExpPoints);
			PlayerPrefs.SetFloat("remainingExpPoints",remainingExpPoints);
			PlayerPrefs.SetFloat("expNeeded",expNeeded);
			PlayerPrefs.SetFloat ("totalExpEarned",totalExpEarned);
			PlayerPrefs.SetInt ("currentQuest",currentQuest);
			PlayerPrefs.Flush();
			

		}else{
			//load previous state as player has already started game
			currentExpLevel=PlayerPrefs.GetInt ("currentExpLevel");
			currentExpPoints=PlayerPrefs.GetFloat("currentExpPoints");
			remainingExpPoints=PlayerPrefs.GetFloat("remainingExpPoints");
			expNeeded=PlayerPrefs.GetFloat("expNeeded");
			totalExpEarned=PlayerPrefs.GetFloat ("totalExpEarned");
			// Passing currentQuest as the default keeps the in-memory value when no quest has been
			// saved yet.
			currentQuest = PlayerPrefs.GetInt("currentQuest",currentQuest);
			eventHandler.expGain(currentExpPoints/expNeeded,currentExpLevel);
			// Prey speeds grow by level/20. For example, level 10 gives hare 2.5, rat 2.0 and
			// sheep 2.0. The first-run branch leaves these Constants untouched.
			Constants.updatedHareSpeed=2+(currentExpLevel/20f);
			Constants.updatedRatSpeed=1.5f+(currentExpLevel/20f);
			Constants.updatedSheepSpeed=1.5f+(currentExpLevel/20f);
		}
		// The mate may not be found; the level-up code checks for null before touching it.
		mate = GameObject.FindGameObjectWithTag("Mate");

	}

	void checkAnimalUnlock ()
	{
	}

	private void showUnlockSprite ()
	{
		if (GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ().IsQuestDescriptionAlive)
		{
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
		}
		else
		{
			GameObject LevelAnimalUnlock = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
		}
	}

	public void saveExp(int expPoints){
		if (currentExpLevel < totalExpLevels) {

			// Points are scaled by questIterations + 1. For example, 20 points with
			// questIterations 1 adds 40.
			currentExpPoints += expPoints * (UserPrefs.questIterations + 1);//add exp points to previously known exp points
			totalExpEarned += expPoints * (UserPrefs.questIterations + 1);//total exp earned will then be same as added points to last known points
			// Trace from level 0 with 40 points: need 10, so the level becomes 1, 30 points carry
			// over and 32 is needed. Because 30 < 32, the else branch shows 30/32 and breaks.
			while (true) {
			
		
				// The level check lets the loop end once the cap is hit, since the cap sets points
				// and need to 1.
				if(currentExpLevel<totalExpLevels && currentExpPoints-expNeeded>=0){
					currentExpLevel++;
				// Create Mate as player reaches level 5 and First time player is unlocking the Mate
				
					if (currentExpLevel>=5 && !UserPrefs.isMatingDone && mate!=null)
					{
						// Reached at level 5 or above while mating is not done. Any other level-up
						// hides the mate again when it exists.
						mate.gameObject.SetActive(true);
						GameObject.FindGameObjectWithTag("Manager").GetComponent<MateManager>().setLockIconFalse();
					}
						
					else if(mate!=null)
					{
						mate.gameObject.SetActive(false);
					}

					// Called on every level passed, so a multi-level jump still passes through
					// levels 2, 4 and 5.
					UnlockSpecialAnimal (currentExpLevel);
					if (currentExpLevel > 1)
					{
					}

					SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelNumber:: " + currentExpLevel);
					Constants.updatedRatSpeed=1.5f+(currentExpLevel/20f);
					Constants.updatedHareSpeed=2+(currentExpLevel/20f);
					Constants.updatedSheepSpeed=1.5f+(currentExpLevel/20f);
					checkAnimalUnlock ();
					// While a quest description is open, the level-complete menu (Menu_Num 3) is
					// queued on InstantiatePendingMenu instead of opened immediately.
					if (GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ().IsQuestDescriptionAlive) {
						GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
						GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 3;
					}
					else {
						GameObject LevelComplete = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelComplete"));
					}
					Instantiate(levelUpEffect,player.transform.position,Quaternion.identity);//loading exp effect
					SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELUPSOUND);
					// Surplus points carry into the next level rather than being lost.
					remainingExpPoints=currentExpPoints-expNeeded;

					currentExpPoints=0;
					currentExpPoints+=remainingExpPoints;
				// increase the difficulty, level is passed

					if(currentExpLevel<totalExpLevels){
						// The new level indexes the table, so reaching level 1 makes expNeeded 32.
						expNeeded=expLookupTable[currentExpLevel];
					}else{
						// At the cap, points and need are both 1, so the bar stays full at 1/1.
						currentExpPoints=1;
						expNeeded=1;//setting fixed max level
					}
				// Save the corresponding variables
					PlayerPrefs.SetInt("currentExpLevel",currentExpLevel);//exp level of player
					PlayerPrefs.SetFloat("currentExpPoints",currentExpPoints);
					PlayerPrefs.SetFloat("remainingExpPoints",remainingExpPoints);
					PlayerPrefs.SetFloat("expNeeded",expNeeded);
					PlayerPrefs.SetFloat("totalExpEarned",totalExpEarned);
					// Saving on every pass stores each level gained, even before the loop ends.
					PlayerPrefs.Flush();//Writing buffer into the file
					eventHandler.setFullStatsOnLevelUp();// setting new level stats at pause menu events when player levels up
					
				}
				else{
		
					// Shows the final fraction toward the next level and saves before leaving the
					// loop.
					eventHandler.expGain(currentExpPoints/expNeeded,currentExpLevel);//calling expGain function in event handler class and providing current level to be displayed along with gain of exp points
					PlayerPrefs.SetInt("currentExpLevel",currentExpLevel);//exp level of player
					PlayerPrefs.SetFloat("currentExpPoints",currentExpPoints);
					PlayerPrefs.SetFloat("remainingExpPoints",remainingExpPoints);
					PlayerPrefs.SetFloat("expNeeded",expNeeded);
					PlayerPrefs.SetFloat("totalExpEarned",totalExpEarned);
					PlayerPrefs.Flush();//Writing buffer into the file
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each animal unlocks once, at level 2, 4 or 5, guarded by its UserPrefs flag. The else-if
	/// chain means at most one unlock per level.
	/// </summary>
	private void UnlockSpecialAnimal (int currentExpLevel)
	{
		if (currentExpLevel == 2 && !UserPrefs.isStagUnlocked)
		{

			UserPrefs.isStagUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock -= 1;
			UserPrefs.Save ();
			Variables.unlockedAnimal = 0;
			// The congratulations screen is delayed 2 seconds, presumably to avoid overlapping the
			// level-complete screen shown in the same pass.
			Invoke ("ShowCongrats", 2f);
			unlockManager.ActivateStag ();
		}
		else if (currentExpLevel == 4 && !UserPrefs.isLionUnlocked)
		{
			UserPrefs.isLionUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock -= 1;
			UserPrefs.Save ();
			Variables.unlockedAnimal = 1;
			Invoke ("ShowCongrats", 2f);
			unlockManager.ActivateLion ();
		}
		else if (currentExpLevel == 5 && !UserPrefs.isRhinoUnlocked)
		{
			UserPrefs.isRhinoUnlocked = true;
			UserPrefs.remainingAnimalsToUnlock -= 1;
			UserPrefs.Save ();
			Variables.unlockedAnimal = 3;
			Invoke ("ShowCongrats", 2f);
			unlockManager.ActivateRhino ();
		}
	}

	/// <summary>
	/// Mirrors the level-up menu logic: it queues menu 2 while a quest description is open,
	/// otherwise it instantiates the unlock screen directly.
	/// </summary>
	private void ShowCongrats ()
	{
		Variables.animalUnlock = true;
		if (GameObject.FindGameObjectWithTag ("QuestPanel").GetComponent<QuestUIListener> ().IsQuestDescriptionAlive)
		{
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu = true;
			GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Menu_Num = 2;
		}
		else
		{
			GameObject LevelAnimalUnlock = (GameObject)Instantiate (Resources.Load ("uGUIMenus/LevelAnimalUnlock"));
		}
	}

	/// <summary>
	/// Logs the current quest as a completed progression event, then persists its number. Callers
	/// set currentQuest before calling this.
	/// </summary>
	public void saveQuest(){
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "MainEnv", "Quest", "Quest No." + currentQuest.ToString(), 0);
		PlayerPrefs.SetInt ("currentQuest", currentQuest);
		PlayerPrefs.Flush ();//Writing buffer into the file
	}
	
	/// <summary>
	/// Keeps the current value if nothing has been saved yet.
	/// </summary>
	public void loadQuest(){
		currentQuest = PlayerPrefs.GetInt("currentQuest",currentQuest);
	}
}
