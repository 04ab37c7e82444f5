using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one small prey animal (Rat, Hare or Sheep, read from the GameObject name) through
/// wandering, running from the player, dying and being eaten. Prey never fights back; the hits it
/// takes come from HealthManager's Type3 branch.
/// </summary>
public class Type3NPCAnimalController : MonoBehaviour {

	private HealthManager healthManager;
	private EventHandler hud;
	private PreyBO toSpawnObject;

	private Animator animalAnim;
	private Rigidbody animalRigidbody;
	private GameObject player;
	private GameObject animalObject;
	private Transform animalTransform;
	private Slider healthBar;
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;

	private Vector3 moveDirection;
	private Quaternion rot;
	private Vector3 rotationY;

	private float visibleRange;
	private float detectionRange;
	private float eatRange;
	private float destroyRange;
	private float casualWalkSpeed;
	private float walkTurnSpeed;
	private float runAwayTurnSpeed;

	private bool isStop;
	private bool noInvoke;
	private bool isDead;
	private bool isEaten;

	private string removeString;

	void Start () {
		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();
		hud = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();

		animalObject = gameObject;
		animalTransform = transform;
		removeString = "(Clone)";
		animalAnim = GetComponent<Animator> ();
		animalRigidbody = GetComponent<Rigidbody> ();
		player = GameObject.FindWithTag ("Player");
		healthBar = GetComponentInChildren<Slider> ();
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image> ();
		animalAnim.SetBool ("IsIdle", true);

		visibleRange = 100f;
		detectionRange = 15f;
		// PlayerController eats a Type3 body only within 5 units, so the body is finished there too.
		eatRange = 5f;
		destroyRange = 23f;
		casualWalkSpeed = 0.5f;
		walkTurnSpeed = 0.15f;
		runAwayTurnSpeed = 5f;

		isStop = false;
		noInvoke = false;
		isDead = false;
		isEaten = false;
		rotationY.Set (0f, 1f, 0f);
	}

	void FixedUpdate () {
		if (!isDead) {
			if (Vector3.Distance (player.transform.position, animalTransform.position) < visibleRange) {
				// A wounded animal heals slowly while the player is near.
				if (healthBar.value < 1f) {
					healthManager.regenerateHealth (animalObject, 1);
				}

				// In stealth, or beyond the detection range, the animal wanders; otherwise it runs.
				if (!Variables.isStealth && Vector3.Distance (player.transform.position, animalTransform.position) < detectionRange) {
					escapePlayer ();
				} else if (!isStop) {
					casualWalk ();
				}
			} else if (!animalAnim.GetBool ("IsIdle")) {
				idleAnimation ();
			}
		} else {
			layDead ();
		}
	}

	void layDead () {
		// A body left behind beyond destroyRange, or drained through the eat bar within eatRange,
		// is finished once.
		if (Vector3.Distance (animalTransform.position, player.transform.position) > destroyRange && !isEaten) {
			dissolveBody ();
		}

		if (Vector3.Distance (animalTransform.position, player.transform.position) < eatRange && eatProgressBar.fillAmount <= 0 && !isEaten) {
			dissolveBody ();
		}
	}

