using UnityEngine;

/// <summary>
/// Pauses play while the exit menu is open: the game's time stands still, and the challenge
/// countdown in EventHandler skips its ticks while Variables.isPaused is set.
/// </summary>
public class PauseResume : MonoBehaviour {

	public void pauseGame () {
		Variables.isPaused = true;
		Time.timeScale = 0;
	}
}
