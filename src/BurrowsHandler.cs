/*
 * Drives the shared dig UI for burrows. When the player enters a burrow's trigger after the
 * cooldown, the dig and player-specific panels appear and the progress bar fills. While DigHandler
 * reports digging, LateUpdate drains the bar. When the bar is empty, it hides the dig panel,
 * restarts the cooldown, stops the player's dig and shows a congratulations menu. The static
 * diggedBurrow, timeStamp and digInterval are shared by every burrow, so the cooldown is global
 * and only the last burrow entered updates the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BurrowsHandler : MonoBehaviour
{
	private DigHandler digHandler;
	private static GameObject diggedBurrow;
	public GameObject digBtn;
	private Image digProgressBar;
	private CanvasGroup digPanel;
	private CanvasGroup FishEatPanel;
	private static float timeStamp;
	private static float digInterval;
	private float digProgressRate;
	private bool isCongratulateMenu;

	void Start ()
	{
		digHandler = GameObject.FindWithTag ("Manager").GetComponent<DigHandler> ();
		digProgressBar = GameObject.FindWithTag ("DigProgressBar").GetComponent<Image> ();
		digPanel = GameObject.FindWithTag ("DigButtonPanel").GetComponent<CanvasGroup> ();
		// Every burrow's Start rewrites the shared timeStamp, so for the first 10 seconds no
		// burrow reacts to the player.
		timeStamp = Time.time;
		digPanel.alpha = 0.0f;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
		digInterval = 10;
		FishEatPanel = GameObject.FindWithTag ("PlayerSpecificButtonPanel").GetComponent<CanvasGroup> ();
		FishEatPanel.alpha = 0.0f;
		FishEatPanel.interactable = false;
		FishEatPanel.blocksRaycasts = false;
		// At 0.335 per second, a full bar empties in about 1 / 0.335 ≈ 3 seconds of held digging.
		digProgressRate = 0.335f;
		isCongratulateMenu = false;
	}

	void LateUpdate ()
	{
		// The bar and the panels are shared: only the burrow the player entered last drives them.
		if (diggedBurrow != gameObject)
			return;
		if (digHandler.getDigStatus()) {
			//digging progress
			if (digProgressBar.fillAmount > 0.0f) {
				digProgressBar.fillAmount -= Time.deltaTime * digProgressRate;
			} else if (digProgressBar.fillAmount <= 0.0f) {
				digPanel.interactable = false;
				digPanel.blocksRaycasts = false;
				digPanel.alpha = 0.0f;
				// Restarting the shared cooldown here stops every burrow from reopening the panel
				// for 10 seconds after a finished dig.
				timeStamp = Time.time;
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().setDigStatus (false);
				if (!isCongratulateMenu) {
					GameObject congratsMenu = (GameObject)Instantiate (Resources.Load ("uGUIMenus/CongratulationsMenu"));
					Destroy (congratsMenu, 5f);
					// The menu is destroyed after 5 seconds but the flag clears only after 8, so
					// this burrow shows no second congratulations menu within 8 seconds.
					Invoke("setIsCngratulateMenu", 8f);
					isCongratulateMenu = true;
				}
			}
		} else {
			//animated results
			if (digProgressBar.fillAmount < 1.0f && digProgressBar.fillAmount>0.0f) {
				digProgressBar.fillAmount = 1f;
			}
		}
	}

	void OnTriggerEnter (Collider collisionInfo)
	{
		if (collisionInfo.gameObject.CompareTag ("Player")) {
			// Entry counts only when more than 10 seconds have passed since the shared timeStamp
			// was last set; otherwise nothing happens and diggedBurrow keeps the earlier burrow.
			if (Time.time > timeStamp + digInterval) {
				diggedBurrow = gameObject;
				digPanel.alpha = 1.0f;
				digPanel.interactable = true;
				digPanel.blocksRaycasts = true;
				digProgressBar.fillAmount = 1f;
				Constants.isDiggingDone = true;
				FishEatPanel.alpha = 1f;
				FishEatPanel.interactable = true;
				FishEatPanel.blocksRaycasts = true;
			}
		}
	}

	/// <summary>
	/// The player leaving hides both panels.
	/// </summary>
	void OnTriggerExit (Collider collisionInfo)
	{
		if (!collisionInfo.gameObject.CompareTag ("Player"))
			return;
		digPanel.alpha = 0.0f;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
		FishEatPanel.alpha = 0f;
		FishEatPanel.interactable = false;
		FishEatPanel.blocksRaycasts = false;
	}

	void setIsCngratulateMenu(){
		isCongratulateMenu = false;
	}
}
