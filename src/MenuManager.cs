using UnityEngine;

/// <summary>
/// The menu flow: the main menu, then the animal selection, then play. Also tells the open menus
/// when a purchase has changed the coins.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager> {

	GameManager.GameState[] menus = { GameManager.GameState.MAINMENU, GameManager.GameState.PLAYERSELECTIONMENU };
	int currentMenu;
	string playScene = "Goat Sim Env_01";

	// Coming from the launch or from play, the main menu opens; a menu state just set (evolve, store,
	// selection) stays.
	public void StartMenu(){
		GameManager.GameState state = SingeltonBase<GameManager>.Instance.GetCurrentGameState();
		int index = System.Array.IndexOf(menus, state);
		if(index < 0 && state != GameManager.GameState.EVOLVEMENU && state != GameManager.GameState.STORE){
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.MAINMENU);
		}
		currentMenu = Mathf.Max(index, 0);
	}

	public void SwitchNextMenu(){
		if(currentMenu + 1 < menus.Length){
			currentMenu++;
			SingeltonBase<GameManager>.Instance.ChangeState(menus[currentMenu]);
			if(menus[currentMenu] == GameManager.GameState.PLAYERSELECTIONMENU)
				GameObject.Find("PlayerSelectionScript").GetComponent<MenuIbexManager>().EnableSlectionScript();
		}
		else{
			// The chosen animal is saved, as the play scene reloads the prefs.
			UserPrefs.Save();
			// The loading screen shows while the play scene loads.
			SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LOADING);
			Invoke("LoadPlayScene", 1f);
		}
	}

	public void SwitchPreviousMenu(){
		currentMenu--;
		SingeltonBase<GameManager>.Instance.ChangeState(menus[currentMenu]);
	}

	void LoadPlayScene(){
		Application.LoadLevel(playScene);
	}

	public void PurchaseProductResult(string package, bool result){
		GameObject storeMenu = GameObject.FindWithTag("StoreMenu");
		if(storeMenu != null)
			storeMenu.GetComponentInChildren<StoreMenuListener>().Unlock(package);

		GameObject evolveMenu = GameObject.FindWithTag("EvolveMenu");
		if(evolveMenu != null)
			evolveMenu.GetComponentInChildren<EvolveMenuListener>().UpdateCoins();

		GameObject selectionMenu = GameObject.FindWithTag("PlayerSelectionMenu");
		if(selectionMenu != null)
			selectionMenu.GetComponentInChildren<PlayerSelectionListener>().UpdateCoins();
	}
}
