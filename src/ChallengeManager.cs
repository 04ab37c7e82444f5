/*
 * Singleton that runs one challenge at a time: startLocationChallenge logs a start event, shows
 * and starts the timer, points the hint arrow at the area and hides all areas; ChallengeComplete
 * and ChallengeFailed log their outcome, hide and stop the timer, restore the areas, hide the
 * arrow and clear Variables.challengeStarted so another area can trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeManager : SingletonForScripts<ChallengeManager>
{
	public GameObject challengeAreas;

	private List<int>[] challengeList;
	private int selectedChallenge;	


	// Use this for initialization
	void Start ()
	{
		UserPrefs.Load ();
	}

	/// <summary>
	/// Called from ChallengeAreasController after it sets Variables.challengeStarted; each
	/// FindWithTag needs its tagged object present in the scene.
	/// </summary>
	public void startLocationChallenge(int areaID){
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "MainEnv", "Challenge", "Challenge#1", 0);

		GameObject.FindWithTag("Timer").GetComponent<CanvasGroup>().alpha = 1;
		GameObject.FindWithTag("Manager").GetComponent<EventHandler>().SetChallengeTimer();			
		GameObject.FindWithTag("AlignedArrow").GetComponent<ArrowController>().EnableHintArrow(areaID);

		hideChallenges ();
	}

	/// <summary>
	/// Deactivating the parent also deactivates every child area's trigger while a challenge runs.
	/// </summary>
	void hideChallenges()
	{
		challengeAreas.SetActive (false);
	}

	void showChallenges()
	{
		challengeAreas.SetActive (true);
	}
		
	public void ChallengeComplete()
	{
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "MainEnv", "Challenge", "Challenge#1", 0);

		GameObject.FindWithTag ("Timer").GetComponent<CanvasGroup>().alpha = 0;
		GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().StopTimer ();

		showChallenges ();

		GameObject.FindWithTag ("AlignedArrow").GetComponent<ArrowController>().HideArrow();

		Variables.challengeStarted = false;
	}

	public void ChallengeFailed()
	{
		SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "MainEnv", "Challenge", "Challenge#1", 0);

		GameObject.FindWithTag ("Timer").GetComponent<CanvasGroup>().alpha = 0;
		GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().StopTimer ();

		showChallenges ();

		GameObject.FindWithTag ("AlignedArrow").GetComponent<ArrowController>().HideArrow();

		Variables.challengeStarted = false;
	}
		
}
