using UnityEngine;

/// <summary>
/// Sits on the player and brings the family's support animals to their places beside it
/// (SupportPosition1 and SupportPosition2, the objects SupportController follows).
/// </summary>
public class PlayerPosition : MonoBehaviour {

	// Family members from an earlier game join the player when the level starts.
	void Start () {
		if (UserPrefs.supportAnimal1) {
			setMatedSupportPosition (1);
		}
		if (UserPrefs.supportAnimal2) {
			setMatedSupportPosition (2);
		}
	}

	/// <summary>
	/// Puts support animal 1 or 2 at its support position, facing the player's way, and switches
	/// on its SupportController so that it follows and fights from now on.
	/// </summary>
	public void setMatedSupportPosition (int supportID) {
		GameObject supportAnimal = GameObject.FindWithTag ("SupportPlayer" + supportID);
		foreach (GameObject supportPosition in GameObject.FindGameObjectsWithTag ("SupportPosition")) {
			if (supportPosition.name.Equals ("SupportPosition" + supportID)) {
				supportAnimal.transform.position = supportPosition.transform.position;
			}
		}
		supportAnimal.transform.rotation = transform.rotation;
		supportAnimal.GetComponent<SupportController> ().enabled = true;
	}
}