	//EAT BAR ACTIVATING
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Player") && isDead) {
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatButtonPanel.alpha = 1f;
			eatProgressBar.fillAmount = 1f;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.CompareTag ("Player") && isDead) {
			eatButtonPanel.interactable = false;
			eatButtonPanel.blocksRaycasts = false;
			eatButtonPanel.alpha = 0f;
		}
	}

	// Sent by the death animation: a body that falls next to the player offers itself at once.
	void showEatBar () {
		if (Vector3.Distance (player.transform.position, animalTransform.position) < eatRange) {
			eatButtonPanel.alpha = 1f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatProgressBar.fillAmount = 1f;
			Invoke ("hideEatBar", 5f);
		}
	}

	void hideEatBar () {
		eatButtonPanel.alpha = 0f;
		eatButtonPanel.interactable = false;
		eatButtonPanel.blocksRaycasts = false;
	}

	void escapePlayer () {
		moveDirection = animalTransform.position - player.transform.position;
		// The height difference is flattened so that the turn stays around the Y axis.
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);
		if (moveDirection != Vector3.zero) {
			rot = Quaternion.LookRotation (moveDirection);
			animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
		}

		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		animalAnim.SetFloat ("Speed", 1f);
		animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * runAwaySpeed () * Time.fixedDeltaTime);
	}

	/// <summary>
	/// The flee speeds grow with the player's level; ExperienceManager keeps them in Constants.
	/// Names with no match keep a zero speed.
	/// </summary>
	float runAwaySpeed () {
		if (animalObject.name.Contains ("Rat")) {
			return Constants.updatedRatSpeed;
		} else if (animalObject.name.Contains ("Hare")) {
			return Constants.updatedHareSpeed;
		} else if (animalObject.name.Contains ("Sheep")) {
			return Constants.updatedSheepSpeed;
		}
		return 0f;
	}

	void casualWalk () {
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		animalAnim.SetFloat ("Speed", 0f);
		animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * casualWalkSpeed * Time.fixedDeltaTime);
		// A small constant yaw on every step makes the wandering path curve.
		animalRigidbody.MoveRotation (animalTransform.rotation * Quaternion.Euler (rotationY.normalized * walkTurnSpeed));

		// One pending timer at a time: 4 seconds of walking, then 3 to 5 seconds of idle.
		if (!noInvoke) {
			Invoke ("stopToIdle", 4f);
			noInvoke = true;
		}
	}

	void stopToIdle () {
		isStop = true;
		noInvoke = false;
		idleAnimation ();
		Invoke ("idleToWalk", 3 + Random.Range (0, 3));
	}

	void idleToWalk () {
		locomotionAnimation ();
		animalAnim.SetFloat ("Speed", 0f);
		isStop = false;
	}

	void idleAnimation () {
		animalAnim.SetBool ("IsIdle", true);
		animalAnim.SetBool ("IsLocomotion", false);
	}

	void locomotionAnimation () {
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetBool ("IsIdle", false);
	}

	void deathAnimation () {
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	public bool getDeathStatus () {
		return isDead;
	}

	public void bodyBeingEaten () {
		// Hunger is gained on each call until the body is marked eaten.
		if (!isEaten) {
			hud.hungerGain (0.4f);
		}
	}

	/// <summary>
	/// attackFrom 0 is the player and 1 a support animal, as HealthManager.reduceHealth takes them.
	/// </summary>
	public void getHit (int attackFrom, int supportChildID) {
		healthManager.reduceHealth (animalObject, attackFrom, supportChildID);

		// Below 2% health counts as dead, as for the other animals.
		if (healthBar.value < 0.02f) {
			death ();
		}
	}

	void death () {
		// Rewards, the quest update and the respawn record happen once.
		if (!isDead) {
			if (!UserPrefs.didKill) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay:Kill" + gameObject.name);
				UserPrefs.didKill = true;
				UserPrefs.Save ();
			}
			isDead = true;

			hud.SetExtraScore ("+" + 25 + "$");
			UserPrefs.totalCoins += 25;

			// "(Clone)" is stripped so that respawned copies match the names below.
			int index = animalObject.name.IndexOf (removeString);
			string killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove (index, removeString.Length);

			// The ids are SpawnManager's: hare 10, sheep 15; 11, its empty slot, leaves rats to
			// the burrows.
			int exp = 0;
			toSpawnObject = new PreyBO ();
			if (killedPrey.Contains ("Rat")) {
				toSpawnObject.animalID = 11;
				exp = 4;
			} else if (killedPrey.Contains ("Hare")) {
				toSpawnObject.animalID = 10;
				exp = 6;
			} else if (killedPrey.Contains ("Sheep")) {
				toSpawnObject.animalID = 15;
				exp = 8;
			}
			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (exp);
			hud.SetExtraXP ("+" + exp + "XP");

			toSpawnObject.animalPosition = animalTransform.position;
			toSpawnObject.animalRotation = animalTransform.rotation;
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);

			healthManager.hideHealthBar (animalTransform);
			// The bar starts full on death, so layDead waits until the player drains it.
			eatProgressBar.fillAmount = 1;
			deathAnimation ();
			// Disabling the body collider stops further hits; the trigger for the eat bar stays.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			GameObject.FindGameObjectWithTag ("Manager").GetComponent<QuestManager> ().updateQuest (animalObject.name);
			healthManager.killenemy (animalObject);
		}
	}

	//eat complete
	void dissolveBody () {
		if (!isEaten) {
			hud.SetExtraScore ("+" + 5 + "$");
			UserPrefs.totalCoins += 5;

			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (2);
			hud.SetExtraXP ("+" + 2 + "XP");
			isEaten = true;
			// The bar is refilled shortly afterwards, so the next body does not read as eaten.
			Invoke ("resetEatProgressBar", 0.3f);
		}
	}

	void resetEatProgressBar () {
		eatProgressBar.fillAmount = 1;
	}
}
