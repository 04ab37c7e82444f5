using UnityEngine;

/// <summary>
/// The tutorial hints, children of this object: "Tut0" to "Tut3" are the steps UserPrefs.tutorialLevel
/// counts (move, attack, run, stealth) and "TutDefend" is the hint shown when an animal first
/// attacks. The callers raise tutorialLevel and then call NextTut; after the last step the tutorial
/// is done.
/// </summary>
public class TutorialScript : MonoBehaviour {

	public static TutorialScript instance;
	private float defendHintTime;

	void Awake () {
		instance = this;
		defendHintTime = 3f;
	}

	void Start () {
		showStep ();
	}

	public void NextTut () {
		showStep ();
	}

	/// <summary>
	/// The defend hint shows for defendHintTime seconds while the tutorial is not done.
	/// </summary>
	public void ShowDefend () {
		if (!UserPrefs.tutorialDone) {
			transform.FindChild ("TutDefend").gameObject.SetActive (true);
			Invoke ("hideDefend", defendHintTime);
		}
	}

	void hideDefend () {
		transform.FindChild ("TutDefend").gameObject.SetActive (false);
	}

	/// <summary>
	/// Hides every hint and shows the one for the current level. A level with no step left marks
	/// the tutorial done and saves it.
	/// </summary>
	void showStep () {
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
		if (UserPrefs.tutorialDone) {
			return;
		}
		Transform step = transform.FindChild ("Tut" + UserPrefs.tutorialLevel);
		if (step != null) {
			step.gameObject.SetActive (true);
		} else {
			UserPrefs.tutorialDone = true;
			UserPrefs.Save ();
		}
	}
}
