using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The play scene ("Goat Sim Env_01"): the Manager with its managers, the Player, the HUD, and one
// of each thing the player acts on. Everything stands along the +z axis from the player (walk straight
// on to reach it): first those things 5 apart, then the animals, each beyond the range where the
// one before would have noticed the player; the other kinds the quests name stand likewise in two lines
// beside it (x=110 and x=-110); the two support animals stand beside the start.
public static partial class Scenes {

	static void RegisterPlayPrefabs () {
		// Prefabs the Manager's Inspector fields name (respawns, the unlockable animals, power-ups).
		foreach (string kind in type1Kinds.Concat (type2Kinds).Concat (type3Kinds)) {
			string k = kind;
			Host.AddPrefab ("Animals/" + k, () => Kind (k, null, 0, 0));
		}
		Host.AddPrefab ("Animals/MeatSnatchLion", () => MeatSnatch (null, 0, 0));
		Host.AddPrefab ("Items/AttackBuffItem", () => PowerUp ("AttackBuffItem", "AttackBuffItem", typeof (AttackBuffItemController), typeof (AttackBuffSwitchController), null, 0, 0));
		Host.AddPrefab ("Items/StealthItem", () => PowerUp ("StealthItem", "StealthModeItem", typeof (StealthItemController), typeof (StealthSwitchController), null, 0, 0));
		// A piece of the broken cage (CageController); CageDoorController's Awake reads its Rigidbody.
		Host.AddPrefab ("EnvrionmentRelated/CagePiece", () => Obj ("CagePiece", null, null, typeof (Rigidbody), typeof (CageDoorController)));
		// The fruits the fruit tree drops (FruitTreeScript), which the player eats (PlayerController.playerEat: "Eatable").
		foreach (string name in new[] { "apple", "banana", "kiwi", "papaya", "pineapple", "strawberry", "tomatto", "watermelon" }) {
			Host.AddPrefab ("Fruits/" + name, () => {
				GameObject fruit = Obj (name, null, "Eatable");
				Sphere (fruit, 0.3f, false);
				return fruit;
			});
		}
		// A one-shot particle effect that removes itself when its particles have died (DestroyParticles).
		Host.AddPrefab ("Effects/WaterSplashEffect", () => {
			GameObject splash = Obj ("WaterSplashEffect", null, null, typeof (ParticleSystem), typeof (DestroyParticles));
			splash.GetComponent<ParticleSystem> ().loop = false;
			return splash;
		});
	}

	// The kinds each NPC controller knows by name (its speeds, rewards and respawn id).
	static readonly string[] type1Kinds = { "Bear", "Lion", "Zebra", "Buffalo", "Rhino", "Elephant", "Sabertooth", "Cow" };
	static readonly string[] type2Kinds = { "Deer", "Goat", "Stag", "Boar", "Fox", "Wolf" };
	static readonly string[] type3Kinds = { "Hare", "Sheep" };

	/// <summary>An NPC animal of that kind, with the tag and controller whose code handles the kind.</summary>
	static GameObject Kind (string kind, GameObject parent, float x, float z) {
		if (Array.IndexOf (type1Kinds, kind) >= 0) return Animal (kind, "Type1Animal", typeof (Type1NPCAnimalController), parent, x, z);
		if (Array.IndexOf (type2Kinds, kind) >= 0) return Animal (kind, "Type2Animal", typeof (Type2NPCAnimalController), parent, x, z);
		return Animal (kind, "Type3Animal", typeof (Type3NPCAnimalController), parent, x, z);
	}

	/// <summary>An NPC animal: body collider, Animator with its attack and death events, health bar (Canvas/HealthBar with a Slider).</summary>
	static GameObject Animal (string name, string tag, Type controller, GameObject parent, float x, float z) {
		GameObject go = At (Obj (name, parent, tag), x, 0, z);
		go.AddComponent<Rigidbody> ().useGravity = false;
		Box (go, new Vector3 (1, 2, 2), false);
		Sphere (go, 2f, true); // the eat trigger: it stays when the body collider goes at death
		Animator anim = go.AddComponent<Animator> ();
		anim.AddEvent ("IsAttack", tag == "Type2Animal" ? "deliverAttackType2" : "deliverAttackType1", 0.5f, 1.5f);
		anim.AddEvent ("IsDeath", "showEatBar", 0.3f); // the fallen body offers itself to eat (Type1/Type2)
		GameObject bar = Obj ("HealthBar", Obj ("Canvas", go), null, typeof (CanvasGroup));
		bar.AddComponent<Slider> ().value = 1;
		go.AddComponent (controller);
		return go;
	}

