using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A predator (Lion or Bear, read from the GameObject name) that QuestManager spawns to guard a
/// carrion. It stays by the carrion, attacks the player who comes within guardRange of it and
/// returns when the player leaves. It is tagged Type1Animal, so it takes Type1 hits; once killed it
/// pays its reward, counts for the quest, is removed and comes back later as its species.
/// </summary>
public class MeatSnatchAnimalController : MonoBehaviour {

	private HealthManager healthManager;
	private PlayerController playerController;
	private EventHandler hud;
	private PreyBO toSpawnObject;

	private Animator animalAnim;
	private Rigidbody animalRigidbody;
	private GameObject player;
	private GameObject animalObject;
	private Transform animalTransform;
	private Slider healthBar;

	private Vector3 guardPosition;
	private Vector3 moveDirection;
	private Quaternion rot;

	private int attackCount;
	private float guardRange;
	private float attackRange;
	private float chaseSpeed;
	private float walkSpeed;
	private float turnSpeed;
	private float animalBaseAttack;

	private bool isDead;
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
		playerController = player.GetComponent<PlayerController> ();
		healthBar = GetComponentInChildren<Slider> ();
		animalAnim.SetBool ("IsIdle", true);

		// The carrion lies where the snatcher was spawned.
		guardPosition = animalTransform.position;
		guardRange = 12f;
		attackRange = 3f;
		chaseSpeed = 2f;
		walkSpeed = 1f;
		turnSpeed = 2f;

		// The same base attack as the Type1 animals in each mode.
		if (Constants.isType1Killable) {
			animalBaseAttack = 10f;
		} else {
			animalBaseAttack = 40f;
		}
		attackCount = 2;
		isDead = false;
	}

	void FixedUpdate () {
		if (!isDead) {
			// In stealth, or while the player keeps away from the carrion, the snatcher goes back
			// to it and waits.
			if (!Variables.isStealth && Vector3.Distance (player.transform.position, guardPosition) < guardRange) {
				moveDirection = player.transform.position - animalTransform.position;
				if (Vector3.Distance (player.transform.position, animalTransform.position) < attackRange) {
					attackPlayer ();
				} else {
					moveTo (chaseSpeed);
				}
			} else if (Vector3.Distance (guardPosition, animalTransform.position) > 1f) {
				moveDirection = guardPosition - animalTransform.position;
				moveTo (walkSpeed);
			} else if (!animalAnim.GetBool ("IsIdle")) {
				idleAnimation ();
			}
		}
	}

	void moveTo (float speed) {
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}
		lookAt ();
		animalAnim.SetFloat ("Speed", speed / chaseSpeed);
		animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * speed * Time.fixedDeltaTime);
	}

	void lookAt () {
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);
		if (moveDirection != Vector3.zero) {
			rot = Quaternion.LookRotation (moveDirection);
			animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * turnSpeed);
		}
	}

	void attackPlayer () {
		lookAt ();
		// As for the Type1 animals, the defend panel and the tutorial hint show when an attack
		// starts while the panel is hidden.
		if (GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().alpha == 0) {
			GameObject.FindWithTag ("Tutorial").GetComponent<TutorialScript> ().ShowDefend ();
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().alpha = 1;
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().interactable = true;
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().blocksRaycasts = true;
		}
		if (!animalAnim.GetBool ("IsAttack")) {
			attackAnimation ();
		}
	}

	/// <summary>
	/// Sent by the attack animation, as for the Type1 animals whose animations the snatchers use.
	/// </summary>
	public void deliverAttackType1 () {
		if (!isDead && !playerController.getDeathStatus () && Vector3.Distance (player.transform.position, animalTransform.position) < 8f) {
			hud.healthDecrease (animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + UserPrefs.questIterations * 5);
			playerController.setHitTime (Time.time);

			// The player's hit reaction plays on every third strike.
			if (attackCount > 0) {
				attackCount--;
			} else {
				attackCount = 2;
				playerController.getHit ();
			}
		}
	}

	void idleAnimation () {
		animalAnim.SetBool ("IsIdle", true);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsLocomotion", false);
	}

	void locomotionAnimation () {
		animalAnim.SetBool ("IsLocomotion", true);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
	}

	void attackAnimation () {
		animalAnim.SetBool ("IsAttack", true);
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
	}

	void deathAnimation () {
		animalAnim.SetBool ("IsLocomotion", false);
		animalAnim.SetBool ("IsIdle", false);
		animalAnim.SetBool ("IsAttack", false);
		animalAnim.SetBool ("IsDeath", true);
	}

	/// <summary>
	/// attackFrom 0 is the player and 1 a support animal (supportChildID 1 or 2).
	/// </summary>
	public void getHit (int attackFrom, int supportChildID) {
		healthManager.reduceHealth (animalObject, attackFrom, supportChildID);

		// Below 2% health counts as dead, as for the other animals.
		if (healthBar.value < 0.02f) {
			death ();
		}
	}

	void death () {
		if (!isDead) {
			if (!UserPrefs.didKill) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent ("GamePlay:Kill" + gameObject.name);
				UserPrefs.didKill = true;
				UserPrefs.Save ();
			}
			isDead = true;
			DefendPanelFunc ();

			hud.SetExtraScore ("+" + 75 + "$");
			UserPrefs.totalCoins += 75;

			// "(Clone)" is stripped; the experience and the respawn ids are those of the Type1 Lion
			// and Bear.
			int index = animalObject.name.IndexOf (removeString);
			string killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove (index, removeString.Length);
			int exp = 0;
			toSpawnObject = new PreyBO ();
			if (killedPrey.Equals ("Lion")) {
				toSpawnObject.animalID = 0;
				exp = 35;
			} else if (killedPrey.Equals ("Bear")) {
				toSpawnObject.animalID = 2;
				exp = 27;
			}
			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (exp);
			hud.SetExtraXP ("+" + exp + "XP");

			toSpawnObject.animalPosition = guardPosition;
			toSpawnObject.animalRotation = animalTransform.rotation;
			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);

			healthManager.hideHealthBar (animalTransform);
			deathAnimation ();
			// The body is not eaten (the carrion is); every collider goes so that the body is
			// neither hit nor picked up by the player's eat search again.
			foreach (Collider animalCollider in GetComponents<Collider> ()) {
				animalCollider.enabled = false;
			}
			GameObject.FindGameObjectWithTag ("Manager").GetComponent<QuestManager> ().updateQuest (animalObject.name);
			healthManager.killenemy (animalObject);
		}
	}

	public bool getDeathStatus () {
		return isDead;
	}

	void DefendPanelFunc () {
		if (GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().alpha == 1) {
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().alpha = 0;
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().interactable = false;
			GameObject.FindWithTag ("DefendPanel").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		}
		Variables.animalsReady = false;
	}
}
