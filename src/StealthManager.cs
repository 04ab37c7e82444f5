using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Stealth charges (UserPrefs.stealthCounter) and the stealth itself: turning it on puts a stealth
/// effect on the player and on each support animal (StealthEffectController sets Variables.isStealth)
/// and ends them all after stealthTime seconds.
/// </summary>
public class StealthManager : MonoBehaviour {

	private List<GameObject> stealthEffects;
	private float stealthTime;

	void Start () {
		stealthEffects = new List<GameObject> ();
		stealthTime = 10f;
		displatytStealthLabelCount ();
	}

	public void turnStealthOn () {
		stealthEffects.Add ((GameObject)Instantiate (Resources.Load ("Effects/StealthEffectAlternative")));
		// Effects whose name holds "Support" find a support animal without one by themselves.
		if (UserPrefs.supportAnimal1) {
			stealthEffects.Add ((GameObject)Instantiate (Resources.Load ("Effects/StealthEffectAlternativeSupport")));
		}
		if (UserPrefs.supportAnimal2) {
			stealthEffects.Add ((GameObject)Instantiate (Resources.Load ("Effects/StealthEffectAlternativeSupport")));
		}
		Invoke ("turnStealthOff", stealthTime);
	}

	void turnStealthOff () {
		foreach (GameObject stealthEffect in stealthEffects) {
			stealthEffect.GetComponent<StealthEffectController> ().endStealth ();
		}
		stealthEffects.Clear ();
	}

	public void decrementStealthCount () {
		UserPrefs.stealthCounter--;
		UserPrefs.Save ();
	}

	public void incrementStealhCount () {
		UserPrefs.stealthCounter++;
		UserPrefs.Save ();
	}

	public void displatytStealthLabelCount () {
		GameObject.FindWithTag ("lbl_StealthCounter").GetComponent<Text> ().text = UserPrefs.stealthCounter.ToString ();
	}
}
