/*
 * Builds in code the objects the boot scene starts with and the menu and effect prefabs that the
 * game's scripts load by Resources path. BuildBoot puts all the manager singletons on one
 * GameManager object and fills SoundManager's clip arrays. It then adds the selection camera, the
 * three menu animals with their spots, and the selection scripts. RegisterPrefabs only maps each
 * path to a builder method; Host builds a prefab the first time a script loads its path and
 * returns the cached one after that. Each builder returns a root whose buttons carry the listener
 * script that handles them, and sets the fields those listeners read.
 */
using UnityEngine;
using UnityEngine.UI;

// The boot scene and the prefabs under Resources that the scripts read after loading them.
public static partial class Scenes {
	/// <summary>Sprite names the scripts ask ReferenceScript for.</summary>
	static readonly string[] spriteNames = {
		"bar-fill", "bar-filled", "disable", "name_Ibex1", "name_Ibex2", "name_Ibex3",
		"deer", "goat", "stag", "boar", "cow", "buffalo", "fox", "bear", "zebra", "lion", "sabertooth",
		"wolf", "elephant", "sheep", "Rhino"
	};

	/// <summary>
	/// Makes one Sprite per entry of spriteNames, in the same order, so an index into r.sprites
	/// matches the name's place in the list: 0 is bar-fill and 6 is deer.
	/// </summary>
	static void Referrer () {
		ReferenceScript r = Obj ("Referrer", null, "Referrer").AddComponent<ReferenceScript> ();
		r.sprites = System.Array.ConvertAll (spriteNames, n => new Sprite (n));
	}

	static void BuildBoot () {
		// The singletons GameManager and SwitchScene reach, on one object kept across loads.
		GameObject game = Obj ("GameManager", null, null, typeof (GameManager), typeof (MenuManager), typeof (SubMenuManager),
			typeof (SoundManager), typeof (GAManager), typeof (AdsManager), typeof (StoreManager));
		// One clip per sound state, named after it; one per prey index (the animals' controllers play
		// them by index), named after that; and the music.
		SoundManager sound = game.GetComponent<SoundManager> ();
		// The loop takes its length from SoundManager's own array, and entry i is named after
		// SoundState value i. If the array were longer than the enum, an entry past the last state
		// would be named by its bare number, because an enum cast of an undefined value prints
		// that way.
		for (int i = 0; i < sound.sounds.Length; i++)
			sound.sounds[i] = new AudioClip (((GameManager.SoundState)i).ToString ());
		for (int i = 0; i < sound.preySounds.Length; i++)
			sound.preySounds[i] = new AudioClip ("PreySound" + i);
		sound.music = new AudioClip ("Music");
		Obj ("SwitchScene", null, null, typeof (SwitchScene));
		Referrer ();
		// The camera looks across the animals' line-up (-x), so a tap on one of them hits it.
		At (Obj ("Main Camera", null, "MainCamera", typeof (Camera), typeof (LionSelectionCamera)), 340f, 111.65f, 771.7f)
			.transform.eulerAngles = new Vector3 (0, -90f, 0);
		// The animals on show in the selection (PlayerSelectionScript, MenuIbexManager, PlayerSelectionScriptNew).
		for (int i = 1; i <= 3; i++) {
			// The three animals stand in a row 3 units apart along z (Ibex1 at 771, Ibex2 at 774,
			// Ibex3 at 777), all at x 327, which is 13 units down -x from the camera at x 340.
			GameObject ibex = At (Obj ("Ibex" + i, null, "MenuIbex"), 327f, 111.6f, 768f + 3 * i);
			Sphere (ibex, 1f, false);
			Obj ("HighlightCircle", ibex, null, typeof (MeshRenderer));
		}
		// pos1 to pos3 lie at x 323, 326 and 329, all at y 112 and z 772.
		for (int i = 1; i <= 3; i++)
			At (Obj ("pos" + i), 320f + 3 * i, 112f, 772f);
		GameObject light = Obj ("PlayerSelectionLight");
		GameObject selection = Obj ("PlayerSelectionScript");
		// The object is switched off while the two scripts are added, because Host wakes a
		// component during AddComponent only on an active object. Awake and OnEnable of both
		// scripts therefore wait until SetActive(true) below, by which time playerSelectionLight
		// is set on each.
		selection.SetActive (false);
		selection.AddComponent<PlayerSelectionScript> ().playerSelectionLight = light;
		selection.AddComponent<MenuIbexManager> ().playerSelectionLight = light;
		selection.SetActive (true);
	}