	/// <summary>A carrion guarded by a meat-snatching lion (QuestManager's meatSnatchLion: the carrion's parent is the group).</summary>
	static GameObject MeatSnatch (GameObject parent, float x, float z) {
		GameObject group = At (Obj ("MeatSnatchLion", parent), x, 0, z);
		GameObject carrion = Obj ("Carrion", group, "DeadAnimal", typeof (CarrionController));
		Sphere (carrion, 1.5f, true);
		At (Animal ("Lion", "Type1Animal", typeof (MeatSnatchAnimalController), group, 0, 0), 2, 0, 0);
		return group;
	}

	static GameObject PowerUp (string name, string tag, Type item, Type sw, GameObject parent, float x, float z) {
		GameObject go = At (Obj (name, parent, tag, item), x, 0.5f, z);
		Sphere (go, 0.5f, true);
		Obj ("Effect", go, null, typeof (ParticleSystem));
		Sphere (Obj ("Switch", go, null, sw), 3f, true);
		return go;
	}

	static GameObject Spot (GameObject go) {
		Spots[go.name] = go.transform.position;
		return go;
	}

	static void BuildPlay () {
		Spots.Clear ();
		Referrer ();
		// The pool comes first: DigHandler (on the Manager) collects WaterPlaneMesh objects in Awake.
		GameObject pool = Spot (At (Obj ("Pool", null, "WaterPlaneMesh", typeof (PoolHandler)), 0, 0, 15));
		Box (pool, new Vector3 (3, 1, 3), true);
		// A second pool and burrow off the way (x=20): each kind shares one prompt and bar.
		Box (At (Obj ("Pool (1)", null, "WaterPlaneMesh", typeof (PoolHandler)), 20, 0, 15), new Vector3 (3, 1, 3), true);

		Obj ("Main Camera", null, "MainCamera", typeof (Camera), typeof (SmoothFollow), typeof (OcclusionController));
		Obj ("DayNightManager", null, "DayNightManager", typeof (DayNightController));
		Obj ("Joystick", null, "Joystick", typeof (EasyMobileJoystick));
		GameObject arrow = Obj ("HintArrow", null, "AlignedArrow", typeof (ArrowController));
		Obj ("ArrowMesh", arrow, null, typeof (MeshRenderer));
		Radar ();
		Hud ();

		// The player (PlayerIbex: PlayerController's Ibex speeds) and what the scripts find under it.
		GameObject player = Obj ("PlayerIbex", null, "Player");
		player.AddComponent<CharacterController> ();
		Animator anim = player.AddComponent<Animator> ();
		anim.AddEvent ("IsAttack1", "deliverAttack", 0.3f);
		anim.AddEvent ("IsAttack2", "deliverAttack", 0.3f);
		anim.AddEvent ("IsAttack3", "deliverAttack", 0.3f);
		anim.AddEvent ("IsDig", "dustEffectOnDig", 0.5f);
		anim.AddEvent ("IsDig", "isDigFalse", 3f);
		anim.AddEvent ("IsSleep", "SleepEffect", 1f);
		anim.AddEvent ("IsYes", "setJumpFalse", 1f);
		anim.AddEvent ("IsHit2", "PlayHitSound", 0.1f);
		Obj ("WhiteSmokeF", player, null, typeof (ParticleSystem));
		Obj ("WhiteSmokeB", player, null, typeof (ParticleSystem));
		At (Obj ("EmptyBody", player), 0, 3, -6);
		At (Obj ("SupportPosition1", player, "SupportPosition"), -1.5f, 0, -1.5f);
		At (Obj ("SupportPosition2", player, "SupportPosition"), 1.5f, 0, -1.5f);
		player.AddComponent<PlayerController> ();
		player.AddComponent<PlayerPosition> ();

		// Things to act on along the player's way.
		Box (Spot (At (Obj ("Grass", null, null, typeof (GrassEatScript)), 0, 0, 5)), new Vector3 (2, 1, 2), true);
		Box (Spot (At (Obj ("Burrow", null, "Burrow", typeof (BurrowsHandler)), 0, 0, 10)), new Vector3 (2, 1, 2), true);
		Box (At (Obj ("Burrow (1)", null, "Burrow", typeof (BurrowsHandler)), 20, 0, 10), new Vector3 (2, 1, 2), true);
		GameObject honey = Spot (At (Obj ("HoneyComb"), 0, 0.5f, 20));
		honey.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
		Box (honey, new Vector3 (200, 200, 200), true);
		honey.AddComponent<HoneyCombController> ();
		GameObject carrion = Spot (At (Obj ("Carrion", null, "DeadAnimal", typeof (CarrionController)), 0, 0, 25));
		Sphere (carrion, 1.5f, true);
		GameObject tree = Spot (At (Obj ("FruitTree", null, "FruitTree"), 0, 0, 30));
		Sphere (tree, 1.5f, true);
		At (Obj ("FruitSpawn", tree), 0, 2, 0);
		tree.AddComponent<FruitTreeScript> ();
		// It stands in grass: the grass's eat prompt is the one that takes the fallen fruit.
		tree.AddComponent<GrassEatScript> ();
		Box (Spot (At (Obj ("Pond", null, "Water", typeof (PondScript)), 0, 0, 35)), new Vector3 (3, 1, 3), false);
		GameObject sleep = Spot (At (Obj ("SleepingPlace", null, "SleepingPlace"), 0, 0, 40));
		Sphere (sleep, 1.5f, true);
		Obj ("SleepPanel", sleep, null, typeof (CanvasGroup));
		sleep.AddComponent<SleepController> ();
		GameObject mate = Spot (At (Obj ("Mate", null, "Mate"), 0, 0, 45));
		Sphere (mate, 1.5f, true);
		Obj ("MatePanel", mate, null, typeof (CanvasGroup));
		mate.AddComponent<MateController> ();
		// The attack-buff item bobs along its local x (AttackBuffItemController), so it lies turned for local +x to point down.
		Spot (PowerUp ("AttackBuffItem", "AttackBuffItem", typeof (AttackBuffItemController), typeof (AttackBuffSwitchController), null, 0, 50)).transform.rotation = Quaternion.Euler (0, 0, -90);
		Spot (PowerUp ("StealthItem", "StealthModeItem", typeof (StealthItemController), typeof (StealthSwitchController), null, 0, 55));
		GameObject areas = Obj ("ChallengeAreas");
		Sphere (Spot (At (Obj ("ChallengeArea1", areas, null, typeof (ChallengeAreasController)), 0, 0, 60)), 1.5f, true);
		Obj ("ChallengeManager", null, null, typeof (ChallengeManager)).GetComponent<ChallengeManager> ().challengeAreas = areas;
		GameObject cage = Spot (At (Obj ("Cage", null, "Cage"), 0, 0, 65));
		Box (cage, new Vector3 (2, 2, 2), false);
		Obj ("iron_cage", cage, null, typeof (MeshRenderer));
		Obj ("door", cage, null, typeof (MeshRenderer));
		foreach (string wolf in new[] { "OriginalWolf", "BigWolf", "RoboticWolf" })
			Obj (wolf, cage, null, typeof (Animator), typeof (CageTrappedAnimal));
		cage.AddComponent<CageController> ();

		// Ambient things: bees at the honeycomb, the mate's highlight ring, a fish in the pond, rain
		// over the player, lightning shown in the morning, a pulsing mark over the challenge area.
		Obj ("Bees", honey, null, typeof (ParticleSystem), typeof (BeeSwarmEffect));
		Obj ("HighlightCircle", mate, null, typeof (MeshRenderer), typeof (HighlightCircleController));
		Obj ("Fish", GameObject.Find ("Pond"), null, typeof (FishAI));
		Obj ("Rain", null, null, typeof (RainPositionController));
		Obj ("LightningController", null, null, typeof (MenuLightningController)).GetComponent<MenuLightningController> ().lightning = Obj ("Lightning");
		At (Obj ("Exclamation", areas, null, typeof (ExclamationScript)), 0, 3, 60);

		// Animals, under AnimalSetup by species (SpawnManager puts respawns there).
		GameObject setup = Obj ("AnimalSetup");
		// The other kinds the quests name stand in two lines beside the one below, 110 to its right (+x)
		// and left (-x), out of sight of its animals, 45 apart from z=20 (the Goat level with the Deer);
		// built first, as a tag lookup meets the newest object. The Lion and the Rhino wait inactive
		// until unlocked (AnimalUnlockManger).
		string[] right = { "Boar", "Cow", "Goat", "Buffalo", "Fox", "Zebra" }, left = { "Lion", "Sabertooth", "Wolf", "Elephant", "Sheep", "Rhino" };
		for (int i = 0; i < 6; i++) {
			Spot (Kind (right[i], Obj (right[i], setup), 110, 20 + 45 * i));
			Spot (Kind (left[i], Obj (left[i], setup), -110, 20 + 45 * i));
		}
		Spot (Kind ("Deer", Obj ("Deer", setup), 0, 110));
		Spot (Kind ("Bear", Obj ("Bear", setup), 0, 160));
		Spot (Kind ("Hare", Obj ("Hare", setup), 0, 80));
		Spots["MeatSnatchLion"] = MeatSnatch (null, 0, 200).transform.position;
		GameObject stag = Spot (Kind ("Stag", Obj ("Stag", setup), 0, 240));
		stag.SetActive (false);

		// The two support animals, waiting to be fed (FeedButtonTrigger) and then following (SupportController,
		// which knows them by name: 1 and 2 with the first animal chosen, 3 and 4 with the second, 5 and 6 with the third).
		for (int i = 1; i <= 2; i++) {
			GameObject support = Spot (At (Obj ("SupportPlayerIbex" + (2 * UserPrefs.playerID + i), null, "SupportPlayer" + i), i == 1 ? -10 : 10, 0, 0));
			Sphere (support, 1.5f, true);
			Animator sa = support.AddComponent<Animator> ();
			sa.AddEvent ("IsAttack1", "deliverAttack", 0.3f);
			sa.AddEvent ("IsAttack2", "deliverAttack", 0.3f);
			Obj ("WhiteSmokeF", support, null, typeof (ParticleSystem));
			Obj ("WhiteSmokeB", support, null, typeof (ParticleSystem));
			support.AddComponent<SupportController> ().enabled = false;
			support.AddComponent<FeedButtonTrigger> ();
		}

		// The Manager and its managers, last: their Inspector fields point at the objects above.
		GameObject manager = Obj ("Manager", null, "Manager");
		manager.SetActive (false);
		foreach (Type t in new[] { typeof (EventHandler), typeof (ExperienceManager), typeof (HealthManager), typeof (DigHandler),
			typeof (DrinkHandler), typeof (StealthManager), typeof (PauseResume), typeof (FeedButtonController), typeof (PlayerSpecifcTaskManager) })
			manager.AddComponent (t);
		QuestManager quests = manager.AddComponent<QuestManager> ();
		quests.snatchQuestSpawnLocArr = new GameObject[0];
		quests.cageQuestSpawnLocArr = new GameObject[0];
		quests.meatSnatchLion = quests.meatSnatchBear = Prefab ("Animals/MeatSnatchLion");
		SpawnManager spawn = manager.AddComponent<SpawnManager> ();
		spawn.deer = Prefab ("Animals/Deer");
		spawn.bear = Prefab ("Animals/Bear");
		spawn.hare = Prefab ("Animals/Hare");
		spawn.lion = Prefab ("Animals/Lion"); spawn.zebra = Prefab ("Animals/Zebra"); spawn.buffalo = Prefab ("Animals/Buffalo");
		spawn.fox = Prefab ("Animals/Fox"); spawn.wolf = Prefab ("Animals/Wolf"); spawn.rhino = Prefab ("Animals/Rhino");
		spawn.elephant = Prefab ("Animals/Elephant"); spawn.stag = Prefab ("Animals/Stag"); spawn.sheep = Prefab ("Animals/Sheep");
		spawn.goat = Prefab ("Animals/Goat"); spawn.Boar = Prefab ("Animals/Boar"); spawn.Cow = Prefab ("Animals/Cow");
		spawn.sabertooth = Prefab ("Animals/Sabertooth");
		spawn.attackBuffItem = Prefab ("Items/AttackBuffItem");
		spawn.stealthItem = Prefab ("Items/StealthItem");
		AnimalUnlockManger unlock = manager.AddComponent<AnimalUnlockManger> ();
		unlock.stag = stag;
		unlock.lion = setup.transform.Find ("Lion/Lion").gameObject;
		unlock.rhino = setup.transform.Find ("Rhino/Rhino").gameObject;
		unlock.lion.SetActive (false);
		unlock.rhino.SetActive (false);
		MateManager mates = manager.AddComponent<MateManager> ();
		GameObject hud = GameObject.Find ("Hud");
		mates.mateExperienceText = hud.transform.Find ("MateExperienceText").gameObject;
		mates.mateFindText = hud.transform.Find ("MateFindText").gameObject;
		mates.lockIcon = hud.transform.Find ("btn_Mate/MateLockIcon").gameObject;
		manager.AddComponent<SleepManager> ().sleepText = hud.transform.Find ("SleepText").gameObject;
		manager.SetActive (true);
		// The prompts' buttons act on the Manager's handlers.
		foreach (UiTarget t in UnityEngine.Object.FindObjectsOfType<UiTarget> ())
			if (t.target == null) t.target = manager;
	}

