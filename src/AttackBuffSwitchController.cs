/*
 * Child trigger that lights up its parent item. When the player enters, it starts the flame
 * particles found under the parent and calls setSwitch(true) on the parent's
 * AttackBuffItemController; leaving reverses both. Awake turns emission off, so the flame shows
 * only while the player is inside.
 */
using UnityEngine;

public class AttackBuffSwitchController : MonoBehaviour {

    AttackBuffItemController parentAttackBuffItemController;
    ParticleSystem flameEffect;

    void Awake () {
        parentAttackBuffItemController = transform.parent.GetComponent<AttackBuffItemController>();
        flameEffect = transform.parent.GetComponentInChildren<ParticleSystem>();
        flameEffect.enableEmission = false;
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag ("Player")) {
            flameEffect.enableEmission = true;
            parentAttackBuffItemController.setSwitch (true);
        }
    }
     
    void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag ("Player")) {
            flameEffect.enableEmission = false;
            parentAttackBuffItemController.setSwitch (false);
        }
    }
}