	/// <summary>
	/// Stores builders only. Host.LoadPrefab runs a builder on the first load of its path, with
	/// asset mode on so its objects stay out of the scene, and caches the result. This must run
	/// before any script loads these paths, since an unregistered path loads as an empty object
	/// named after its last segment.
	/// </summary>
	static void RegisterPrefabs () {
		Host.AddPrefab ("uGUIMenus/MainMenu", MainMenu);
		Host.AddPrefab ("uGUIMenus/PlayerSelectionMenu", PlayerSelectionMenu);
		Host.AddPrefab ("uGUIMenus/EvolveMenu", EvolveMenu);
		Host.AddPrefab ("uGUIMenus/StoreMenu", StoreMenu);
		Host.AddPrefab ("uGUIMenus/Tutorial", TutorialPrompt);
		Host.AddPrefab ("uGUIMenus/BuyMoreStealth", BuyMoreStealth);
		Host.AddPrefab ("uGUIMenus/LevelExit", LevelExit);
		Host.AddPrefab ("uGUIMenus/LevelAnimalUnlock", LevelAnimalUnlock);
		Host.AddPrefab ("uGUIMenus/LoadingMenu", LoadingMenu);
		Host.AddPrefab ("uGUIMenus/FamilyMenu", FamilyMenu);
		Host.AddPrefab ("uGUIMenus/RateUs", RateUs);
		Host.AddPrefab ("uGUIMenus/LevelComplete", () => Obj ("LevelComplete", null, "LevelComplete", typeof (CanvasGroup), typeof (LevelCompleteFade)));
		Host.AddPrefab ("Effects/AttackBuffEffect", () => Obj ("AttackBuffEffect", null, "AttackBuff", typeof (AttackBuffEffectController)));
		Host.AddPrefab ("Effects/StealthEffectAlternative", () => Obj ("StealthEffectAlternative", null, null, typeof (StealthEffectController)));
		Host.AddPrefab ("Effects/StealthEffectAlternativeSupport", () => Obj ("StealthEffectAlternativeSupport", null, null, typeof (StealthEffectController)));
		RegisterPlayPrefabs ();
	}

	static GameObject MainMenu () {
		GameObject menu = Obj ("MainMenu");
		foreach (string b in new[] { "btn_Play", "btn_Evolve", "btn_Store", "btn_SoundOff", "btn_SoundOn", "btn_MusicOff", "btn_MusicOn" })
			Button (b, menu, null, typeof (OnClickHandlerScript));
		return menu;
	}

	static GameObject PlayerSelectionMenu () {
		GameObject menu = Obj ("PlayerSelectionMenu", null, "PlayerSelectionMenu", typeof (PlayerSelectionListener));
		Label ("lbl_CoinsSelectionMenu", menu, "lbl_CoinsSelectionMenu");
		Label ("lbl_WolfPrice", menu, "lbl_WolfPrice");
		Img ("WolfName", menu, "WolfName");
		Label ("lbl_WolfDescription", menu, "lbl_WolfDescription");
		Group ("lock", menu, "lock_SelectionMenu");
		Group ("SelectionBuyWarning", menu);
		GameObject attack = Obj ("AttackBarPanel", menu), health = Obj ("HealthBarPanel", menu);
		// Ten images per stat, WolfAttackbar_1 to WolfAttackbar_10 and the same for health,
		// numbered from 1, unlike the evolve menu's bars, which start at 0.
		for (int i = 1; i <= 10; i++) {
			Img ("WolfAttackbar_" + i, attack);
			Img ("WolfHealthbar_" + i, health);
		}
		// btn_Unlock is made here, directly under the menu, so the loop below finds it and adds
		// its listener in place rather than making a second btn_Unlock under BottomBar.
		Obj ("btn_Unlock", menu, null, typeof (CanvasGroup));
		// The bottom bar (Play, Back, Store) slides into place as the menu opens.
		GameObject bar = Obj ("BottomBar", menu, null, typeof (AnimationBottom));
		foreach (string b in new[] { "btn_Play", "btn_Back", "btn_Store", "btn_Unlock" }) {
			// Transform.Find matches only direct children of the menu for a one-part path.
			// btn_Play, btn_Back and btn_Store are not among them, so they are made under
			// BottomBar; only btn_Unlock is reused.
			GameObject go = menu.transform.Find (b) != null ? menu.transform.Find (b).gameObject : Obj (b, bar);
			go.AddComponent<PlayerSelectionListener> ();
		}
		GameObject arrows = Obj ("SelectionArrows", menu, null, typeof (PlayerSelectionScriptNew));
		Button ("next", arrows, arrows);
		Button ("prev", arrows, arrows);
		return menu;
	}

