/*
 * Drives one NPC animal that chases, attacks, flees from or wanders away from the player, and
 * keeps it from dying until it has escaped enough times. While the player is within visibleRange,
 * FixedUpdate runs every behaviour. It heals through HealthManager, takes a pose snapshot, plays a
 * sound once, and then picks fight, chase, flee or a wander cycle that runs on Invoke timers.
 * Damage comes in through getHit, which either starts an escape and heal or calls death and then
 * records XP and spawn data. Once dead, layDead dissolves the body when the player walks away or
 * finishes eating it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Start, getHit and deliverAttackType1 choose per-species values by substring checks on the
/// GameObject name, while playSound uses an exact match after stripping "(Clone)", so renaming a
/// prefab changes speeds, rewards, damage and sound.
/// </summary>
public class Type1NPCAnimalController : MonoBehaviour {

	private HealthManager healthManager;
	private PlayerController playerController;
	private EventHandler hud;
	/// <summary>
	/// Assigned only in getHit's species branches when the animal dies, then passed to
	/// SpawnManager.saveAnimalTransform both there and again in dissolveBody.
	/// </summary>
	private PreyBO toSpawnObject;

	/// <summary>
	/// Seconds that chasePlayer keeps lookAtLock set after meeting another animal ahead, during
	/// which it stops steering toward the player.
	/// </summary>
	private float lookAtInterval = 1.0f;
	private Animator animalAnim;
	private Rigidbody animalRigidbody;
	private GameObject player;
	private GameObject animalObject;
	private Transform animalTransform;
	/// <summary>
	/// Pose snapshot refreshed at most every 20 seconds while visible; a kill stores this pose,
	/// which can be up to 20 seconds old, rather than the spot of death.
	/// </summary>
	private Vector3 recordedPosition;
	private Quaternion recordedRotation;
	/// <summary>
	/// Raycast result shared by chasePlayer and casualWalk.
	/// </summary>
	private RaycastHit hit;
	private Slider healthBar;
	private CanvasGroup eatButtonPanel;
	private Image eatProgressBar;

	/// <summary>
	/// Set each visible tick to player minus animal and read by lookAtPlayer; escapePlayer replaces
	/// it with the flattened opposite vector before runAway reads it.
	/// </summary>
	private Vector3 moveDirection;
	private Vector3 angleDifference;
	private Quaternion rot;
	/// <summary>
	/// Set to the up axis in Start; casualWalk yaws by walkTurnSpeed degrees around it on every
	/// fixed step.
	/// </summary>
	private Vector3 rotationY;

	/// <summary>
	/// Number of near-kills still to be absorbed; getHit lowers it on each escape and allows death
	/// only once it is below zero.
	/// </summary>
	private int fightRound;
	/// <summary>
	/// deliverAttackType1 counts this down from 2 and, on the call that finds it at 0, resets it
	/// and calls PlayerController.getHit, so every third landed attack does so.
	/// </summary>
	private int attackCount;
	/// <summary>
	/// Distances from the player in world units: visible gates all behaviour, detection starts the
	/// chase, attack starts fighting, and eat and destroy decide when a dead body dissolves.
	/// </summary>
	private float visibleRange;
	private float detectionRange;
	private float attackRange;
	private float eatRange;
	private float destroyRange;
	private float moveSpeed;
	private float casualWalkSpeed;
	private float runTurnSpeed;
	private float attackTurnSpeed;
	private float runAwayTurnSpeed;
	private float runAwayTranslateSpeed;
	private float chaseSpeed;
	private float walkTurnSpeed;
	private float recordedTransformTime;
	private float lastRecordedSpeed;

	private float animalBaseAttack;
	private float rhinoBaseAttack;
	private float elephantBaseAttack;

	private bool isBoundary;
	/// <summary>
	/// True during the pause between stopToIdle and idleToWalk, which keeps casualWalk from
	/// running.
	/// </summary>
	private bool isStop;
	/// <summary>
	/// Keeps casualWalk from scheduling more than one pending stopToIdle.
	/// </summary>
	private bool noInvoke;
	private bool isDead;
	private bool isEaten;
	/// <summary>
	/// Set by getHit on a near-kill; healthRegenerate clears it, together with isRegenerate, once
	/// the health bar is full again.
	/// </summary>
	private bool isEscape;
	private bool isAttack;
	private bool isRegenerate;
	/// <summary>
	/// Makes sure the species XP in getHit is saved only once per instance, since getHit does not
	/// check isDead.
	/// </summary>
	private bool expDelivered;
	
	private string removeString;
	private string killedPrey;
	private int index;
	/// <summary>
	/// Cleared when the player leaves visibleRange, so the sound plays again each time the player
	/// comes back.
	/// </summary>
	private bool hasPlayedSound = false;

	private float lookAtTimeStamp;
	private bool lookAtLock;

	/// <summary>
	/// Scene objects are looked up by tag, so Manager, Player, EatButtonPanel and EatProgressBar
	/// must exist when this runs or the GetComponent calls throw.
	/// </summary>
	void Start () {
		healthManager = GameObject.FindWithTag ("Manager").GetComponent<HealthManager> ();
		hud = GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ();

		animalObject = gameObject;
		animalTransform = transform;
		removeString = "(Clone)";
		animalAnim = GetComponent<Animator> ();
		animalRigidbody = GetComponent<Rigidbody> ();
		player = GameObject.FindWithTag ("Player");
		playerController = GameObject.FindWithTag ("Player").GetComponent<PlayerController> ();
		healthBar = GetComponentInChildren<Slider> ();
		eatButtonPanel = GameObject.FindWithTag ("EatButtonPanel").GetComponent<CanvasGroup> ();
		eatProgressBar = GameObject.FindWithTag ("EatProgressBar").GetComponent<Image> ();
		recordedPosition = animalTransform.position;
		recordedRotation = animalTransform.rotation;
		animalAnim.SetBool ("IsIdle", true);
		chaseSpeed = 2f;

		visibleRange = 100f;
		detectionRange = 35f;
		attackRange = 3f;
		destroyRange = 23f;
		eatRange = 8f;

		// The first name that matches wins; a name that matches none leaves casualWalkSpeed and
		// runAwayTranslateSpeed at 0, so such an animal does not move while wandering or fleeing.
		if (animalObject.name.Contains ("Lion")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 1.0f;
			casualWalkSpeed = 1.0f;
		} else if (animalObject.name.Contains ("Lioness")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 1.0f;
			casualWalkSpeed = 1.0f;
		} else if (animalObject.name.Contains ("Bear")) {
			runAwayTranslateSpeed = 2.5f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.75f;
		} else if (animalObject.name.Contains ("Zebra")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 1.0f;
			casualWalkSpeed = 0.9f;
		} else if (animalObject.name.Contains ("Buffalo")) {
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.5f;
		} else if (animalObject.name.Contains ("Rhino")) {
			runAwayTranslateSpeed = 2.5f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.75f;
		} else if (animalObject.name.Contains ("Elephant")) {
			runAwayTranslateSpeed = 2.5f;
			moveSpeed = 0.75f;
			casualWalkSpeed = 0.75f;
		} else if (animalObject.name.Contains ("Compsognathus")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 0.8f;
			casualWalkSpeed = 0.7f;
		} else if (animalObject.name.Contains ("Parasaurolophus")) {
			runAwayTranslateSpeed = 2.7f;
			moveSpeed = 0.8f;
			casualWalkSpeed = 0.6f;
		} else if (animalObject.name.Contains ("Velociraptor")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 0.9f;
			casualWalkSpeed = 0.7f;
		} else if (animalObject.name.Contains ("Stegosaurus")) {
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		} else if (animalObject.name.Contains ("Diplodocus")) {
			runAwayTranslateSpeed = 2f;
			moveSpeed = 0.5f;
			casualWalkSpeed = 0.5f;
		} else if (animalObject.name.Contains ("Sabertooth")) {
			runAwayTranslateSpeed = 3f;
			moveSpeed = 1f;
			casualWalkSpeed = 0.9f;
		}

		recordedTransformTime = Time.time;
		
		// Killable mode uses weak attacks and allows the first near-kill to end in death. The
		// other mode uses strong attacks and 201 escape rounds.
		if (Constants.isType1Killable) {
			animalBaseAttack = 10f;
			rhinoBaseAttack = 6f;
			elephantBaseAttack = 8f;
		} else {
			animalBaseAttack = 40f;
			rhinoBaseAttack = 50f;
			elephantBaseAttack = 50f;
		}
		
		walkTurnSpeed = 0.15f;
		runTurnSpeed = 1.75f;
		attackTurnSpeed = 1.25f;
		runAwayTurnSpeed = 2.5f;

		isBoundary = false;
		isStop = false;
		noInvoke = false;
		isDead = false;
		isAttack = false;
		isRegenerate = false;
		isEaten = false;
		isEscape = false;

		if (Constants.isType1Killable) {
			fightRound = -1;
		} else {
			fightRound = 200;
		}
		attackCount = 2;
		// The Animator starts off; FixedUpdate turns it on when the player enters visibleRange and
		// off again after idling when the player leaves.
		animalAnim.enabled = false;
		rotationY.Set (0f, 1f, 0f);
	}

	/// <summary>
	/// Order of checks: a dead animal only runs layDead; outside visibleRange it idles; inside, it
	/// heals, takes a snapshot and plays its sound before choosing fight, chase, flee or wander.
	/// </summary>
	void FixedUpdate () {
		if (!isDead) {
			if (Vector3.Distance(player.transform.position, animalTransform.position) < visibleRange) {
				healthRegenerate ();

				if (!animalAnim.enabled) {
					animalAnim.enabled = true;
				}

				// Example: with the snapshot taken at 0 s, the pose is next refreshed on the first
				// visible tick after 20 s.
				if (Time.time > recordedTransformTime + 20) {
					recordedPosition = animalTransform.position;
					recordedRotation = animalTransform.rotation;
					recordedTransformTime = Time.time;
				}

				moveDirection = player.transform.position - animalTransform.position;

				if(!hasPlayedSound)
				{
					playSound(this.animalObject.name);
					hasPlayedSound = true;
				}

				// When the player is in stealth or beyond detectionRange, the animal wanders even
				// if isEscape is set, because fleeing is only chosen inside this branch.
				if (!Variables.isStealth && Vector3.Distance (player.transform.position, animalTransform.position) < detectionRange) {
					// didDetect is saved, so the detect event is logged once across sessions, not
					// once per animal.
					if (!UserPrefs.didDetect) {
						SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Detect" + gameObject.name);
						UserPrefs.didDetect = true;
						UserPrefs.Save();
					}

				if (!isEscape) {
					if (Vector3.Distance (player.transform.position, animalTransform.position) < attackRange) {
						// While the menu is available, an animal in attack range only goes idle
						// and never attacks.
						if(Constants.isMenuAvailable)
						{								
						  if(!animalAnim.GetBool("IsIdle"))
						     idleAnimation();
							return;
						}
						attackPlayer ();
					} else {
						chasePlayer ();
					}
				} else {
					// Setting isRegenerate each tick while fleeing makes getHit ignore damage
					// until healthRegenerate finds the bar full.
					isRegenerate = true;
					escapePlayer ();
				}
				} else if (!isStop) {
					casualWalk ();
				}
			} else {
				hasPlayedSound = false;
				// Idle is set once, and only then is the Animator disabled, so the animal freezes
				// in its idle pose.
				if (!animalAnim.GetBool ("IsIdle")) {
					idleAnimation ();
					animalAnim.enabled = false;
				}
			}
		} else {
			layDead ();
		}
	}

	/// <summary>
	/// Runs every fixed step after death; isEaten inside dissolveBody keeps its rewards to one
	/// payout.
	/// </summary>
	void layDead () {
		if (Vector3.Distance (animalTransform.position, player.transform.position) > destroyRange && !isEaten) {
			dissolveBody ();
		}

		// death sets the eat bar to 1, so this branch waits until the bar has been drained to 0
		// while the player stands within eatRange.
		if (Vector3.Distance (animalTransform.position, player.transform.position) < eatRange && eatProgressBar.fillAmount <= 0 && !isEaten) {
			dissolveBody ();
		}
	}

	/// <summary>
	/// Heals one HealthManager step per tick while isRegenerate is set; a full bar ends both
	/// healing and escape, and the chase resumes on the next tick.
	/// </summary>
	void healthRegenerate () {
		if (isRegenerate) {
			if (healthBar.value < 1f) {
				healthManager.regenerateHealth (animalObject, 0);
			} else {
				isRegenerate = false;
				isEscape = false;
			}
		}
	}

	void attackPlayer () {
		lookAtPlayer (attackTurnSpeed);
		// The defend panel and tutorial hint are shown only when the panel alpha is exactly 0, and
		// the panel is looked up by tag on every call.
		if(GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha==0)
		{
			GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>().ShowDefend();
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha = 1;
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().interactable = true;
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		if (!animalAnim.GetBool ("IsAttack")) {
			attackAnimation ();
		}
	}

	/// <summary>
	/// Moves forward at a speed that grows as the player gets closer; another animal within 6 units
	/// ahead makes it spin in place instead, and lookAtLock then keeps it from turning back toward
	/// the player for lookAtInterval seconds.
	/// </summary>
	void chasePlayer () {
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		if (Time.time > lookAtTimeStamp + lookAtInterval) {
			lookAtLock = false;
		}

		// A ray that misses, or that hits anything other than another animal, leads to the normal
		// steer-and-move path.
		if (Physics.Raycast (animalTransform.position, transform.forward, out hit, 6f)) {
			if (hit.transform != animalTransform &&
				(hit.collider.CompareTag ("Type1Animal") || hit.collider.CompareTag ("Type2Animal") || hit.collider.CompareTag ("Type3Animal"))) {
				if (!lookAtLock) {
					lookAtLock = true;
					lookAtTimeStamp = Time.time;
				}
				
				// Inside FixedUpdate, Time.deltaTime equals the fixed step, so this is a turn of
				// 100 degrees per second.
				transform.Rotate (0, Time.deltaTime * 100f, 0);

			} else {
				if (!lookAtLock) {	
					lookAtPlayer (runTurnSpeed);
				}
				animalAnim.SetFloat ("Speed", speedCalculation ());
				// Example: with the player 5 units away, speedCalculation gives about 0.415, and
				// times chaseSpeed 2 that is about 0.83 units per second.
				animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * speedCalculation () * chaseSpeed * Time.fixedDeltaTime);
				lastRecordedSpeed = chaseSpeed;
			}

		} else {
			if (!lookAtLock) {	
				lookAtPlayer (runTurnSpeed);
			}
			animalAnim.SetFloat ("Speed", speedCalculation ());
			animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * speedCalculation () * chaseSpeed * Time.fixedDeltaTime);
			lastRecordedSpeed = chaseSpeed;
		}

	}

	void escapePlayer () {
		moveDirection = animalTransform.position - player.transform.position;
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);
		// LookRotation on a zero vector is invalid, so the turn is skipped when the animal stands
		// right on the player's horizontal position.
		if (moveDirection != Vector3.zero) {
			runAway ();
		}

		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		animalAnim.SetFloat ("Speed", speedCalculation ());
		// Fleeing moves at the animal's own run-away speed, the one stored in lastRecordedSpeed.
		animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * runAwayTranslateSpeed * Time.fixedDeltaTime);
		lastRecordedSpeed = runAwayTranslateSpeed;
	}

	/// <summary>
	/// Walks forward at casualWalkSpeed while yawing by walkTurnSpeed each step, which makes it
	/// walk in a slow circle; at 50 fixed steps per second that is 7.5 degrees per second.
	/// </summary>
	void casualWalk () {
		if (!animalAnim.GetBool ("IsLocomotion")) {
			locomotionAnimation ();
		}

		animalAnim.SetFloat ("Speed", 0);
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		if (Physics.Raycast (animalTransform.position, forward, out hit, 20f)) {

			// A Tree, Rock or TreeTrunk within 20 units ahead adds a 40 degrees per second turn on
			// top of the circling.
			if (hit.transform != animalTransform &&
				(hit.collider.gameObject.CompareTag ("Tree") || hit.collider.gameObject.CompareTag ("Rock")
					|| hit.collider.gameObject.CompareTag ("TreeTrunk"))) {
				transform.Rotate (0, Time.deltaTime * 40f, 0);
				isBoundary = true;
			} else {
				isBoundary = false;
			}
		}
		moveDirection = new Vector3 (moveDirection.x, 0f, moveDirection.z);

		animalRigidbody.MovePosition (animalTransform.position + animalTransform.forward * casualWalkSpeed * Time.fixedDeltaTime);
		animalRigidbody.MoveRotation (animalTransform.rotation * Quaternion.Euler (rotationY.normalized * walkTurnSpeed));

		// The first wandering tick schedules stopToIdle for 6 s later, so the animal walks for 6 s
		// and then pauses.
		if (!noInvoke) {
			Invoke ("stopToIdle", 6f);
			noInvoke = true;
		}
	}

	/// <summary>
	/// Each animation helper sets the Animator bools to a single state; callers check the current
	/// bool first so the state is not set again on every tick.
	/// </summary>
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
	/// The isDead guard makes the rewards, the quest update and killenemy happen once; getHit's
	/// species XP and spawn record follow after this returns.
	/// </summary>
	void death () {
		if (!isDead) {
			if (!UserPrefs.didKill) {
				SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Kill" + gameObject.name);
				UserPrefs.didKill = true;
				UserPrefs.Save();
			}
			DefendPanelFunc();
			hud.SetExtraScore("+" + 75.ToString() + "$");
			UserPrefs.totalCoins += 75;

			hud.SetExtraXP ("+" + 5.ToString() + "XP");
			healthManager.hideHealthBar (animalTransform);
			isDead = true;
			// Filling the eat bar makes layDead's eat check wait until the bar is drained again.
			eatProgressBar.fillAmount = 1;
			deathAnimation ();
			// Turns the BoxCollider off so the body stops colliding.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			QuestManager Quest = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
        	Quest.updateQuest(animalObject.name);
			healthManager.killenemy (animalObject);
		}


	}

	/// <summary>
	/// Hides the defend panel only if it is fully shown, but always clears Variables.animalsReady.
	/// </summary>
	private void DefendPanelFunc()
 	{
		if(GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha==1)
		{
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha = 0;
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().interactable = false;
			GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().blocksRaycasts = false;

		}
		 Variables.animalsReady=false;
 	}

	void showEatBar () {
		// The eat panel opens only within 7 units and closes itself through hideEatBar after 5
		// seconds, before HealthManager.killenemy removes the body (5.5 seconds after death).
		if (Vector3.Distance (player.transform.position, transform.position) < 7f) {
			eatButtonPanel.alpha = 1f;
			eatButtonPanel.interactable = true;
			eatButtonPanel.blocksRaycasts = true;
			eatProgressBar.fillAmount = 1;
			Invoke ("hideEatBar", 5f);
		}
	}

	void hideEatBar () {
		eatButtonPanel.alpha = 0f;
		eatButtonPanel.interactable = false;
		eatButtonPanel.blocksRaycasts = false;
	}

	public bool getDeathStatus () {
		return isDead;
	}

	/// <summary>
	/// Each call adds 0.6 hunger until dissolveBody sets isEaten.
	/// </summary>
	public void bodyBeingEaten () {
		if (!isEaten) {
			GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().hungerGain (0.6f);
		}
	}

	/// <summary>
	/// Pays 20 coins and 5 saved XP once, records the spawn data again and hands the body to
	/// killenemy.
	/// </summary>
	void dissolveBody () {
		if (!isEaten) {
			hud.SetExtraScore("+" + 20.ToString() + "$");
			UserPrefs.totalCoins += 20;

			GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().saveExp (5);
			hud.SetExtraXP ("+" + 5.ToString() + "XP");
			isEaten = true;

			GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
			healthManager.killenemy (animalObject);
			Invoke ("resetEatProgressBar", 0.3f);
		}
	}

	void resetEatProgressBar () {
		eatProgressBar.fillAmount = 1;
	}

	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so the pause is 5 + 1 or 5 + 2, that
	/// is 6 or 7 seconds.
	/// </summary>
	void stopToIdle () {
		isStop = true;
		noInvoke = false;
		idleAnimation ();
		Invoke ("idleToWalk", 5f + Random.Range (1, 3));
	}

	/// <summary>
	/// Clearing isStop lets casualWalk run on the next tick, which schedules the next stopToIdle
	/// because noInvoke was cleared in stopToIdle.
	/// </summary>
	void idleToWalk () {
		locomotionAnimation ();
		animalAnim.SetFloat ("Speed", 0);
		isStop = false;
	}

	/// <summary>
	/// Turns only around the vertical axis, covering rotateSpeed times deltaTime of the remaining
	/// angle per step; with runTurnSpeed 1.75 and a 0.02 s step that is 3.5 percent.
	/// </summary>
	void lookAtPlayer (float rotateSpeed) {
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
	}

	/// <summary>
	/// Same turn as lookAtPlayer toward the escape vector, using runAwayTurnSpeed.
	/// </summary>
	void runAway () {
		rot = Quaternion.LookRotation (moveDirection);
		rot = Quaternion.Euler (0, rot.eulerAngles.y, 0);
		animalTransform.rotation = Quaternion.Slerp (animalTransform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
	}

	/// <summary>
	/// attackFrom 0 or 1 applies damage, and any other value applies none but still runs the
	/// death-or-escape check; while isRegenerate is set the whole call is ignored.
	/// </summary>
	public void getHit (int attackFrom, int supportChildID) {
		if (!isRegenerate) {
			if (attackFrom == 0) {
				healthManager.reduceHealth (animalObject, attackFrom, supportChildID);
			} else if (attackFrom == 1) {
				healthManager.reduceHealth (animalObject, attackFrom, supportChildID);
			}

			// The animal dies only when the bar is below 0.02 and fightRound is negative.
			// Otherwise it flees, heals and loses one round. With the starting value of 200, 201
			// near-kills must end in escape before a kill counts.
			if (GetComponentInChildren<Slider> ().value < 0.02f) {
				if (fightRound < 0) {
					// death runs first, so its coins and killenemy come before the species XP and
					// the spawn record below.
					death ();
					// Instantiated prefabs carry a "(Clone)" suffix, which is stripped. As in Start,
					// the checks below look for the species in the name, so "Bear (1)" is a Bear.
					index = animalObject.name.IndexOf(removeString);
					
					string killedPrey = (index < 0)
								? animalObject.name
								: animalObject.name.Remove(index, removeString.Length);

					// Each species sets its spawn ID and a one-time XP reward; for example, a
					// Zebra kill saves 17 XP with ID 3.
					if (killedPrey.Contains("Lion")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 0;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (35);
							hud.SetExtraXP ("+" + 35 + "XP");
						}
					} else if (killedPrey.Contains("Lioness")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 1;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (35);
							hud.SetExtraXP ("+" + 35 + "XP");
						}
					} else if (killedPrey.Contains("Bear")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 2;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (27);
							hud.SetExtraXP ("+" + 27 + "XP");
						}
					} else if (killedPrey.Contains("Zebra")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 3;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (17);
							hud.SetExtraXP ("+" + 17 + "XP");
						}
					} else if (killedPrey.Contains("Buffalo")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 4;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (22);
							hud.SetExtraXP ("+" + 22 + "XP");
						}
					} else if (killedPrey.Contains("Rhino")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 12;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (47);
							hud.SetExtraXP ("+" + 47 + "XP");
						}
					} else if (killedPrey.Contains("Elephant")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 13;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (42);
							hud.SetExtraXP ("+" + 42 + "XP");
						}
					}
					 else if (killedPrey.Contains("Velociraptor")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 17;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (25);
							hud.SetExtraXP ("+" + 25 + "XP");
						}
					} else if (killedPrey.Contains("Compsognathus")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 18;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (22);
							hud.SetExtraXP ("+" + 22 + "XP");
						}
					} else if (killedPrey.Contains("Diplodocus")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 19;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (38);
							hud.SetExtraXP ("+" + 38 + "XP");
						}
					
					} else if (killedPrey.Contains("Stegosaurus")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 21;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (35);
							hud.SetExtraXP ("+" + 35 + "XP");
						}
					} else if (killedPrey.Contains("Parasaurolophus")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 20;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (30);
							hud.SetExtraXP ("+" + 30 + "XP");
						}

					
                    
					} else if (killedPrey.Contains("Sabertooth")) {
						if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 22;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (30);
							hud.SetExtraXP ("+" + 30 + "XP");
						}
                    
                    } else if (killedPrey.Contains("Cyclop")) {
                        if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 24;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (40);
							hud.SetExtraXP ("+" + 40 + "XP");
						}
					} else if (killedPrey.Contains("Cow")) {
                        if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 28;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (40);
							hud.SetExtraXP ("+" + 40 + "XP");
						}
					} else if (killedPrey.Contains("Skeleton")) {
                        if (!expDelivered) {
							expDelivered = true;
							toSpawnObject = new PreyBO();
							toSpawnObject.animalID = 25;
							GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp (40);
							hud.SetExtraXP ("+" + 40 + "XP");
						}
                    }
					// Stores the 20-second pose snapshot, not the current transform.
					toSpawnObject.animalPosition = recordedPosition;
					toSpawnObject.animalRotation = recordedRotation;
					GameObject.FindWithTag ("Manager").GetComponent<SpawnManager> ().saveAnimalTransform (toSpawnObject);
				} else {
					// Not dead yet: the animal flees on later ticks and uses up one fight round.
					isEscape = true;
					fightRound--;
				}
			}
		}
	}

	/// <summary>
	/// Damage is the base attack plus 1.5 per player level plus 5 per quest iteration; for example,
	/// a killable-mode Lion against a level 4 player with 1 iteration deals 10 + 6 + 5 = 21.
	/// </summary>
	public void deliverAttackType1 () {
		if (!playerController.getDeathStatus () && Vector3.Distance (player.transform.position, animalTransform.position) < 8f) {
			if (animalObject.name.Contains ("Rhino")) {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (rhinoBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + UserPrefs.questIterations * 5);
			} else if (animalObject.name.Contains ("Elephant")) {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (elephantBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + UserPrefs.questIterations * 5);
			} else {
				GameObject.FindWithTag ("Manager").GetComponent<EventHandler> ().healthDecrease (animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt ("currentExpLevel") + UserPrefs.questIterations * 5);
			}

			// Every landed attack records the hit time, whether or not it is the third one that
			// calls getHit.
			player.GetComponent<PlayerController> ().setHitTime (Time.time);

			if (attackCount > 0) {
				attackCount--;
			} else {
				attackCount = 2;
				player.GetComponent<PlayerController> ().getHit ();
			}
		}
	}

	void isAttackFalse () {
		isAttack = false;
	}

	/// <summary>
	/// Returns a value from 0.1 up to below 0.9 that grows as the player gets closer; at
	/// attackRange, 3 units, it is 0.9 - 3/10.3, about 0.61.
	/// </summary>
	float speedCalculation() {
		float animationSpeed;
		if ((Vector3.Distance(player.transform.position, animalTransform.position)/9.3f) < 1) {
			// The formula falls below 0.1 from about 8.2 units (0.9 - 9.3/10.3 ≈ 0.0 at the
			// cutoff), so from there on it is clamped to 0.1 as well.
			animationSpeed = 0.9f - (Vector3.Distance(player.transform.position, animalTransform.position)/10.3f);
			if (animationSpeed < 0.1f) {
				animationSpeed = 0.1f;
				return animationSpeed;
			} else {
				return animationSpeed;
			}
		} else {
			animationSpeed = 0.1f;
			return animationSpeed;
		}
	}

	public void deliverAttack(){}
	
	/// <summary>
	/// Matches the whole name after removing "(Clone)", so "Bear (1)" plays nothing, and Lion and
	/// Lioness share the same sound index.
	/// </summary>
	void playSound(string gameObjectName)
	{
		string removeString = "(Clone)";
        int index = gameObjectName.IndexOf(removeString);
        string animalName = (index < 0)
					? gameObjectName
					: gameObjectName.Remove(index, removeString.Length);
        switch(animalName)
        {
            case "Lion":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(0);
            break;
            case "Lioness":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(0);
            break;
            case "Bear":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(1);
            break;
            case "Zebra":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(2);
            break;
            case "Buffalo":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(3);
            break;
            case "Rhino":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(11);
            break;
            case "Compsognathus":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(16);
            break;
            case "Diplodocus":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(17);
            break;
            case "Parasaurolophus":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(18);
            break;
            case "Stegosaurus":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(19);
            break;
            case "Velociraptor":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(20);
            break;
            case "Sabertooth":
            SingeltonBase<SoundManager>.Instance.PlayPreySound(21);
            break;
        }      
	}
		
	
}
