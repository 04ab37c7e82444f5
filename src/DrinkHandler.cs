/*
 * Mirrors the dig button for drinking. Pressing sets a static flag, starts the player's drink and
 * the splash sound, and releasing after a press clears the flag and stops the drink. The accessors
 * keep dig names but read and write the drink flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrinkHandler : MonoBehaviour {

	private static bool isPlayerDrink;

	void Awake(){
		isPlayerDrink = false;
	}

	public void OnDrinkDown ()
	{
		isPlayerDrink = true;
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().playerDrink ();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
	}

	public void OnDrinkUp ()
	{
		if (isPlayerDrink) {
			GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDrinkStatus (false);
			isPlayerDrink = false;
		}
	}

	public bool getDigStatus ()
	{
		return isPlayerDrink;
	}

	public void setDigStatus (bool drinkStatus)
	{
		isPlayerDrink = drinkStatus;
	}
}