	static GameObject EvolveMenu () {
		GameObject menu = Obj ("EvolveMenu", null, "EvolveMenu");
		Label ("lbl_CoinsEvolveMenu", menu, "lbl_CoinsEvolveMenu");
		Label ("lbl_AttackPrice", menu, "lbl_AttackPrice");
		Label ("lbl_EnergyPrice", menu, "lbl_EnergyPrice");
		Label ("lbl_HealthPrice", menu, "lbl_HealthPrice");
		GameObject attack = Obj ("AttackBarPanel", menu), energy = Obj ("EnergyBarPanel", menu), health = Obj ("HealthBarPanel", menu);
		// Runs from 0 to 10 inclusive, giving eleven images per stat (Attackbar_0 to
		// Attackbar_10), one more than the selection menu's bars.
		for (int i = 0; i <= 10; i++) {
			Img ("Attackbar_" + i, attack);
			Img ("Energybar_" + i, energy);
			Img ("Healthbar_" + i, health);
		}
		foreach (string b in new[] { "btn_AttackPurchase", "btn_EnergyPurchase", "btn_HealthPurchase", "btn_Back", "btn_Store" })
			Button (b, menu, null, typeof (EvolveMenuListener));
		return menu;
	}

	static GameObject StoreMenu () {
		GameObject menu = Obj ("StoreMenu", null, "StoreMenu");
		Label ("lbl_CoinsStoreMenu", menu, "lbl_CoinsStoreMenu");
		Obj ("sprite_PurchaseAddRemove", menu, "sprite_PurchaseAddRemove");
		foreach (string b in new[] { "btn_Package1", "btn_Package2", "btn_Package3", "btn_Package4", "btn_Package5", "removAds", "btn_Back" })
			Button (b, menu, null, typeof (StoreMenuListener));
		return menu;
	}

	static GameObject TutorialPrompt () {
		GameObject menu = Obj ("Tutorial", null, "Tutorial");
		Text challenge = Label ("lbl_Challenge", menu);
		// Each of the three buttons gets its own TotorialListener, and all three point at the same
		// lbl_Challenge label.
		foreach (string b in new[] { "CloseBtn", "AcceptBtn", "RejectBtn" })
			Button (b, menu, null, typeof (TotorialListener)).GetComponent<TotorialListener> ().challengeText = challenge;
		return menu;
	}

	static GameObject BuyMoreStealth () {
		GameObject menu = Obj ("BuyMoreStealth", null, "BuyMoreStealth");
		Label ("lbl_StealthPrice", menu, "lbl_StealthPrice");
		Button ("btn_Buy", menu, null, typeof (StealthMenuListener));
		Button ("btn_Cancel", menu, null, typeof (StealthMenuListener));
		return menu;
	}

	static GameObject LevelExit () {
		GameObject menu = Obj ("LevelExit");
		Button ("btn_Yes", menu, null, typeof (OnClickHandlerScript));
		Button ("btn_No", menu, null, typeof (OnClickHandlerScript));
		return menu;
	}