	static void Radar () {
		RadarNew radar = Obj ("Radar", null, "radar").AddComponent<RadarNew> ();
		radar.radarZoom = 1;
		radar.radarBG = new Texture ("radarBG");
		radar.blipPlayer = new Texture ("PlayerBlip");
		radar.blipFOV = new Texture ("arrowFOV"); // the view cone: RadarNew draws it for an "arrow" name
		radar.blipDeer = new Texture ("DeerBlip");
		radar.blipBear = new Texture ("BearBlip");
		radar.blipHare = new Texture ("HareBlip");
		radar.blipLion = new Texture ("LionBlip");
		radar.blipStag = new Texture ("StagBlip");
		radar.blipGoat = new Texture ("GoatBlip"); radar.blipBoar = new Texture ("BoarBlip"); radar.blipCow = new Texture ("CowBlip");
		radar.blipBuffalo = new Texture ("BuffaloBlip"); radar.blipFox = new Texture ("FoxBlip"); radar.blipZebra = new Texture ("ZebraBlip");
		radar.blipSabertooth = new Texture ("SabertoothBlip"); radar.blipWolf = new Texture ("WolfBlip");
		radar.blipElephant = new Texture ("ElephantBlip"); radar.blipSheep = new Texture ("SheepBlip"); radar.blipRhino = new Texture ("RhinoBlip");
	}

