/*
 * The challenge offer shown as a level starts: it states the level's time limit less 20 seconds,
 * and each of its buttons removes the offer and returns to play, with accepting also cutting the
 * time and setting Constants.ChallengeState.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotorialListener : MonoBehaviour {

	public Text challengeText;

	void Start () {

		// timePerLevel is indexed [episode - 1, level - 1], so episode 1, level 1 reads 160 and
		// the text offers 140 seconds.
		string  timelimit = (Constants.timePerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] - 20).ToString ();
		challengeText.GetComponent<Text>().text = "Complete this levele in "+timelimit+" seconds without any fault to earn bonus points.";

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The name of the object carrying this script decides which button was pressed.
	/// </summary>
	void OnClick(){
		if (name.Equals ("CloseBtn")) {
			DestroyObject (GameObject.FindGameObjectWithTag ("Tutorial"));

			Resources.UnloadUnusedAssets ();
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;

		} else if (name.Equals ("AcceptBtn")) {

			// Takes off the same 20 seconds that the offer's text subtracts.
			SingeltonBase<GameManager>.Instance.AddTime(-20);
            
           Constants.ChallengeState = true;

			DestroyObject (GameObject.FindGameObjectWithTag ("Tutorial"));

			Resources.UnloadUnusedAssets ();
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

		} else if (name.Equals ("RejectBtn")) {
			DestroyObject (GameObject.FindGameObjectWithTag ("Tutorial"));

			Resources.UnloadUnusedAssets ();
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);

			
			Constants.ChallengeState = false;
		}

	}
}
