/*
 * Shows the active quest's targets in two places: a compact panel (the image_ and lbl_ fields) and
 * a detail panel (the qd fields), each with slots plus special and next-quest parts. Start gets
 * the ReferenceScript sprite source, fills the sprite-key strings and asks ExperienceManager to
 * load the quest. It then hides slots 2 and 3 and the special panels, writes the quest number and
 * reward, and calls setUIComponents, which picks sprites and texts by
 * ExperienceManager.currentQuest. The public per-animal counts feed the progress labels, and
 * setCountsToDefaults zeroes them. A LateUpdate and Invoke chain makes this object's CanvasGroup
 * blink for about five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIListener : MonoBehaviour 
{
	/// <summary>
	/// Compact panel slots. Start takes the CanvasGroup of each image as panel_1 to panel_3, and a
	/// slot is shown or hidden through that group's alpha.
	/// </summary>
	public Image image_1;
	public Image image_2;
	public Image image_3;
	public Text lbl_1;
	public Text lbl_2;
	public Text lbl_3;
	public Text lbl_reward;
	
	/// <summary>
	/// Detail panel counterparts of the compact slots; setUIComponents updates them together with
	/// the compact ones.
	/// </summary>
	public Image qdimage_1;
	public Image qdimage_2;
	public Image qdimage_3;
	public Text qdlbl_1;
	public Text qdlbl_2;
	public Text qdlbl_3;
	public Text qdlbl_reward;
	
	public GameObject questDetail;
	public GameObject panel_nextQuest;
	
	public Text lbl_nextQuest;
	public Text lbl_questNumber;
	public Text lbl_specialQuest;
	
	public CanvasGroup panel_specialQuest;
	//QuestDetail Panel
	public GameObject qdpanel_nextQuest;
	
	public Text qdlbl_nextQuest;
	public Text qdlbl_questNumber;
	public Text qdlbl_specialQuest;
	
	public CanvasGroup qdpanel_specialQuest;
	
	CanvasGroup panel_1;
	CanvasGroup panel_2;
	CanvasGroup panel_3;
	
	CanvasGroup qdpanel_1;
	CanvasGroup qdpanel_2;
	CanvasGroup qdpanel_3;
	
	/// <summary>
	/// Sprite keys passed to ReferenceScript.GetSprite. They stay null until getspritetextures
	/// runs, so setUIComponents needs Start to have run first.
	/// </summary>
	string lion;
	string lioness;
	string bear;
	string buffalo;
	string zebra;
	string rhino;
	string elephant;
	
	string cow;
	string fox;
	string wildcat;
	string deer;
	string snake;
	string wolf;
	string stag;
	string sheep;
	string goat;
	string stickman;
	string iceAgeman;
	string evilman;
	string boar;
	string hare;
	string rat;
	
	string compsognathus;
	string diplodocus;
	string parasaurolophus;
	string sabertooth;
	string stegosaurus;
	string velociraptor;
	
	/// <summary>
	/// Progress counts shown as count / 1 in the slot labels. They are only read when
	/// setUIComponents runs, so a changed count appears the next time that method is called.
	/// </summary>
	public int ratCount;
	public int hareCount;
	public int compsognathusCount;
	public int diplodocusCount;
	public int parasaurolophusCount;
	public int sabertoothCount;
	public int stegosaurusCount;
	public int velociraptorCount;
	
	public int cowCount;
	public int anacondaCount;
	public int wildCatCount;
	public int foxCount;
	public int deerCount;
	public int wolfCount;
	public int stagCount;
	public int sheepCount;
	public int goatCount;
	public int stickmanCount;
	public int iceAgemanCount;
	public int evilmanCount;
	public int boarCount;
	public int lionCount;
	public int lionessCount;
	public int bearCount;
	public int zebraCount;
	public int buffaloCount;
	public int rhinoCount;
	public int elephantCount;
	public int carrionCount;
	public int beehiveCount;
	
	/// <summary>
	/// Blink state: isBlink requests blinking, stopBlink marks that the five-second stop timer is
	/// already scheduled, and fadeHealth marks that a dim-and-restore cycle is running.
	/// </summary>
	private bool isBlink = false;
	private bool fadeHealth = false;
	private bool stopBlink = false;
	
	/// <summary>
	/// Records whether the detail panel was last told to show or hide. ShowDescriptionPanel and
	/// HideDescriptionPanel keep it in step with the animator flag, but the public setter changes
	/// it without touching the animator.
	/// </summary>
	private bool isQuestDescriptionAlive = false;
	
	public bool IsQuestDescriptionAlive
	{
		get{ return isQuestDescriptionAlive;}
		set{ isQuestDescriptionAlive = value;}
	}
	
	ReferenceScript references;
	
	// Use this for initialization
	void Start () 
	{
		references = GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>();
		
		// The blink flags are cleared at start so that no cycle carries over.
		isBlink = false;
		fadeHealth = false;
		stopBlink = false;
		// The sprite keys must be set before setUIComponents reads them at the end of Start.
		getspritetextures();
		// The quest is loaded before currentQuest is read for the labels below.
		GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().loadQuest();
		panel_1 = image_1.GetComponent<CanvasGroup>();
		panel_2 = image_2.GetComponent<CanvasGroup>();
		panel_3 = image_3.GetComponent<CanvasGroup>();
		// Only slot 1 starts visible; setUIComponents shows slot 2 for quests that have two
		// targets.
		panel_2.alpha = 0;
		panel_3.alpha = 0;
		panel_specialQuest.alpha = 0;
		
		qdpanel_1 = qdimage_1.GetComponent<CanvasGroup>();
		qdpanel_2 = qdimage_2.GetComponent<CanvasGroup>();
		qdpanel_3 = qdimage_3.GetComponent<CanvasGroup>();
		qdpanel_2.alpha = 0;
		qdpanel_3.alpha = 0;
		qdpanel_specialQuest.alpha = 0;
		int currentQuest = ExperienceManager.currentQuest+1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: "+currentQuest+" / "+Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: "+currentQuest+" / "+Constants.totalQuests;
		// Rewards grow with the quest index q: 10*(q+1) XP and 25+25*q coins. For q = 3 the labels
		// show Quest 4, 40 XP and 100 coins.
		int expReward = 10*(ExperienceManager.currentQuest+1);
		lbl_reward.GetComponent<Text>().text = "Reward:  "+expReward+" XP " +"\nCoins:  "+(25+25*ExperienceManager.currentQuest)+" coins" ;
		qdlbl_reward.GetComponent<Text>().text = "Reward:  "+expReward+" XP "+"\nCoins:  "+(25+25*ExperienceManager.currentQuest)+" coins" ;
		setUIComponents();
	}


	/// <summary>
	/// Assigns the sprite keys. Several keys differ from the field names; for example, wildcat maps
	/// to cat, hare to rabbit and rat to mouse.
	/// </summary>
	void getspritetextures()
	{
		lion = "lion";
		lioness = "lioness";
		bear = "bear";
		buffalo = "buffalo";
		zebra = "zebra";
		rhino = "Rhino";
		elephant = "elephant";
		
		cow = "cow";
		fox = "fox";
		wildcat = "cat";
		deer = "deer";
		snake = "snake";
		wolf = "wolf";
		goat = "goat";
		stag = "stag";
		boar = "boar";
		hare = "rabbit";
		rat = "mouse";
		sheep = "sheep";
		
		diplodocus = "diplodocus";
		parasaurolophus = "parasaurolophus";
		sabertooth = "sabertooth";
		stegosaurus = "stegosaurus";
		velociraptor = "velociraptor";
		compsognathus = "compsognathus";
		
		
		stickman = "Civilian02_StickAttack";
		iceAgeman = "IceAgeMan";
		evilman = "Cyclop";
	}
	/// <summary>
	/// Runs the blink. On the first frame after a request it schedules StopBlinking five seconds
	/// later. Whenever no cycle is running, it dims this object's CanvasGroup to half and schedules
	/// ResetFadeHealth. Example: a request at t=0 dims at 0, restores at 0.5, clears fadeHealth at
	/// 1.0 and dims again on the next frame; isBlink clears at about 5.0.
	/// </summary>
	void LateUpdate()
	{
		if(isBlink)
		{
			if(!stopBlink)
			{
				Invoke("StopBlinking",5.0f);
				stopBlink = true;
			}
			if(!fadeHealth)
			{
				GetComponent<CanvasGroup>().alpha = 0.5f;
				fadeHealth = true;
				Invoke("ResetFadeHealth",0.5f);
			}
		}
	}
	
	/// <summary>
	/// Restores full alpha and, half a second later, lets LateUpdate start the next dim. A restore
	/// scheduled before StopBlinking still runs, so the panel ends at full alpha.
	/// </summary>
	void ResetFadeHealth()
	{
		GetComponent<CanvasGroup>().alpha = 1.0f;
		
		Invoke("SetFadeHealth",0.5f);
	}
	
	void SetFadeHealth()
	{
		fadeHealth = false;
	}
	
	/// <summary>
	/// Ends blinking and rearms the stop timer, so a later BlinkQuestPanel gets another five
	/// seconds.
	/// </summary>
	void StopBlinking()
	{
		isBlink = false;
		stopBlink = false;
	}
	
	/// <summary>
	/// Fills both panels for ExperienceManager.currentQuest. Only values 0 to 19 have cases; any
	/// other value leaves the panels unchanged. A case that does not set a slot's alpha keeps
	/// whatever an earlier call or Start left, and slot 3 is never shown here.
	/// </summary>
	public void setUIComponents()
	{
		switch(ExperienceManager.currentQuest)
		{
			case 0:
				panel_2.alpha = 0;
				qdpanel_2.alpha = 0;
				// Only the first quest opens the detail panel automatically.
				ShowDescriptionPanel();
				
				image_1.sprite = references.GetSprite(deer);
				lbl_1.GetComponent<Text>().text = deerCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(deer);
				qdlbl_1.GetComponent<Text>().text = "Kill a Deer";
			break;
			
			case 1:
				image_1.sprite = references.GetSprite(goat);
				lbl_1.GetComponent<Text>().text = goatCount+" / 1";
		
				qdimage_1.sprite = references.GetSprite(goat);
				qdlbl_1.GetComponent<Text>().text = "Fight with Goat";
			break;
			
			case 2:
				image_1.sprite = references.GetSprite(stag);
				lbl_1.GetComponent<Text>().text = stagCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(stag);
				qdlbl_1.GetComponent<Text>().text = "Lets fight with Stag";
			break;
			
			case 3:
				image_1.sprite = references.GetSprite(boar);
				lbl_1.GetComponent<Text>().text = boarCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(boar);
				qdlbl_1.GetComponent<Text>().text = "Hunt a boar";
			break;
			
			case 4:
				image_1.sprite = references.GetSprite(cow);
				lbl_1.GetComponent<Text>().text = cowCount+" / 1";
				panel_2.alpha = 0;
				qdpanel_2.alpha = 0;
				qdimage_1.sprite = references.GetSprite(cow);
				qdlbl_1.GetComponent<Text>().text = "Find and kill one cow";
			break;
			
			case 5:
				image_1.sprite = references.GetSprite(buffalo);
				lbl_1.GetComponent<Text>().text = buffaloCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(buffalo);
				qdlbl_1.GetComponent<Text>().text = "Time to fight some big bufallo";
			break;
			
			case 6:
				image_1.sprite = references.GetSprite(fox);
				lbl_1.GetComponent<Text>().text = foxCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(fox);
				qdlbl_1.GetComponent<Text>().text = "The sharpest fox is your prey";
			break;
			
			case 7:
				image_1.sprite = references.GetSprite(bear);
				lbl_1.GetComponent<Text>().text = bearCount+" / 1";
				panel_2.alpha = 0;
				qdpanel_2.alpha = 0;
				qdimage_1.sprite = references.GetSprite(bear);
				qdlbl_1.GetComponent<Text>().text = "Rule the meadow by defeating bear";
			break;
			
			case 8:
				image_1.sprite = references.GetSprite(zebra);
				lbl_1.GetComponent<Text>().text = zebraCount+" / 1";

				qdimage_1.sprite = references.GetSprite(zebra);
				qdlbl_1.GetComponent<Text>().text = "Show your skills to zebra";
			break;
			
			case 9:
				image_1.sprite = references.GetSprite(lion);
				lbl_1.GetComponent<Text>().text = lionCount+" / 1";

				qdimage_1.sprite = references.GetSprite(lion);
				qdlbl_1.GetComponent<Text>().text = "Time to show skills to ruler, THE LION";
			break;
			
			case 10:
				image_1.sprite = references.GetSprite(sabertooth);
				lbl_1.GetComponent<Text>().text = sabertoothCount+" / 1";

				qdimage_1.sprite = references.GetSprite(sabertooth);
				qdlbl_1.GetComponent<Text>().text = "Show your power to sabertooth";
			break;
			
			case 11:
				image_1.sprite = references.GetSprite(boar);
				lbl_1.GetComponent<Text>().text = boarCount+" / 1";
				// Two-target quests show slot 2 in both panels. The one-target cases that directly
				// follow them (12, 14 and 17) set it back to 0.
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(goat);
				lbl_2.GetComponent<Text>().text = goatCount+" / 1";
				
				qdimage_1.sprite = references.GetSprite(boar);
				qdlbl_1.GetComponent<Text>().text = "Show your skills to boar";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(goat);
				qdlbl_2.GetComponent<Text>().text = "Grab a goat";
			break;
			
			case 12:
				image_1.sprite = references.GetSprite(wolf);
				lbl_1.GetComponent<Text>().text = wolfCount+" / 1";
				panel_2.alpha = 0;
				qdimage_1.sprite = references.GetSprite(wolf);
				qdlbl_1.GetComponent<Text>().text = "Lets make wolf, your beast";
				
				qdpanel_2.alpha = 0;
			break;
			
			case 13:
				image_1.sprite = references.GetSprite(fox);
				lbl_1.GetComponent<Text>().text = foxCount+" / 1";
				
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(deer);
				lbl_2.GetComponent<Text>().text = deerCount+" / 1";
				qdimage_1.sprite = references.GetSprite(fox);
				qdlbl_1.GetComponent<Text>().text = "Hunt a fox";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(deer);
				qdlbl_2.GetComponent<Text>().text = "Kill a deer";
			break;
			
			case 14:
				image_1.sprite = references.GetSprite(elephant);
				lbl_1.GetComponent<Text>().text = elephantCount+" / 1";
				panel_2.alpha = 0;
				
				qdimage_1.sprite = references.GetSprite(elephant);
				qdlbl_1.GetComponent<Text>().text = "Can you defeat gaint Elephant";
				
				qdpanel_2.alpha = 0;
			break;
			
			case 15:
				panel_1.alpha = 1;
				image_1.sprite = references.GetSprite(sheep);
				lbl_1.GetComponent<Text>().text = sheepCount+" / 1";
				
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(zebra);
				lbl_2.GetComponent<Text>().text = zebraCount+" / 1";
				qdpanel_1.alpha = 1;
				qdimage_1.sprite = references.GetSprite(sheep);
				qdlbl_1.GetComponent<Text>().text = "Catch a sheep";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(zebra);
				qdlbl_2.GetComponent<Text>().text = "Lets face the zebra";
			break;
			
			case 16:
				panel_1.alpha = 1;
				image_1.sprite = references.GetSprite(stag);
				lbl_1.GetComponent<Text>().text = stagCount+" / 1";
				
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(zebra);
				lbl_2.GetComponent<Text>().text = zebraCount+" / 1";
				qdpanel_1.alpha = 1;
				qdimage_1.sprite = references.GetSprite(stag);
				qdlbl_1.GetComponent<Text>().text = "Kill a stag";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(zebra);
				qdlbl_2.GetComponent<Text>().text = "Hunt a zebra";
			break;
			
			case 17:
				panel_1.alpha = 1;
				image_1.sprite = references.GetSprite(rhino);
				lbl_1.GetComponent<Text>().text = rhinoCount+" / 1";
				
				panel_2.alpha = 0;
				qdpanel_1.alpha = 1;
				qdimage_1.sprite = references.GetSprite(rhino);
				qdlbl_1.GetComponent<Text>().text = "The rock rhino is awaiting";
				
				qdpanel_2.alpha = 0;
			break;
			
			case 18:
				panel_1.alpha = 1;
				image_1.sprite = references.GetSprite(cow);
				lbl_1.GetComponent<Text>().text = cowCount+" / 1";
				
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(wolf);
				lbl_2.GetComponent<Text>().text = wolfCount+" / 1";
				qdpanel_1.alpha = 1;
				qdimage_1.sprite = references.GetSprite(cow);
				qdlbl_1.GetComponent<Text>().text = "Kill a mighty cow";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(wolf);
				qdlbl_2.GetComponent<Text>().text = "Defeat a wolf";
			break;
			
			case 19:
				panel_1.alpha = 1;
				image_1.sprite = references.GetSprite(buffalo);
				lbl_1.GetComponent<Text>().text = buffaloCount+" / 1";
				
				panel_2.alpha = 1;
				image_2.sprite = references.GetSprite(bear);
				lbl_2.GetComponent<Text>().text = bearCount+" / 1";
				qdpanel_1.alpha = 1;
				qdimage_1.sprite = references.GetSprite(buffalo);
				qdlbl_1.GetComponent<Text>().text = "Kill a buffalo";
				
				qdpanel_2.alpha = 1;
				qdimage_2.sprite = references.GetSprite(bear);
				qdlbl_2.GetComponent<Text>().text = "Beat the bear";
			break;
		}
	}
	
	/// <summary>
	/// Shows the detail panel by clearing the animator's goHide flag and records that it is
	/// visible.
	/// </summary>
	public void ShowDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide",false);
		isQuestDescriptionAlive = true;
	}
	public void HideDescriptionPanel()
	{
		questDetail.GetComponent<Animator>().SetBool("goHide",true);
		isQuestDescriptionAlive = false;
	}
	
	
	/// <summary>
	/// Starts a blink only when none is running; a call during a blink neither restarts nor extends
	/// it.
	/// </summary>
	public void BlinkQuestPanel()
	{
		if(!isBlink)
		{
			isBlink = true;
		}
	}
	
	/// <summary>
	/// Rewrites the reward and quest-number labels for the current quest with the same formulas as
	/// Start. It also zeroes most per-animal counts and Constants.isDiggingDone. It does not call
	/// setUIComponents, so the slot sprites and count labels keep their old text until that method
	/// runs.
	/// </summary>
	public void setCountsToDefaults()
	{
		int expReward = 10*(ExperienceManager.currentQuest+1);
		lbl_reward.GetComponent<Text>().text = "Reward:  "+expReward+" XP " +"\nCoins:  "+(25+25*ExperienceManager.currentQuest)+" coins" ;
		qdlbl_reward.GetComponent<Text>().text = "Reward:  "+expReward+" XP " +"\nCoins:  "+(25+25*ExperienceManager.currentQuest)+" coins" ;
		int currentQuest = ExperienceManager.currentQuest+1;
		lbl_questNumber.GetComponent<Text>().text = "Quest: "+currentQuest+" / "+Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: "+currentQuest+" / "+Constants.totalQuests;
		
		ratCount = 0;
		hareCount = 0;
		compsognathusCount = 0;
		diplodocusCount = 0;
		parasaurolophusCount = 0;
		sabertoothCount = 0;
		stegosaurusCount = 0;
		velociraptorCount = 0;
		
		wildCatCount = 0;
		foxCount = 0;
		deerCount = 0;
		wolfCount = 0;
		stagCount = 0;
		sheepCount = 0;
		goatCount = 0;
		lionCount = 0;
		bearCount = 0;
		zebraCount = 0;
		buffaloCount = 0;
		boarCount = 0;
		cowCount = 0;
		
		carrionCount = 0;
		beehiveCount = 0;
		
		lionessCount = 0;
		rhinoCount = 0;
		elephantCount = 0;
		Constants.isDiggingDone = false;
		Invoke("ResetText",5.0f);
	}
	
	void ResetText()
	{
	}
}
