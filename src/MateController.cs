using UnityEngine;

/// <summary>
/// The mate, which waits in the world from experience level 5. While the player is in its trigger,
/// its prompt (the CanvasGroup under it) shows and MateManager.CanMate is set; below level 5 the
/// mate button explains why not instead.
/// </summary>
public class MateController : MonoBehaviour {

	private MateManager mateManager;
	private CanvasGroup matePanel;

	void Start () {
		mateManager = GameObject.FindWithTag ("Manager").GetComponent<MateManager> ();
		matePanel = GetComponentInChildren<CanvasGroup> ();
		hidePanel ();
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Player") && ExperienceManager.currentExpLevel >= 5) {
			mateManager.CanMate = true;
			matePanel.alpha = 1;
			matePanel.interactable = true;
			matePanel.blocksRaycasts = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			hidePanel ();
		}
	}

	public void hidePanel () {
		mateManager.CanMate = false;
		matePanel.alpha = 0;
		matePanel.interactable = false;
		matePanel.blocksRaycasts = false;
	}
}
