/*
 * Spins an effect that is attached above the player while the global attack-buff flag is on, and
 * ends the buff when its timer runs out. Awake raises the flag and fills the timer, Start parents
 * the effect to the Player object, and LateUpdate counts down until endAttackBuff clears the flag
 * and destroys the effect.
 */
using UnityEngine;

public class AttackBuffEffectController : MonoBehaviour {

	private GameObject player;
	private Transform effectTransform;

	private int rotationFactor;
	private int totalAttackBuffTimer;
	private float currentAttackBuffTimer;
	private float attackBuffDecrementRate;

	// Use this for initialization
	void Awake () {
		
		effectTransform = transform;
		rotationFactor = 15;
		totalAttackBuffTimer = 10;
		currentAttackBuffTimer = totalAttackBuffTimer;
		// The timer falls by 0.3 per second, so a full timer of 10 lasts about 10 / 0.3 ≈ 33
		// seconds unless resetAttackBuffTimer refills it.
		attackBuffDecrementRate = 0.3f;
		Variables.isAttackBuff = true;
	}
	
	void Start () {
		player = GameObject.FindWithTag ("Player");
		effectTransform.parent = player.transform;
		// After parenting, this offset is local, so the effect rides 0.45 units above the player's
		// pivot and moves with it.
		effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// If the flag is cleared elsewhere, rotation and countdown stop but the effect object is
		// not destroyed.
		if (Variables.isAttackBuff) {
			effectTransform.Rotate (rotationFactor * 2f * Time.deltaTime, rotationFactor * 4f * Time.deltaTime, 0);
			if (currentAttackBuffTimer > 0) {
				currentAttackBuffTimer -= Time.deltaTime * attackBuffDecrementRate;
			} else {
				endAttackBuff ();
			}
		}
	}

	public void resetAttackBuffTimer () {
		currentAttackBuffTimer = totalAttackBuffTimer;
	}

	private void endAttackBuff () {
		Variables.isAttackBuff = false;
		Destroy (gameObject);
	}
}