	/// <summary>The unlock or challenge pop-up; it shakes once as it appears (PunchAnimation).</summary>
	static GameObject LevelAnimalUnlock () {
		GameObject menu = Obj ("LevelAnimalUnlock", null, "LevelAnimalUnlock", typeof (PunchAnimation));
		GameObject congrats = Obj ("sprite_Congrats", menu, null, typeof (Image));
		GameObject desc = Obj ("lbl_Desc", menu, "lbl_LevelAnimalUnlock", typeof (Text));
		// This script is added while the prefab is built in asset mode, so its Awake does not run
		// here. It runs on each instance Host clones from the prefab, after the two fields below
		// have been set.
		LevelAnimalUnlockScript s = Button ("btn_Ok", menu, null).AddComponent<LevelAnimalUnlockScript> ();
		s.img_Congrats = congrats;
		s.lbl_Desc = desc;
		return menu;
	}

	static GameObject LoadingMenu () {
		GameObject menu = Obj ("LoadingMenu", null, null, typeof (LoadingScreen));
		LoadingMenuAdLabel ad = menu.AddComponent<LoadingMenuAdLabel> ();
		ad.labelBG = Obj ("AdLabelBG", menu);
		ad.AdText = Label ("lbl_Ad", menu);
		return menu;
	}

	/// <summary>The animal unlock panels (Stag, Lion, Rhino), paged with Next and Back; the play scene's Manager makes an unlocked animal available.</summary>
	static GameObject FamilyMenu () {
		GameObject menu = Obj ("FamilyMenu");
		string[] animals = { "Stag", "Lion", "Rhino" };
		// Three parallel arrays indexed like animals (0 Stag, 1 Lion, 2 Rhino); the named Stag,
		// Lion and Rhino fields set below depend on that order.
		GameObject[] panels = new GameObject[animals.Length], unlocks = new GameObject[animals.Length], locks = new GameObject[animals.Length];
		for (int i = 0; i < animals.Length; i++) {
			panels[i] = Obj ("panel_" + animals[i], menu, null, typeof (CanvasGroup), typeof (Animator));
			panels[i].GetComponent<CanvasGroup> ().alpha = 0;
			Label ("lbl_" + animals[i] + "UnlockPrice", panels[i], "lbl_" + animals[i] + "UnlockPrice");
			unlocks[i] = Group ("panelUnlock" + animals[i], panels[i]).gameObject;
			locks[i] = Group ("lock" + animals[i], panels[i]).gameObject;
		}
		GameObject back = Button ("btn_Back", menu, null, typeof (CanvasGroup)), next = Button ("btn_Next", menu, null, typeof (CanvasGroup));
		CanvasGroup backGroup = back.GetComponent<CanvasGroup> ();
		// Only Back's group is changed here: it starts invisible, not interactable and letting
		// raycasts pass through.
		backGroup.alpha = 0; backGroup.interactable = false; backGroup.blocksRaycasts = false;
		// Back, Next and Unlock each get their own OptionsUnlockMenu, holding the same panel array
		// and the same button, unlock and lock references; btn_Close uses OnClickHandlerScript
		// instead.
		foreach (GameObject b in new[] { back, next, Button ("btn_Unlock", menu, null) }) {
			OptionsUnlockMenu o = b.AddComponent<OptionsUnlockMenu> ();
			o.animalPanels = panels;
			o.btn_Back = back;
			o.btn_Next = next;
			o.panelUnlockStag = unlocks[0]; o.panelUnlockLion = unlocks[1]; o.panelUnlockRhino = unlocks[2];
			o.lockStag = locks[0]; o.lockLion = locks[1]; o.lockRhino = locks[2];
		}
		Button ("btn_Close", menu, null, typeof (OnClickHandlerScript));
		return menu;
	}

	static GameObject RateUs () {
		GameObject menu = Obj ("RateUs");
		Button ("btn_RateUs", menu, null, typeof (OnClickHandlerScript));
		Button ("btn_Close", menu, null, typeof (OnClickHandlerScript));
		return menu;
	}
}