	static void Hud () {
		GameObject hud = Obj ("Hud", null, "Hud");
		GameObject bars = Obj ("HealthBarPanel", hud, "HealthBarPanel", typeof (CanvasGroup));
		Img ("HealthBar", bars, "HealthBar");
		Img ("EnergyBar", bars, "EnergyBar");
		Img ("HungerBar", bars, "HungerBar");
		Img ("ExperienceBar", bars, "ExperienceBar").fillAmount = 0;
		Label ("ExperiencePercentage", bars, "ExperiencePercentage");
		GameObject healthPanel = Obj ("HealthPanel", hud);
		for (int i = 1; i <= 16; i++)
			Obj (i + "_bar", healthPanel);
		Label ("CoinsWon", Obj ("CoinsWonPanel", hud, "CoinsWonPanel", typeof (CanvasGroup)), "CoinsWon");
		Label ("XPWon", Obj ("XPWonPanel", hud, "XPWonPanel", typeof (CanvasGroup)), "XPWon");
		Obj ("RunToggle", hud, "RunToggle", typeof (Toggle));
		Obj ("BloodyScreen", hud, null, typeof (GUITexture));

		GameObject eat = Obj ("EatButtonPanel", hud, "EatButtonPanel", typeof (CanvasGroup));
		Button ("btn_Eat", eat, null);
		Img ("EatProgressBar", eat, "EatProgressBar");
		GameObject dig = Obj ("DigButtonPanel", hud, "DigButtonPanel", typeof (CanvasGroup));
		Button ("btn_Dig", dig, null);
		Img ("DigProgressBar", dig, "DigProgressBar");
		GameObject drink = Obj ("DrinkButtonPanel", hud, "DrinkButtonPanel", typeof (CanvasGroup));
		Button ("btn_Drink", drink, null);
		Img ("DrinkProgressBar", drink, "DrinkProgressBar");
		Button ("btn_Feed", Obj ("FeedButtonPanel", hud, "FeedButtonPanel", typeof (CanvasGroup)), null);
		Button ("btn_PlayerSpecific", Obj ("PlayerSpecificButtonPanel", hud, "PlayerSpecificButtonPanel", typeof (CanvasGroup)), null);
		GameObject defend = Obj ("DefendPanel", hud, "DefendPanel", typeof (CanvasGroup));
		defend.GetComponent<CanvasGroup> ().alpha = 0;
		Button ("btn_DefendFront", defend, null);
		Button ("btn_DefendLeft", defend, null);
		Button ("btn_DefendRight", defend, null);
		GameObject slider = Obj ("SpeedSlider", hud);
		Button ("AttackBtn", hud, null).AddComponent<HudMenuListener> ().slider = slider;
		Button ("btn_Stealth", hud, null);
		Button ("btn_Reset", hud, null);
		Button ("btn_Family", hud, null, typeof (OnClickHandlerScript));
		// HUD buttons that act by their own name (HudMenuListener).
		foreach (string b in new[] { "btnCamera", "Whip", "Up", "Down" })
			Button (b, hud, null).AddComponent<HudMenuListener> ().slider = slider;
		// The level clock (HudMenuListener by the name Thumb): GameManager.AddTime sends it "AddTime".
		Obj ("Thumb", hud, "Thumb").AddComponent<HudMenuListener> ().slider = slider;
		Label ("lbl_StealthCounter", hud, "lbl_StealthCounter");
		Label ("lbl_Time", Obj ("Timer", hud, "Timer", typeof (CanvasGroup)), "lbl_Time");
		Obj ("MateExperienceText", hud);
		Obj ("MateFindText", hud);
		// The mate and sleep buttons answer everywhere: away from the mate or the bed they tell why not.
		Obj ("MateLockIcon", Button ("btn_Mate", hud, null));
		Obj ("SleepText", hud);
		Button ("btn_Sleep", hud, null);

		// Tutorial hints: Tut0..Tut3 (move, attack, run, stealth) and TutDefend.
		GameObject tutorial = Obj ("TutorialHints", hud, "Tutorial");
		foreach (string step in new[] { "Tut0", "Tut1", "Tut2", "Tut3", "TutDefend" })
			Obj (step, tutorial);
		tutorial.AddComponent<TutorialScript> ();

		QuestPanel (hud);
	}

