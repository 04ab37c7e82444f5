/*
 * Bobs a stealth pickup up and down while setSwitch has turned it on. It rises at 0.2 units per
 * second until its world height reaches 1, then sinks until it falls to 0.4, so each one-way sweep
 * takes about 3 seconds. Switching off freezes it at its current height.
 */
using UnityEngine;

public class StealthItemController : MonoBehaviour {
    private Transform effectTransform;
    private float upperHeightLimit;
    private float lowerHeightLimit;
    private float translateFactor;
    /// <summary>
    /// True while moving down, false while moving up.
    /// </summary>
    private bool translateDirection;
    private bool turnOn;

    void Awake () {
        effectTransform = transform;
        upperHeightLimit = 1f;
        lowerHeightLimit = 0.4f;
        translateFactor = 0.2f;
        translateDirection = false;
        turnOn = false;
    }

    void LateUpdate () {
        if(turnOn) {
            if(translateDirection) {
                if(effectTransform.position.y > lowerHeightLimit) {
                    // Translate moves in local space while the limits test world height, so the
                    // two agree only when the object's up axis points along world up.
                    effectTransform.Translate (new Vector3 (0, Time.deltaTime * -translateFactor, 0));
                }
                else {
                    translateDirection = false;
                }
            }
            else {
                if(effectTransform.position.y < upperHeightLimit) {
                    effectTransform.Translate (new Vector3 (0, Time.deltaTime * translateFactor, 0));
                }
                else {
                    translateDirection = true;
                }    
            }
        }
    }

    public void setSwitch(bool mode) {
        turnOn = mode;
    }
}
