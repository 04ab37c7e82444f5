using UnityEngine;

/// <summary>
/// Keeps the one open sub-menu: on each game state it removes the open one and opens the menu the
/// state names, a prefab under Resources/uGUIMenus. States without a menu (play) leave none open.
/// </summary>
public class SubMenuManager : SingeltonBase<SubMenuManager> {

	GameObject currentMenu;

	public void SwitchMenu(GameManager.GameState state){
		if(currentMenu != null)
			Destroy(currentMenu);
		currentMenu = null;

		string menuName = GetMenuName(state);
		if(menuName != null)
			currentMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/" + menuName));
	}

	string GetMenuName(GameManager.GameState state){
		switch(state){
		case GameManager.GameState.MAINMENU:			return "MainMenu";
		case GameManager.GameState.PLAYERSELECTIONMENU:	return "PlayerSelectionMenu";
		case GameManager.GameState.EVOLVEMENU:			return "EvolveMenu";
		case GameManager.GameState.FAMILYMENU:			return "FamilyMenu";
		case GameManager.GameState.STORE:				return "StoreMenu";
		case GameManager.GameState.LOADING:				return "LoadingMenu";
		case GameManager.GameState.TUTORIAL:			return "Tutorial";
		case GameManager.GameState.ATTACKINSTRUCTIONS:	return "AttackInstruction";
		case GameManager.GameState.BUYMORESTEALTH:		return "BuyMoreStealth";
		case GameManager.GameState.LEVELEXIT:			return "LevelExit";
		case GameManager.GameState.LEVELSETTINGS:		return "LevelSettings";
		case GameManager.GameState.RATEUS:				return "RateUs";
		}
		return null;
	}
}