	static void QuestPanel (GameObject hud) {
		GameObject panel = Obj ("QuestPanel", hud, "QuestPanel", typeof (CanvasGroup));
		GameObject detail = Obj ("QuestDetail", hud, "QuestDescription", typeof (Animator), typeof (DestroyQuestDetailPanel), typeof (InstantiatePendingMenu), typeof (HideAnimation));
		QuestUIListener q = panel.AddComponent<QuestUIListener> ();
		q.questDetail = detail;
		q.image_1 = Quest ("image_1", panel); q.image_2 = Quest ("image_2", panel); q.image_3 = Quest ("image_3", panel);
		q.qdimage_1 = Quest ("qdimage_1", detail); q.qdimage_2 = Quest ("qdimage_2", detail); q.qdimage_3 = Quest ("qdimage_3", detail);
		q.lbl_1 = Label ("lbl_1", panel); q.lbl_2 = Label ("lbl_2", panel); q.lbl_3 = Label ("lbl_3", panel);
		q.qdlbl_1 = Label ("qdlbl_1", detail); q.qdlbl_2 = Label ("qdlbl_2", detail); q.qdlbl_3 = Label ("qdlbl_3", detail);
		q.lbl_reward = Label ("lbl_reward", panel); q.qdlbl_reward = Label ("qdlbl_reward", detail);
		q.panel_nextQuest = Obj ("panel_nextQuest", panel); q.qdpanel_nextQuest = Obj ("qdpanel_nextQuest", detail);
		q.lbl_nextQuest = Label ("lbl_nextQuest", panel); q.qdlbl_nextQuest = Label ("qdlbl_nextQuest", detail);
		q.lbl_questNumber = Label ("lbl_questNumber", panel); q.qdlbl_questNumber = Label ("qdlbl_questNumber", detail);
		q.lbl_specialQuest = Label ("lbl_specialQuest", panel); q.qdlbl_specialQuest = Label ("qdlbl_specialQuest", detail);
		q.panel_specialQuest = Group ("panel_specialQuest", panel); q.qdpanel_specialQuest = Group ("qdpanel_specialQuest", detail);
		Button ("btn_QuestOk", detail, detail);
	}

	static Image Quest (string name, GameObject parent) {
		Image image = Img (name, parent);
		image.gameObject.AddComponent<CanvasGroup> ();
		return image;
	}
}
