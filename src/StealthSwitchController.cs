/*
 * Child trigger for a stealth pickup. When the player enters, it turns on the smoke particles
 * found under the parent and calls setSwitch(true) on the parent StealthItemController to start
 * its bobbing; leaving turns both off. Awake disables the smoke so it shows only while the player
 * is inside.
 */
using UnityEngine;

public class StealthSwitchController : MonoBehaviour {

    StealthItemController parentStealthItemController;
    ParticleSystem smokeEffect;

    void Awake () {
        parentStealthItemController = transform.parent.GetComponent<StealthItemController>();
        smokeEffect = transform.parent.GetComponentInChildren<ParticleSystem>();
        smokeEffect.enableEmission = false;
    }
       
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag ("Player")) {
            smokeEffect.enableEmission = true;
            parentStealthItemController.setSwitch (true);
        }
    }
     
    void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag ("Player")) {
            smokeEffect.enableEmission = false;
            parentStealthItemController.setSwitch (false);
        }
    }
}
