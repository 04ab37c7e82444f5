/*
 * Lets the player eat a carcass. Entering its trigger shows the shared eat button panel and
 * refills the eat progress bar. While the player eats, EventHandler drains that bar, and
 * bodyBeingEaten only sets the hunger refill rate. Once the bar reaches zero with the player
 * within eatRange, the carcass grants 6 experience, advances the Carrion quest and destroys
 * itself.
 */
using UnityEngine;

public class CarrionController : MonoBehaviour {
	
	ExperienceManager experienceManager;
	EventHandler eventHandler;
	GameObject player;
	Transform carrionTransform;
	CanvasGroup eatButtonPanel;
	UnityEngine.UI.Image eatProgressBar;
	float eatRange;
	bool isEaten;
	
	void Start () {
		experienceManager = GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ();
		eventHandler = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();
		player = GameObject.FindWithTag ("Player");
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup>();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<UnityEngine.UI.Image>();
		carrionTransform = transform;
		eatRange = 2;
		isEaten = false;
	}
	
	void Update () {
		layDead ();
	}
	
	void layDead () {
		// Checked every frame. The isEaten flag keeps the reward from being granted twice before
		// the destroyed object leaves the scene.
		if (Vector3.Distance (carrionTransform.position, player.transform.position) < eatRange 
			&& eatProgressBar.fillAmount <= 0
			&& !isEaten) {
			dissolveBody ();
		} 
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) 
		{
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1;
			// Restarting the bar at 1 keeps an earlier, already drained bar from consuming this
			// carcass as soon as the player arrives.
			eatProgressBar.fillAmount = 1;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) 
		{
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0;
		}
	}
	
	/// <summary>
	/// Passes a rate, not an amount: EventHandler refills hunger at 0.3 per second while eating.
	/// </summary>
	public void bodyBeingEaten () {
		if (!isEaten)
		eventHandler.hungerGain (0.3f);
	}
	
	void dissolveBody () {
		if (!isEaten) {
			isEaten = true;
			experienceManager.saveExp (6);
			QuestManager q= GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
			q.updateQuest("Carrion");
			Destroy (gameObject);
		}
	}
	
}
