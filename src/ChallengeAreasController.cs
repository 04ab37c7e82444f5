/*
 * Marks one challenge zone: it takes its index from its object name, bobs vertically each frame,
 * and starts that challenge when the player enters.
 */
using UnityEngine;

public class ChallengeAreasController : MonoBehaviour {

	private Transform challengeTransform;
	private float translationFactor;
	private float oscillationAmplitude;
	private int areaID;
	private int totalAreas = 7;

	// Use this for initialization
	void Awake () {
		challengeTransform = transform;

		oscillationAmplitude = 0.001f;
		translationFactor = 2;

		// Names ChallengeArea1 to ChallengeArea7 give IDs 0 to 6; an unmatched name leaves areaID
		// at 0.
		for (int i = 0; i < totalAreas; i++)
		{
			string areaName = "ChallengeArea" + (i + 1);

			if(gameObject.name.Equals(areaName))
			{
				areaID = i;
				break;
			}
		}
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		challengeTransform.Translate(0, oscillationAmplitude * Mathf.Cos(Time.time * translationFactor), 0);	
	}

	void OnTriggerEnter(Collider obj)
	{
		if (obj.CompareTag("Player")){
			// The shared flag blocks a second start until ChallengeManager clears it.
			if (!Variables.challengeStarted) {
				Variables.challengeStarted = true;
				Object.Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
				Variables.areaID = areaID;
				SingletonForScripts<ChallengeManager>.Instance.startLocationChallenge (areaID);
			}
		}
	}
}
