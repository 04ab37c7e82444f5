/*
 * A stealth aura. It marks stealth as active in Awake, and in Start attaches itself to the player
 * or, for support variants, to a support animal. It spins while stealth lasts, and endStealth
 * clears the flag and destroys it. Awake runs before Start, so the flag is set before the effect
 * is parented.
 */
using UnityEngine;

public class StealthEffectController : MonoBehaviour {
    private GameObject player;
    private GameObject supportPlayer1;
    private GameObject supportPlayer2;
    private Transform effectTransform;
    private int rotationFactor;    
    private int totalStealthTimer;    
    private float currentStealthTimer;    
    private float stealthDecrementRate;    

    void Awake () {
        effectTransform = transform;
        rotationFactor = 15;
        totalStealthTimer = 10;
        currentStealthTimer = totalStealthTimer;
        stealthDecrementRate = 0.1f;
        Variables.isStealth = true;        
    }

    void Start () {        
        player = GameObject.FindWithTag ("Player");
        if (UserPrefs.supportAnimal1) {
            supportPlayer1 = GameObject.FindWithTag ("SupportPlayer1");
        }
        if(UserPrefs.supportAnimal2) {
            supportPlayer2 = GameObject.FindWithTag ("SupportPlayer2");
        }       
        // Support effects go to an animal that has no child with that clone name yet. When both
        // animals qualify, the second assignment wins, so a first instance lands on support animal
        // 2. A second instance, finding such a child on animal 2, stays on animal 1.
        if (effectTransform.name.Contains ("Support")) {
            if (UserPrefs.supportAnimal1 && supportPlayer1.transform.FindChild("StealthEffectAlternativeSupport(Clone)") == null) {              
                effectTransform.parent = supportPlayer1.transform;       
            }
            if (UserPrefs.supportAnimal2 && supportPlayer2.transform.FindChild("StealthEffectAlternativeSupport(Clone)") == null) {              
                effectTransform.parent = supportPlayer2.transform;      
            }
            // In the new parent's local space, support effects sit 0.3 units above their animal's
            // origin and the player's effect sits at 0.45.
            effectTransform.localPosition = new Vector3 (0, 0.3f, 0);
        } 
        else {
            effectTransform.parent = player.transform;    
            effectTransform.localPosition = new Vector3 (0, 0.45f, 0);
        }
    }
       
    void LateUpdate () {
        if(Variables.isStealth) {
            // Spins 30 degrees per second about x and 60 about y.
            effectTransform.Rotate(rotationFactor * 2 * Time.deltaTime, rotationFactor * 4 * Time.deltaTime, 0);
        }
    }

    public void endStealth() {
        Variables.isStealth = false;
        Destroy(gameObject);
    }
}
