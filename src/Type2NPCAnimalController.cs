/*
 * Drives one wild creature's behaviour toward the player-tagged object on each physics step.
 * Beyond visibleRange the creature idles with its animator off. Within that range it regenerates
 * health, samples its pose every 20 seconds, and then wanders, chases or attacks depending on
 * distance and the stealth flag. Species tuning comes from substring checks on the GameObject
 * name. Hits arrive through getHit, which hands damage to HealthManager and, once the child Slider
 * falls below 0.02, runs death, pays rewards and records a spawn entry built from the sampled
 * pose. A dead body is finished by layDead through dissolveBody.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Start, getHit and death fetch an Animator, a Rigidbody, a BoxCollider and a child Slider from
/// this GameObject directly, so all of them must be present.
/// </summary>
public class Type2NPCAnimalController : MonoBehaviour
{

   
    private HealthManager healthManager;
    private PlayerController playerController;
    /// <summary>
    /// Created in getHit only when the name matches one of the listed species. dissolveBody then
    /// passes it to SpawnManager a second time.
    /// </summary>
    private PreyBO toSpawnObject;

    private Animator animalAnim;
    private Rigidbody animalRigidbody;

    private GameObject player;
    private GameObject animalObject;
    private Transform animalTransform;
    /// <summary>
    /// Respawn pose. It is refreshed every 20 seconds, but only while the player is within
    /// visibleRange.
    /// </summary>
    private Vector3 recordedPosition;
    private Quaternion recordedRotation;
    private RaycastHit hit;
    private Slider healthBar;
    private CanvasGroup eatButtonPanel;
    private Image eatProgressBar;

    /// <summary>
    /// Counts landed attacks down from 3. The call that finds it at 0 resets it and knocks the
    /// player, so the fourth, eighth and later landed attacks do this (3→2→1→0→reset).
    /// </summary>
    private int attackCount;
    /// <summary>
    /// The ranges nest as visible 100 &gt; detection 40 &gt; destroy 23 &gt; attack 2.5 (2 for
    /// Wolf), and FixedUpdate tests them from the outside in.
    /// </summary>
    private float visibleRange;
    private float detectionRange;
    private float attackRange;
    private float destroyRange;
    private float moveSpeed;
    private float casualWalkSpeed;
    private float runTurnSpeed;
    private float attackTurnSpeed;
    private float runAwayTranslateSpeed;
    private float runAwayTurnSpeed;
    private float chaseSpeed;
    private float walkTurnSpeed;
    private float recordedTransformTime;
    private float snakePivotRotate; //TO CHECK IF IT IS SNAKE. IF SNAKE ROTATE THE PIVOT BY GIVEN VALUE
    private float lastRecordedSpeed;
    private float animalBaseAttack;

    private bool isBoundary;
    /// <summary>
    /// isStop keeps FixedUpdate from calling casualWalk during an idle pause. noInvoke stops
    /// casualWalk from queueing more than one stopToIdle at a time.
    /// </summary>
    private bool isStop;
    private bool noInvoke;
    private bool isDead;
    private bool isEaten;
    private bool isAttack;
    /// <summary>
    /// While true, FixedUpdate does nothing at all, not even layDead. getHit sets it and ResetHit
    /// clears it one second later.
    /// </summary>
    public bool isHit;
    /// <summary>
    /// Guards the species XP in getHit so it is paid only on the first lethal hit.
    /// </summary>
    private bool expDelivered;

    private Vector3 moveDirection;
    private Vector3 angleDifference;
    private Vector3 forward;
    private Quaternion rot;
    /// <summary>
    /// Set to the world up axis in Start and used only as the yaw axis for the constant turn in
    /// casualWalk.
    /// </summary>
    private Vector3 rotationY;

    private string removeString;

    private string killedPrey;

    static Dictionary<string, int> ai;

    int index;
    /// <summary>
    /// Reset when the player leaves visibleRange, so the sound plays again on each re-entry.
    /// </summary>
    bool hasPlayedSound;

	// Use this for initialization
	void Start ()
    {
        // FindWithTag returns null when no object carries the tag, and GetComponent on that null
        // throws, so the Manager, Player, EatButtonPanel and EatProgressBar tags must exist when
        // Start runs.
        healthManager = GameObject.FindWithTag("Manager").GetComponent<HealthManager>();
        animalObject = gameObject;
        animalTransform = transform;
        removeString = "(Clone)";
        animalAnim = GetComponent<Animator>();
        animalRigidbody = GetComponent<Rigidbody>();
        player = GameObject.FindWithTag("Player");
        playerController = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        // Takes the first Slider found in the children. getHit later reads the child Slider again
        // to decide death.
        healthBar = GetComponentInChildren<Slider>();
        eatButtonPanel = GameObject.FindWithTag("EatButtonPanel").GetComponent<CanvasGroup>();
        eatProgressBar = GameObject.FindWithTag("EatProgressBar").GetComponent<Image>();

        // The pose is copied, so it stays where the animal was when sampled.
        recordedPosition = animalTransform.position;
        recordedRotation = animalTransform.rotation;
        // The idle flag is set before the animator is switched off below. FixedUpdate switches it
        // back on when the player comes within visibleRange.
        animalAnim.SetBool("IsIdle", true);
        chaseSpeed = 2.0f;
        visibleRange = 100.0f;
        detectionRange = 40.0f;
        attackRange = 2.5f;
        destroyRange = 23.0f;

        // Checks run in order and the first substring match wins. A name that matches none of them
        // keeps all three speeds at 0, so casualWalk turns the body in place without moving it.
        if (animalObject.name.Contains("Fox"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 1.25f;
            casualWalkSpeed = 1.0f;
        }
        else if (animalObject.name.Contains("Anaconda"))
        {
            runAwayTranslateSpeed = 2.4f;
            moveSpeed = 0.75f;
            casualWalkSpeed = 0.7f;
            // Only Anaconda gets this offset. lookAtPlayer adds it to the target yaw.
            snakePivotRotate = 90.0f;
        }
        else if (animalObject.name.Contains("WildCat"))
        {
            runAwayTranslateSpeed = 2.6f;
            moveSpeed = 2.0f;
            casualWalkSpeed = 0.8f;
        }
        else if (animalObject.name.Contains("Wolf"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 2.0f;
            casualWalkSpeed = 1.2f;
            attackRange = 2f;
        }
        else if (animalObject.name.Contains("Deer"))
        {
            runAwayTranslateSpeed = 2.4f;
            moveSpeed = 1.0f;
            casualWalkSpeed = 0.75f;
        }
        else if (animalObject.name.Contains("Stag"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 1.0f;
            casualWalkSpeed = 0.75f;
        }
        else if (animalObject.name.Contains("Goat"))
        {
            runAwayTranslateSpeed = 2.5f;
            moveSpeed = 1.0f;
            casualWalkSpeed = 0.75f;
        }

        // The base attack chosen here is the first term of the damage sum in deliverAttackType2.
        if (Constants.isType2Killable)
        {
            animalBaseAttack = 4.0f;
        }
        else
        {
            animalBaseAttack = 30.0f;
        }
        
        // This is degrees of yaw per physics step. At the default 0.02 s fixed step, 0.15 gives
        // 7.5 degrees per second of steady turning while wandering.
        walkTurnSpeed = 0.15f;
      
        // These speeds are Slerp factors multiplied by the frame time, not angles per second.
        runTurnSpeed = 3.0f;
        attackTurnSpeed = 1.0f;
        runAwayTurnSpeed = 2.5f;

        recordedTransformTime = Time.time;

        isBoundary = false;
        noInvoke = false;
        isStop = false;
        isDead = false;
        isAttack = false;
        expDelivered = false;
        isEaten = false;
        isHit = false;

        // Starts the countdown that deliverAttackType2 uses to pace knockbacks.
        attackCount = 3;

        // The animator stays off until the player is within visibleRange.
        animalAnim.enabled = false;

        rotationY.Set(0.0f, 1.0f, 0.0f);

    }
	
    void FixedUpdate()
    {
        // For one second after each hit, all behaviour pauses, and a death from that hit is only
        // acted on afterwards.
        if (isHit == false)
        {
            if (!isDead)
            {
                if (Vector3.Distance(player.transform.position, animalTransform.position) < visibleRange)
                {
                    // The Slider runs from 0 to 1, so below 1 means damaged. Regeneration is
                    // requested every physics step until the Slider is full.
                    if (healthBar.value < 1)
                    {
                        healthManager.regenerateHealth(animalObject, 1);
                    }

                    if (animalAnim.enabled == false)
                    {
                        animalAnim.enabled = true;
                    }

                    // The pose is sampled every 20 seconds and used later as the respawn point.
                    if (Time.time > recordedTransformTime + 20)
                    {
                        recordedPosition = animalTransform.position;
                        recordedRotation = animalTransform.rotation;
                        recordedTransformTime = Time.time;
                    }

                    // Points from the animal to the player, vertical part included. lookAtPlayer
                    // keeps only its yaw.
                    moveDirection = player.transform.position - animalTransform.position;

                    if (hasPlayedSound == false)
                    {
                        playSound(animalObject.name);
                        hasPlayedSound = true;
                    }

                    // Stealth turns off detection at any distance. In that case, or beyond
                    // detectionRange, the animal wanders instead.
                    if (Variables.isStealth != true && Vector3.Distance(player.transform.position, animalTransform.position) < detectionRange)
                    {
                        // This flag lives in saved user preferences, so the detect event is logged
                        // once overall, not once per animal.
                        if(UserPrefs.didDetect == false)
                        {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Detect" + gameObject.name);
                            UserPrefs.didDetect = true;
                            UserPrefs.Save();
                        }
                        

                        if (Vector3.Distance(player.transform.position, animalTransform.position) < attackRange)
                        {
                            // While the menu is available, an animal inside attackRange idles and
                            // the step ends before any attack.
                            if (Constants.isMenuAvailable)
                            {
                                if (!animalAnim.GetBool("IsIdle"))
                                {
                                    idleAnimation();
                                }

                                return;
                            }

                            attackPlayer();
                        }
                        else
                        {
                            chasePlayer();
                        }
                    }
                    else if (!isStop)
                    {
                        casualWalk();
                    }
                }
                else
                {
                    // The animator is switched off only when the idle flag was not already set. An
                    // animal that was already idle keeps its animator running.
                    if (!animalAnim.GetBool("IsIdle"))
                    {
                        idleAnimation();
                        animalAnim.enabled = false; //DISABLE THE ANIMATION
                    }

                    hasPlayedSound = false;
                }
            }
            else
            {
                layDead();
            }
        }
        
    }

    void layDead()
    {
        // A body is finished in one of two ways: the player walks beyond destroyRange, or the
        // player stands inside attackRange while the shared eat bar has drained to 0 or below. In
        // both cases isEaten limits this to a single run.
        if (Vector3.Distance(animalTransform.position, player.transform.position) > destroyRange && !isEaten)
        {
            dissolveBody();
        }

        if (Vector3.Distance(animalTransform.position, player.transform.position) < attackRange && eatProgressBar.fillAmount <= 0.0f && !isEaten)
        {
            dissolveBody();
        }
    }


    //EAT BAR ACTIVATING
    void OnTriggerEnter(Collider other)
    {
        // This only reacts once the animal is dead. It shows the shared eat panel and refills the
        // bar, so draining starts from full.
        if (other.gameObject.CompareTag("Player") && isDead == true)
        {
            eatButtonPanel.interactable = true;
            eatButtonPanel.blocksRaycasts = true;
            eatButtonPanel.alpha = 1.0f;
            eatProgressBar.fillAmount = 1.0f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && isDead == true)
        {

            // Hides the panel but leaves the fill amount as it is.
            eatButtonPanel.interactable = false;
            eatButtonPanel.blocksRaycasts = false;
            eatButtonPanel.alpha = 0.0f;
        }
    }

    void attackPlayer()
    {
        // Turns toward the player at attackTurnSpeed. No damage is applied here; damage goes
        // through deliverAttackType2.
        lookAtPlayer(attackTurnSpeed);
        // The defend panel and its tutorial hint appear only when the panel is hidden, that is,
        // the first time the animal attacks after the panel was last cleared.
        if (GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha == 0.0f)
        {
            GameObject.FindWithTag("Tutorial").GetComponent<TutorialScript>().ShowDefend();

            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha = 1.0f;
            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().interactable = true;
            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        
        if (!animalAnim.GetBool("IsAttack") && isAttack == false && isAttack == false)
        {
            attackAnimation();
        }

        
    }

    void chasePlayer()
    {
        // Turns while moving, so the path curves toward the player instead of snapping.
        lookAtPlayer(runTurnSpeed);

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        animalAnim.SetFloat("Speed", speedCalculation());
        // Moves along the current facing. At distance 5, speedCalculation gives 0.415, so each
        // step covers 0.415 × 2 × 0.02 ≈ 0.017 units at the default fixed step.
        animalRigidbody.MovePosition(animalTransform.position + animalTransform.forward * speedCalculation() * chaseSpeed * Time.fixedDeltaTime);
        lastRecordedSpeed = chaseSpeed;
    }

    void escapePlayer()
    {
        // Points away from the player and is flattened to the horizontal. The turn is skipped when
        // both share x and z, because LookRotation cannot use a zero vector.
        moveDirection = animalTransform.position - player.transform.position;
        moveDirection = new Vector3(moveDirection.x, 0.0f, moveDirection.z);

        if (moveDirection != Vector3.zero)
        {
            runAway();
        }

        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }

        animalAnim.SetFloat("Speed", UtilityFunctions.scale(0.0f, 0.7f, 0.0f, 1.0f, runAwayTranslateSpeed));
        animalRigidbody.MovePosition(moveDirection.normalized * runAwayTranslateSpeed * Time.deltaTime);
        lastRecordedSpeed = runAwayTranslateSpeed;
    }

    void casualWalk()
    {
        if (!animalAnim.GetBool("IsLocomotion"))
        {
            locomotionAnimation();
        }
        // Wandering keeps the blend parameter at 0, unlike the chase, which feeds it from
        // speedCalculation.
        animalAnim.SetFloat("Speed", 0f);

        // For Anaconda the obstacle probe is cast along the local left axis instead of forward.
        if (animalObject.name.Contains("Anaconda"))
        {
            forward = transform.TransformDirection(Vector3.left);
        }
        else
        {
            forward = transform.TransformDirection(Vector3.forward);
        }

        // Probes 20 units ahead. A Tree, Rock or TreeTrunk hit adds 40 degrees per second of yaw
        // on top of the constant walk turn, until the ray clears.
        if (Physics.Raycast(animalTransform.position, forward, out hit, 20.0f))
        {
            if (hit.transform != animalTransform)
            {
                if (hit.collider.gameObject.CompareTag("Tree") || hit.collider.gameObject.CompareTag("Rock") || hit.collider.gameObject.CompareTag("TreeTrunk"))
                {
                    transform.Rotate(0.0f, Time.deltaTime * 40.0f, 0.0f);
                    isBoundary = true;
                }
                else
                {
                    isBoundary = false;
                }
            }
            else
            {
                isBoundary = false;
            }
        }

        moveDirection = new Vector3(moveDirection.x, 0.0f, moveDirection.z);
        // Moves along transform.forward. For Fox, 1.0 × 0.02 gives 0.02 units per step, or 1 unit
        // per second at the default fixed step.
        animalRigidbody.MovePosition(animalTransform.position + animalTransform.forward * casualWalkSpeed * Time.fixedDeltaTime);
        // Multiplies the current rotation by a 0.15-degree yaw each step, so an unobstructed walk
        // traces a circle.
        animalRigidbody.MoveRotation(animalTransform.rotation * Quaternion.Euler(rotationY.normalized * walkTurnSpeed));

        if (!noInvoke)
        {
            // Ends the walk after 4 seconds. noInvoke stays set until stopToIdle runs, so repeated
            // calls do not stack timers.
            Invoke("stopToIdle", 4.0f);
            noInvoke = true;
        }
    }

    /// <summary>
    /// The three helpers below each set exactly one of IsIdle, IsLocomotion and IsAttack to true
    /// and the other two to false.
    /// </summary>
    void idleAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsIdle", true);
    }

    void locomotionAnimation()
    {
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsLocomotion", true);
    }

    void attackAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", true);
    }

    void deathAnimation()
    {
        animalAnim.SetBool("IsLocomotion", false);
        animalAnim.SetBool("IsIdle", false);
        animalAnim.SetBool("IsAttack", false);
        animalAnim.SetBool("IsDeath", true);
    }

    /// <summary>
    /// isDead makes the whole block run once per animal, so the analytics event, coins, quest
    /// update and killenemy call happen once.
    /// </summary>
    void death()
    {
        if (!isDead)
        {
            if (UserPrefs.didKill == false)
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:Kill" + gameObject.name);
                UserPrefs.didKill = true;
                UserPrefs.Save();
            }

            DefendPanelFunc();

            //REWARDS
            EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();

            #region REWARD: COINS
            eventHandler.SetExtraScore("+" + 50 + "$");
            UserPrefs.totalCoins += 50;
            #endregion
            
            // Set before the remaining steps, so FixedUpdate switches to layDead from its next
            // step onward.
            isDead = true;
            eatProgressBar.fillAmount = 1.0f;
            deathAnimation();
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().hideHealthBar(animalTransform);
            eatProgressBar.fillAmount = 1.0f;
            QuestManager questManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<QuestManager>();
            // Uses the raw object name, so any "(Clone)" suffix is still part of it here, unlike
            // in getHit.
            questManager.updateQuest(animalObject.name);
            
            healthManager.killenemy(animalObject);
        }

    }

    /// <summary>
    /// Hides the defend panel only if it is fully shown, but always clears Variables.animalsReady.
    /// </summary>
    void DefendPanelFunc()
    {
        if (GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha == 1f)
        {
            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha = 0.0f;
            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().interactable = false;
            GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        Variables.animalsReady = false;
    }

    void showEatBar()
    {
        // Shows and refills the eat panel only within 5 units, then hides it 5 seconds later
        // through hideEatBar.
        if (Vector3.Distance(player.transform.position, transform.position) < 5.0f)
        {
            eatButtonPanel.alpha = 1.0f;
            eatButtonPanel.interactable = true;
            eatButtonPanel.blocksRaycasts = true;
            eatProgressBar.fillAmount = 1.0f;

            Invoke("hideEatBar", 5.0f);
        }
    }

    void hideEatBar()
    {
        eatButtonPanel.alpha = 0.0f;
        eatButtonPanel.interactable = false;
        eatButtonPanel.blocksRaycasts = false;
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    /// <summary>
    /// Each call adds 0.5 hunger through EventHandler until the body is finished.
    /// </summary>
    public void bodyBeingEaten()
    {
        if (!isEaten)
        {
            GameObject.FindWithTag("Manager").GetComponent<EventHandler>().hungerGain(0.5f);
        }
    }

	//eat complete
    void dissolveBody()
    {
        if (!isEaten)
        {
            EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();

            #region REWARD: COINS
            eventHandler.SetExtraScore("+" + 10 + "$");
            UserPrefs.totalCoins += 10;
            #endregion
            
            #region REWARD: EXPERIENCE
            //EXP DELIVERY
            GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(3);

            //EXP DELIVERY ON SCREEN
            eventHandler.SetExtraXP("+" + 3 + "XP");
            #endregion

            isEaten = true;

            //SPAWN MANAGER UPDATE
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);

            healthManager.killenemy(animalObject);

            // Refills the shared eat bar 0.3 seconds later, so layDead's fill test does not keep
            // reading 0.
            Invoke("resetEatProgressBar", 0.3f);
        }
    }

    void resetEatProgressBar()
    {
        eatProgressBar.fillAmount = 1.0f;
    }

    /// <summary>
    /// Pauses wandering and queues idleToWalk. Random.Range with int arguments excludes the
    /// maximum, so the pause lasts 5 to 8 whole seconds.
    /// </summary>
    void stopToIdle()
    {
        isStop = true;
        noInvoke = false;

        idleAnimation();
        Invoke("idleToWalk", 5 + Random.Range(0, 4));
    }

    /// <summary>
    /// Clearing isStop lets FixedUpdate call casualWalk again, which queues the next stop. The
    /// cycle is 4 seconds walking, then 5 to 8 seconds idle.
    /// </summary>
    void idleToWalk()
    {
        locomotionAnimation();
        animalAnim.SetFloat("Speed", 0f);
        isStop = false;
    }

    void lookAtPlayer(float rotateSpeed)
    {
        // Only the yaw of the look direction is kept, so the body never pitches toward a player
        // above or below it.
        rot = Quaternion.LookRotation(moveDirection);
        if (animalObject.name.Contains("Anaconda"))
        {
            rot = Quaternion.Euler(0.0f, rot.eulerAngles.y + snakePivotRotate, 0.0f);
        }
        else
        {
            rot = Quaternion.Euler(0.0f, rot.eulerAngles.y, 0.0f);
        }

        // Inside FixedUpdate, Time.deltaTime equals the fixed step. With runTurnSpeed 3 at 0.02,
        // each step closes 6% of the remaining angle.
        animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * rotateSpeed);
    }

    void runAway()
    {
        rot = Quaternion.LookRotation(moveDirection);
        rot = Quaternion.Euler(0.0f, rot.eulerAngles.y, 0.0f);
        animalTransform.rotation = Quaternion.Slerp(animalTransform.rotation, rot, Time.deltaTime * runAwayTurnSpeed);
    }

    public void deliverAttackType2()
    {

        // Damage lands only while the player is alive and within 12 units, a wider range than
        // attackRange.
        if (!playerController.getDeathStatus() && Vector3.Distance(player.transform.position, animalTransform.position) < 12)
        {
            // Damage is base + 1.5 × level + 5 × quest iterations. With the killable base of 4,
            // level 2 and one iteration, that is 4 + 3 + 5 = 12.
            GameObject.FindWithTag("Manager").GetComponent<EventHandler>().healthDecrease(animalBaseAttack + 1.5f * PreviewLabs.PlayerPrefs.GetInt("currentExpLevel") + UserPrefs.questIterations * 5);
            player.GetComponent<PlayerController>().setHitTime(Time.time);

            if (attackCount > 0)
            {
                attackCount--;
            }
            else
            {
                attackCount = 3;
                player.GetComponent<PlayerController>().getHit();
            }
        }
    }

    public void ResetHit()
    {
        isHit = false;
    }

    //Type2 animal getting hit, 0 for 2 click, 1 for 3 click
    public void getHit(int attackFrom, int supportChildID)
    {
        // Each hit queues its own ResetHit, so the earliest one clears the flag even if later hits
        // are still pending.
        isHit = true;
        Invoke("ResetHit", 1.0f);
        // attackFrom values other than 0 and 1 apply no damage, but the death check below still
        // runs.
        if (attackFrom == 0)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
        }
        else if (attackFrom == 1)
        {
            GameObject.FindWithTag("Manager").GetComponent<HealthManager>().reduceHealth(animalObject, attackFrom, supportChildID);
        }

        // Reads the child Slider after the damage, and any value under 0.02 counts as dead.
        if (GetComponentInChildren<Slider>().value < 0.02f)
        {
            death();

            //SPAWN MANAGER UPDATE
            //ALLOCATING anId BASED ON ANIMAL NAME
            #region START OF ANIMAL RELATED CONDITIONS
            index = animalObject.name.IndexOf(removeString);
            // Instantiated copies carry a "(Clone)" suffix, which is removed. As in Start, the
            // checks below look for the species in the name, so "Deer (1)" is a Deer.
            string killedPrey = (index < 0) ? animalObject.name : animalObject.name.Remove(index, removeString.Length);
            // The first matching substring wins. Each branch builds a PreyBO with its own id and
            // pays its own XP once, guarded by expDelivered.
            if (killedPrey.Contains("Fox") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 5;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(14);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 14 + "XP");
            }
            else if (killedPrey.Contains("Anaconda") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 6;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(18);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 18 + "XP");
            }
            else if (killedPrey.Contains("Deer") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 7;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(11);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 11 + "XP");
            }
            else if (killedPrey.Contains("WildCat") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 8;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(9);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 9 + "XP");
            }
            else if (killedPrey.Contains("Wolf") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 9;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(24);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 24 + "XP");
            }
            else if (killedPrey.Contains("Stag") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 14;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(20);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 20 + "XP");
            }
            else if (killedPrey.Contains("Goat") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 16;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(16);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 16 + "XP");
            }
            else if (killedPrey.Contains("Civilian02_StickAttack") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 23;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(10);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 10 + "XP");
            }
            else if (killedPrey.Contains("Boar") && expDelivered == false)
            {
                expDelivered = true;
                toSpawnObject = new PreyBO();
                toSpawnObject.animalID = 27;

                //SAVING REWARD AMOUNT
                GameObject.FindWithTag("Manager").GetComponent<ExperienceManager>().saveExp(16);

                //DELIVERING REWARD TO PLAYER ON SCREEN
                EventHandler eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
                eventHandler.SetExtraXP("+" + 16 + "XP");
            }
            #endregion

            // The spawn point is the pose sampled at most 20 seconds ago, not the place of death.
            toSpawnObject.animalPosition = recordedPosition;
            toSpawnObject.animalRotation = recordedRotation;

            // Saved here at death. dissolveBody saves the same object again when the body is
            // finished.
            GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().saveAnimalTransform(toSpawnObject);
        }
    }

    /// <summary>
    /// The chase speed factor rises as the player gets closer. For distance d under 9.3 it is 0.9 −
    /// d/10.3, so d = 1 gives about 0.80. Past d ≈ 8.24 that formula drops below 0.1 and 0.2 is
    /// returned instead, and from 9.3 on the factor is 0.1.
    /// </summary>
    float speedCalculation()
    {
        float speedRate;
        if (Vector3.Distance(player.transform.position, animalTransform.position) / 9.3f < 1f)
        {
            speedRate = 0.9f - Vector3.Distance(player.transform.position, animalTransform.position) / 10.3f;
            if (speedRate < 0.1f)
            {
                speedRate = 0.2f;
                return speedRate;
            }
            return speedRate;
        }
        else
        {
            speedRate = 0.1f;
            return speedRate;
        }
    }

    void playSound(string gameObjectName)
    {
        string removeString = "(Clone)";
        int index = gameObjectName.IndexOf(removeString);
        // Strips the first "(Clone)", then needs an exact name match, so a name such as "Deer (1)"
        // or any name not listed plays nothing.
        string animalName = (index < 0) ? gameObjectName : gameObjectName.Remove(index, removeString.Length);

        switch (animalName)
        {
            case "Wolf":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(4);
                break;

            case "Fox":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(5);
                break;

            case "Deer":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(6);
                break;

            case "Anaconda":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(7);
                break;

            case "WildCat":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(8);
                break;
            case "Boar":
                SingeltonBase<SoundManager>.Instance.PlayPreySound(22);
                break;
        }
    }

    public void deliverAttack()
    {
        //NPC ANIMALS ARE NOT DELIVERING ANY ATTACK, ADDING A FAILSAFE FOR MISS ATTACK BUGS
    }

    void instantiateVenomEffect()
    {
        // The species is looked for in the name, so a spawned "Anaconda(Clone)" spits venom too.
        if (gameObject.name.Contains("Anaconda"))
        {
            // Looks up the SpitPos child for the spawn pose. The effect loaded from Resources is
            // destroyed 0.6 seconds after it appears.
            Transform spitTransform = transform.FindChild("SpitPos");
            var venom = (GameObject)Instantiate(Resources.Load("VenomEffect"), spitTransform.position, spitTransform.rotation);
            Destroy(venom, 0.6f);
        }
    }
}
