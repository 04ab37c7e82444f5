using UnityEngine;

/// <summary>
/// Acts on a clicked sub-menu object by its name: the main menu's buttons, the sound settings and
/// the pop-ups shown during play. A plain class, made by OnClickHandlerScript.
/// </summary>
public class SubMenusListener {

	string menuScene = "MainMenu";

	public void myOnClick(GameObject obj){
		GameManager gameManager = SingeltonBase<GameManager>.Instance;

		switch(obj.name){
		// Main menu
		case "btn_Play":
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
			break;
		case "btn_Evolve":
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EVOLVEMENU);
			break;
		case "btn_Store":
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
			break;

		// Sound settings
		case "btn_SoundOff":
			gameManager.ChangeState(GameManager.SoundState.MUTESOUND);
			break;
		case "btn_SoundOn":
			gameManager.ChangeState(GameManager.SoundState.UNMUTESOUND);
			break;
		case "btn_MusicOff":
			gameManager.ChangeState(GameManager.SoundState.MUTEMUSIC);
			break;
		case "btn_MusicOn":
			gameManager.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
			break;

		// Pop-ups during play: the animal unlock menu, rate us, instructions, settings, leaving the level
		case "btn_Family":
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.FAMILYMENU);
			break;
		case "btn_RateUs":
			UserPrefs.isRatesUS = true;
			UserPrefs.Save();
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			break;
		case "btn_Close":
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			break;
		case "btn_Yes":
			Variables.isPaused = false;
			Time.timeScale = 1;
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
			Application.LoadLevel(menuScene);
			break;
		case "btn_No":
			Variables.isPaused = false;
			Time.timeScale = 1;
			gameManager.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			break;
		}
	}
}
