using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the drink prompt when the player enters this pool's trigger and drains its bar while
/// drinking is active.
/// </summary>
public class PoolHandler : MonoBehaviour {
	private DrinkHandler drinkHandler;
	private static GameObject activePool;
	public GameObject digBtn;
	private Image drinkProgressBar;
	private CanvasGroup drinkPanel;
	
	/// <summary>
	/// Static, so every pool shares one cooldown: drinking at one pool blocks the prompt at all
	/// pools for drinkInterval seconds.
	/// </summary>
	private static float timeStamp;
	private static float drinkInterval;
	private float drinkProgressRate;
	
	void Start () {
		drinkHandler = GameObject.FindWithTag ("Manager").GetComponent<DrinkHandler>();
		
		drinkProgressBar = GameObject.FindWithTag ("DrinkProgressBar").GetComponent<Image>();
		drinkPanel = GameObject.FindWithTag ("DrinkButtonPanel").GetComponent<CanvasGroup>();
		timeStamp = Time.time;
		drinkPanel.alpha = 0;
		drinkPanel.interactable = false;
		drinkPanel.blocksRaycasts = false;
		drinkInterval = 10f;
		drinkProgressRate = 0.0135f;
	}
	
	void LateUpdate() {
		// The bar and the panel are shared: only the pool the player entered last drives them.
		if (activePool != gameObject)
			return;
		if (drinkHandler.getDigStatus ()) {
			
			if(drinkProgressBar.fillAmount > 0){
				// At 0.0135 per second a full bar empties in about 74 seconds.
				drinkProgressBar.fillAmount -= (Time.deltaTime * drinkProgressRate);
			}
			else if (drinkProgressBar.fillAmount <= 0) {
				drinkPanel.interactable = false;
				// Restarting the shared cooldown on every frame the bar sits at zero means the 10
				// second wait counts from when drinking stops.
				timeStamp = Time.time;
			}
		}
		
		else {
			// Only a partly drained bar is refilled; an empty bar stays at zero until the next
			// trigger entry sets it to 1.
			if(drinkProgressBar.fillAmount < 1 && drinkProgressBar.fillAmount > 0) {
				drinkProgressBar.fillAmount = 1;
			}
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo) {
		// Entry is ignored until 10 seconds after the last time stamp.
		if(collisionInfo.gameObject.CompareTag("Player") && Time.time > timeStamp + drinkInterval){
			activePool = gameObject;
			drinkPanel.alpha = 1;
			drinkPanel.interactable = true;
			drinkPanel.blocksRaycasts = true;
			drinkProgressBar.fillAmount = 1;
			Constants.isDiggingDone = true;
		}
	}
	
	void OnTriggerExit(Collider collisionInfo) {
		// Only the player leaving the trigger hides the panel.
		if(!collisionInfo.gameObject.CompareTag("Player"))
			return;
		drinkPanel.alpha = 0;
		drinkPanel.interactable = false;
		drinkPanel.blocksRaycasts = false;
	}
}
