/*
 * An edible honeycomb driven frame by frame from LateUpdate. getEaten starts or stops eating;
 * while eating, the comb shrinks, its collider grows and hunger is fed through EventHandler. When
 * the scale reaches the floor, the reward is paid, the eat panel hidden and the comb destroyed,
 * while a partly shrunk comb that is not being eaten regrows toward full size. OnTriggerEnter
 * shows the eat panel and registers this comb with EventHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoneyCombController : MonoBehaviour {    
    private EventHandler eventHandler;
    private Transform honeyCombTransform;
    private BoxCollider boxCollider;
    private Image eatProgressBar;
    private CanvasGroup eatButtonPanel;

    private float shrinkRate;
    private float growRate;    
    private float colliderGrowthRate;

    public bool eatInProgress;    
    /// <summary>
    /// Static, so every honeycomb shares it. One comb finishing marks all of them as eaten, and any
    /// full-size idle comb resets the flag to false on its next check. In between, getEaten ignores
    /// calls.
    /// </summary>
    private static bool isEaten;
       
    void Start () {
        eventHandler = GameObject.Find ("Manager").GetComponent<EventHandler>();
        boxCollider = GetComponent<BoxCollider> ();
        honeyCombTransform = transform;
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();
        shrinkRate = 100.425f;
        growRate = 0.0001f;
        colliderGrowthRate = 0.0001f;
        eatInProgress = false;
        isEaten = false;
    }

    void LateUpdate () {
        eatHoneyCombCheck ();        
    }

    private void eatHoneyCombCheck() {
        // A comb at or above 0.005 scale that is not being eaten counts as fresh, and nothing else
        // happens this frame.
        if (honeyCombTransform.localScale.x >= 0.005f && (!eatInProgress)) {
            isEaten = false;
        }
        else {
            if(eatInProgress && honeyCombTransform.localScale.x > 0.00001f) {
                honeyCombTransform.localScale -= new Vector3 (Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate, Time.deltaTime * shrinkRate);
                boxCollider.size += new Vector3 ((Time.deltaTime * colliderGrowthRate), (Time.deltaTime * colliderGrowthRate/4.0f) , Time.deltaTime * colliderGrowthRate);
                eventHandler.hungerGain (0.8f);

                // The finishing frame pays out once, because giveExperience destroys the comb.
                if(honeyCombTransform.localScale.x <= 0.00001f) {
                    isEaten = true;
                    giveExperience();  
                }
            }
            else {
                // Regrowth adds 0.0001 scale per second, so a comb left at 0.001 needs about 40
                // seconds to reach 0.005 again.
                if(honeyCombTransform.localScale.x < 0.005f) {
                    honeyCombTransform.localScale += new Vector3 (Time.deltaTime * growRate, Time.deltaTime * growRate, Time.deltaTime * growRate);
                }
            }
        }
    }

    public void getEaten(int mode) {
        if (!isEaten) {
            // Mode 0 starts eating; any other value stops it.
            if (mode == 0) {
                eatInProgress = true;
            } else {
                eatInProgress = false;
            }
        }
    }

    private void giveExperience() {
        eventHandler.SetExtraScore ("+" + 10.ToString () + "$");
        UserPrefs.totalCoins += 10;
        GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager>().saveExp(2);
        eventHandler.SetExtraXP ("+" + 2.ToString () + "XP");
        eatButtonPanel.interactable = false;
        eatButtonPanel.alpha = 0;   
        GameObject.FindWithTag("Manager").GetComponent<EventHandler>().EatBarFull();
        Destroy (gameObject);
    }   

    void OnTriggerEnter(Collider other)  {
        if (other.CompareTag("Player") && (!eatInProgress)) {    
            if (honeyCombTransform.localScale.x > 0.00001f) {
                eatButtonPanel.interactable = true;
                eatButtonPanel.blocksRaycasts = true;
                eatButtonPanel.alpha = 1;
                // The progress bar is reset to full each time the panel opens.
                eatProgressBar.fillAmount = 1;             
                // Recorded as the comb the eat button acts on.
                EventHandler.HoneyComb = gameObject;         
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            eatButtonPanel.interactable = false;
            eatButtonPanel.blocksRaycasts = false;
            eatButtonPanel.alpha = 0;
        }
    }
}
