/*
 * Handles the feed button that mates the player with a support animal. If one support slot is
 * already set, the other slot is filled and given its fed flag and a family counter of 1; if
 * neither is set, slot 1 is used. The code then shows a congratulations menu, passes the filled
 * slot to the player's PlayerPosition and PlayerController, and saves the preferences.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FeedButtonController : MonoBehaviour
{
	
	private GameObject player;
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void onFeedBtnClick ()
	{
		// temp holds the slot just filled, 1 or 2. Example: with supportAnimal1 already true, slot
		// 2 is filled, temp becomes 2, and the trigger on SupportPlayer1 is hidden and disabled.
		int temp = 0;
		// If both slots are already set, this first branch still runs and fills slot 2 again.
		if (UserPrefs.supportAnimal1) 
		{//support animal 1
			UserPrefs.supportAnimal2 = true;
			UserPrefs.isSupport2Feeded = true;
			temp = 2;
			UserPrefs.Family2Counter = 1;
			GameObject.FindGameObjectWithTag ("SupportPlayer1").GetComponent<FeedButtonTrigger> ().hidePanel ();
			GameObject.FindGameObjectWithTag ("SupportPlayer1").GetComponent<FeedButtonTrigger> ().enabled = false;
		} 
		else if (UserPrefs.supportAnimal2) 
		{//support animal2
			UserPrefs.supportAnimal1 = true;
			UserPrefs.isSupport1Feeded = true;
			temp = 1;
			UserPrefs.Family1Counter = 1;
			GameObject.FindGameObjectWithTag ("SupportPlayer2").GetComponent<FeedButtonTrigger> ().hidePanel ();
			GameObject.FindGameObjectWithTag ("SupportPlayer2").GetComponent<FeedButtonTrigger> ().enabled = false;
		} 
		else 
		{//bad caseelse we didnt support animal
			GameObject.FindGameObjectWithTag ("SupportPlayer1").GetComponent<FeedButtonTrigger> ().hidePanel ();
			GameObject.FindGameObjectWithTag ("SupportPlayer1").GetComponent<FeedButtonTrigger> ().enabled = false;
			UserPrefs.supportAnimal1 = true;
			UserPrefs.isSupport1Feeded = true;
			temp = 1;
			UserPrefs.Family1Counter = 1;
		}

		GameObject congratsMate = (GameObject)Instantiate (Resources.Load ("uGUIMenus/CongratulationsMate"));
		player.GetComponent<PlayerPosition> ().setMatedSupportPosition (temp);
		player.GetComponent<PlayerController> ().supportMatedAnimalCheck (temp);
		
		// Saving comes last so that it writes the slot flags and counters set above.
		UserPrefs.Save ();

	}
}
