using UnityEngine;

/// <summary>
/// The sleeping place. While the player is in its trigger, its prompt (the CanvasGroup under it)
/// shows and SleepManager.CanSleep is set. After a sleep the place rests for sleepInterval seconds.
/// </summary>
public class SleepController : MonoBehaviour {

	/// <summary>
	/// Time.time of the last sleep; PlayerController.SleepEffect writes it.
	/// </summary>
	public static float timeStamp;
	private SleepManager sleepManager;
	private CanvasGroup sleepPanel;
	private float sleepInterval;

	void Start () {
		sleepManager = GameObject.FindWithTag ("Manager").GetComponent<SleepManager> ();
		sleepPanel = GetComponentInChildren<CanvasGroup> ();
		sleepInterval = 10f;
		hidePanel ();
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Player") && Time.time > timeStamp + sleepInterval) {
			sleepManager.CanSleep = true;
			sleepPanel.alpha = 1;
			sleepPanel.interactable = true;
			sleepPanel.blocksRaycasts = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag ("Player")) {
			hidePanel ();
		}
	}

	public void hidePanel () {
		sleepManager.CanSleep = false;
		sleepPanel.alpha = 0;
		sleepPanel.interactable = false;
		sleepPanel.blocksRaycasts = false;
	}
}
