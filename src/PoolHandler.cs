using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the drink prompt when the player enters this pool's trigger and drains its bar while
/// drinking is active.
/// </summary>
public class PoolHandler : MonoBehaviour {
	private DrinkHandler digHandler;
	private static GameObject diggedBurrow;
	public GameObject digBtn;
	private Image digProgressBar;
	private CanvasGroup digPanel;
	
	/// <summary>
	/// Static, so every pool shares one cooldown: drinking at one pool blocks the prompt at all
	/// pools for digInterval seconds.
	/// </summary>
	private static float timeStamp;
	private static float digInterval;
	private float digProgressRate;
	
	void Start () {
		digHandler = GameObject.FindWithTag ("Manager").GetComponent<DrinkHandler>();
		
		digProgressBar = GameObject.FindWithTag ("DrinkProgressBar").GetComponent<Image>();
		digPanel = GameObject.FindWithTag ("DrinkButtonPanel").GetComponent<CanvasGroup>();
		timeStamp = Time.time;
		digPanel.alpha = 0;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
		digInterval = 10f;
		digProgressRate = 0.0135f;
	}
	
	void LateUpdate() {
		// The bar and the panel are shared: only the pool the player entered last drives them.
		if (diggedBurrow != gameObject)
			return;
		if (digHandler.getDigStatus ()) {
			
			if(digProgressBar.fillAmount > 0){
				// At 0.0135 per second a full bar empties in about 74 seconds.
				digProgressBar.fillAmount -= (Time.deltaTime * digProgressRate);
			}
			else if (digProgressBar.fillAmount <= 0) {
				digPanel.interactable = false;
				// Restarting the shared cooldown on every frame the bar sits at zero means the 10
				// second wait counts from when drinking stops.
				timeStamp = Time.time;
			}
		}
		
		else {
			// Only a partly drained bar is refilled; an empty bar stays at zero until the next
			// trigger entry sets it to 1.
			if(digProgressBar.fillAmount < 1 && digProgressBar.fillAmount > 0) {
				digProgressBar.fillAmount = 1;
			}
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo) {
		// Entry is ignored until 10 seconds after the last time stamp.
		if(collisionInfo.gameObject.CompareTag("Player") && Time.time > timeStamp + digInterval){
			diggedBurrow = gameObject;
			digPanel.alpha = 1;
			digPanel.interactable = true;
			digPanel.blocksRaycasts = true;
			digProgressBar.fillAmount = 1;
			Constants.isDiggingDone = true;
		}
	}
	
	void OnTriggerExit(Collider collisionInfo) {
		// Only the player leaving the trigger hides the panel.
		if(!collisionInfo.gameObject.CompareTag("Player"))
			return;
		digPanel.alpha = 0;
		digPanel.interactable = false;
		digPanel.blocksRaycasts = false;
	}
}
