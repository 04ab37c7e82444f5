/*
 * Drives the player animal: it moves and turns a CharacterController from an on-screen joystick,
 * sets Animator bool states for idle, locomotion, attack, eat, dig, hit, sleep and death, and
 * applies hits, eating and pickups to other scene objects. Start caches components, effect prefabs
 * and scene objects, and picks speeds and an EmptyBody offset from the object's name. FixedUpdate
 * then runs joystick movement only while no attack, eat, dig, jump or death flag is set.
 * playerAttack, playerEat and playerDig set those flags and an animation; Invoke timers, the
 * private reset methods or the public setters clear them. The chosen target is held in
 * attackedAnimal until deliverAttack or eatAnimal acts on it, and support animals found by tag
 * follow the player's run state and attack target.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;



public class PlayerController : MonoBehaviour {

	Animator playerAnim;
	EasyMobileJoystick joyStick;
	EventHandler HUDMenu;
	GameObject supportAnimal1;
	GameObject supportAnimal2;
	SupportController supportController1;
	SupportController supportController2;
	Transform playerTransform;
	Rigidbody playerRigidBody;
	CharacterController playerCharacterController;
	GameObject emptyBody;
	GameObject sprayPos;
	/// <summary>
	/// Target set by the latest attackCollide call in playerAttack or playerEat. deliverAttack and
	/// eatAnimal act on it later. It is never cleared here, so it can still hold a target from an
	/// earlier action, or compare equal to null once that object is destroyed.
	/// </summary>
	GameObject attackedAnimal;
	GameObject bloodEffect;
	GameObject sleepEffect;
	GameObject levelUpEffect;
	GameObject digEffect;
	GameObject beeEffect;
	GameObject waterSplashEffect;
	GameObject attackBuffEffect;
	GameObject stealth1UpEffect;
	GameObject clawEffect;
	Vector3 attackFOV;
	/// <summary>
	/// Code that getHit records for the state a hit interrupted: 0 idle, 1 locomotion, 2 and 3 the
	/// two regular attacks. movePreviousState reads it 0.8 s later.
	/// </summary>
	int previousState;
	float joystickXRotation;
	float joystickYRotation;
	float joystickForwardSpeed;
	float joystickBackwardSpeed;
	float joystickRightSpeed;
	float joystickLeftSpeed;
	float speedAdjust;
	/// <summary>
	/// Minimum seconds between splash effects while in water, measured from waterSplashTimeStamp:
	/// 0.05 when running and 0.2 when walking.
	/// </summary>
	float waterSplashRunInterval;
	float waterSplashWalkInterval;
	float waterSplashTimeStamp;
	float waterSplashHeight;
	float attackRadius;
	float eatRadius;
	float stinkRadius;
	float runSpeed;
	float jumpSpeed;
	float walkSpeed;
	float backWalkSpeed;
	float walkTurnSpeed;
	float runTurnSpeed;
	float hitTime;
	bool isLevelFinished;
	/// <summary>
	/// isAttack, isEat, isDig and isJump each stop playerMovement in FixedUpdate while true. isdead
	/// stops it too, and once deathAnimation sets it, nothing in this class clears it.
	/// </summary>
	bool isRun;
	bool isAttack;
	bool isEat;
	bool isDrink;
	bool isHit;
	bool isDig;
	bool isdead;
	bool isSpray;
	/// <summary>
	/// Last run state sent to the support animals. setSupportRun and setSupportWalk call
	/// SupportController.setRun only when this changes, not on every physics step.
	/// </summary>
	bool isSupportRun;
	bool isAboveGround;
	bool isJump;
	ParticleSystem goatDustF;
	ParticleSystem goatDustB;
	ReferenceScript references;
	float waterSplashSoundPlayTime;
	float waterSplashSoundTimeStamp;
	/// <summary>
	/// An animal from Variables.animals closer than this keeps the defend panel shown; see
	/// FixedUpdate.
	/// </summary>
	float fightRange = 5.0f;
	/// <summary>
	/// While true, Update eases EmptyBody toward its attacking local position, and otherwise back
	/// toward its original one. deliverAttack sets it; running forward or moving backward clears
	/// it.
	/// </summary>
	bool changeEmptyBody;
	Vector3 emptyBodyAttackingPosition;
	Quaternion emptyBodyAttackingRotation;
	Vector3 emptyBodyOriginalPosition;
	Quaternion emptyBodyOriginalRotation;
	/// <summary>
	/// Lets other code start or stop the same EmptyBody easing that deliverAttack and
	/// playerMovement control.
	/// </summary>
	public bool ChangeEmptyBody {
		get {
			return this.changeEmptyBody;
		}
		set {
			changeEmptyBody = value;	
		}
	}
    GameObject manager;

    float blendingPosY = 0.06f;
    float blendingPosX = 0.3f;
    
    
	/// <summary>
	/// While true, Update pushes the player forward every frame and FixedUpdate skips joystick
	/// movement. setJumpFalse or this setter ends it.
	/// </summary>
	public bool IsJump {
		get{
			return this.isJump;
		}
		set {
			isJump = value;
		}
	}

	/// <summary>
	/// Must run before the first FixedUpdate and Update, because both use what it caches. The Find,
	/// FindWithTag and Resources.Load results below are used without null checks, so the named
	/// objects, tags and prefabs must exist.
	/// </summary>
	void Start () {

		Variables.UpdateAnimals ();

		// The first-start design event is logged once. Setting Constants.PlayFirstTime stops it
		// from being logged again while the flag stays true.
		if (!Constants.PlayFirstTime) {
			Constants.PlayFirstTime = true;
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::LevelStartFirstTime");
		}
		
		playerTransform = gameObject.transform;
		playerCharacterController = GetComponent<CharacterController> ();
		// The two dust particle systems are found by child name and stopped here. After this,
		// locomotionAnimation starts them and idleAnimation stops them.
		goatDustF = playerTransform.FindChild ("WhiteSmokeF").gameObject.GetComponent<ParticleSystem> ();
		goatDustB = playerTransform.FindChild ("WhiteSmokeB").gameObject.GetComponent<ParticleSystem> ();
		goatDustF.Stop ();
		goatDustB.Stop ();
		references = GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ();
		bloodEffect = (GameObject)Resources.Load("BloodSplat");
		sleepEffect = (GameObject)Resources.Load ("Effects/SleepEffect");
		attackBuffEffect = (GameObject)Resources.Load ("Effects/AttackBuffEffect");
		digEffect = (GameObject)Resources.Load ("Effects/DigEffect");
		waterSplashEffect = (GameObject) Resources.Load ("Effects/WaterSplashEffect");
		levelUpEffect = (GameObject)Resources.Load ("Effects/LevelUpEffect");
		stealth1UpEffect = (GameObject)Resources.Load ("Effects/Stealth1UpEffect");
		clawEffect = (GameObject)Resources.Load ("Effects/ClawEffect");
		emptyBody = GameObject.Find("EmptyBody");
		HUDMenu = GameObject.FindWithTag ("Manager").GetComponent<EventHandler>();
        manager = GameObject.FindGameObjectWithTag("Manager");
		
	    // The rotation is applied before the original local rotation is captured below, so
	    // emptyBodyOriginalRotation already includes it.
	    emptyBody.transform.Rotate(new Vector3(16.96132f, 180f, 0));
        playerAnim = GetComponent<Animator> ();
		playerAnim.SetBool ("IsIdle", true);
		changeEmptyBody = false;
		// The first name match in this chain wins. The values are world units per physics step,
		// because playerMovement passes them to Move with no time factor. For example, a
		// PlayerSabertooth at full forward stick while running moves 0.34 units per FixedUpdate,
		// which is 17 units a second at a 0.02 s step.
		if (this.name.Contains ("Ibex")) {
			runSpeed = 0.15f;
			walkSpeed = 0.04f;
			backWalkSpeed = 0.04f;
		} else if (this.name.Contains ("PlayerSabertooth")) {
			runSpeed = 0.34f;
			walkSpeed = 0.15f;
			backWalkSpeed = 0.15f;
		} else if (this.name.Contains ("PlayerBear")) {
			runSpeed = 0.26f;
			walkSpeed = 0.13f;
			backWalkSpeed = 0.13f;
		} else if (this.name.Contains ("PlayerElephant")) {
			runSpeed = 0.26f;
			walkSpeed = 0.13f;
			backWalkSpeed = 0.13f;
		} else {
			runSpeed = 0.15f;
			walkSpeed = 0.05f;
			backWalkSpeed = 0.05f;
		}

		// attackRadius sizes the sphere that playerAttack tests one unit in front of the player.
		// eatRadius sizes the sphere that playerEat tests around the player's origin.
		attackRadius = 3f;
		eatRadius = 2.7f;
		stinkRadius = 8f;

		// Update adds jumpSpeed along the facing direction on every frame while isJump is set,
		// with no deltaTime factor. That gives 1.8 units a second at 60 frames a second and 0.9 at
		// 30.
		jumpSpeed = 0.03f;

		// Degrees per second at full sideways stick. playerMovement multiplies them by stick x and
		// the step time.
		walkTurnSpeed =  22; 
		runTurnSpeed = 30;
		hitTime = 0f;
		waterSplashRunInterval = 0.05f;
		waterSplashWalkInterval = 0.2f;
		// Both timestamps start at load time, so the first splash and the first splash sound each
		// wait one full interval.
		waterSplashTimeStamp = Time.time;
		waterSplashHeight = 0.08f;
		waterSplashSoundTimeStamp = Time.time;
		
		isLevelFinished = false;
		isRun = false;
		isAttack = false;
		isEat = false;
		isHit = false;
		isdead = false;
		isSpray = false;
		isDig = false;
		isJump = false;
		
		waterSplashSoundPlayTime = 1.2f;

		// Original Position
		emptyBodyOriginalPosition = emptyBody.transform.localPosition;
		emptyBodyOriginalRotation = emptyBody.transform.localRotation;
		// Attacking Position
		if (this.gameObject.name.Contains ("Wolf")) {
			this.emptyBodyAttackingPosition = new Vector3 (0, 6.22f, -9.42f);
		}
		else if (this.gameObject.name.Contains("Bear")){
			this.emptyBodyAttackingPosition = new Vector3(-0.03f, 3.17f, -4.4f);
		}
		else if(this.gameObject.name.Contains("Elephant")){
			this.emptyBodyAttackingPosition = new Vector3(-0.03f, 3.56f, -4.82f);
		}
		else if (this.gameObject.name.Contains("Sabertooth")) {
			this.emptyBodyAttackingPosition = new Vector3(-0.03f, 3.56f, -4.82f);
		}
		else {
			this.emptyBodyAttackingPosition = new Vector3(-0.03f, 4f, -7.34f);
		}
	}

	void FixedUpdate () {
		// playerMovement reads joyStick without a null check whatever the control mode, so movement
		// needs this lookup to have succeeded first.
		if(joyStick == null && !isLevelFinished){
			joyStick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
		}

		// Each empty slot triggers a full supportAnimalCheck, so with both slots empty the check
		// runs twice in one step. A slot whose UserPrefs flag is off stays null and is checked
		// again on every step.
		if(supportAnimal1 == null){
			supportAnimalCheck();
		}

		if(supportAnimal2 == null){
			supportAnimalCheck();
		}
		
		playerHeightCheck();
		
		// Movement is suspended while any action flag is set, so the player cannot walk out of an
		// attack, eat, dig or jump. isHit is not in this list, so a hit alone does not stop
		// movement.
		if(!isdead && !isAttack && !isEat && !isDig && !isJump) {
			playerMovement();
		}
		// Runs only while the defend panel is fully shown. The panel is hidden and stops taking
		// input once no animal in Variables.animals is closer than fightRange. An empty animal
		// list leaves notcombat true, so the panel is hidden at once.
		if(Variables.animalsReady && GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha == 1)
		{
			bool notcombat = true;
			foreach(GameObject g in Variables.animals)
			{
				if(Vector3.Distance(this.gameObject.transform.position, g.transform.position) < this.fightRange)
				{
					notcombat = false;
					break;
				}
			}
			if(notcombat)
			{
				GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().alpha = 0;
				GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().interactable = false;
				GameObject.FindWithTag("DefendPanel").GetComponent<CanvasGroup>().blocksRaycasts = false;
			}
			
		}
		
	}

	void LateUpdate () {

		
	}

	void Update () {
	    // If the player is in air, apply - constant gravity 
		if (!playerCharacterController.isGrounded) {
			// This is a fixed displacement per frame, not a growing velocity. With gravity at
			// -9.81 on y, it lowers the player 29.43 units a second until the controller reports
			// grounded.
			Vector3 playerGravity = Physics.gravity*3f;
			playerCharacterController.Move(playerGravity*Time.deltaTime);
		}
		// Jump forward 
		if (isJump) {
			// jumpSpeed is applied per frame, not per second, so the forward drift depends on
			// frame rate as noted in Start.
			Vector3 forward = transform.TransformDirection (Vector3.forward);
			forward *= (jumpSpeed);
			playerCharacterController.Move (forward);
		}

		// Setting the EmptyBody's position if changeEmptyBody is true
		if (changeEmptyBody) {
			// Unity's Vector3 inequality is approximate, so easing stops once the offset is within
			// a tiny distance of the target. Each frame covers deltaTime*2 of the remaining gap,
			// for example 0.032 of it at 60 frames a second, so the motion slows as it nears the
			// target. Only position is eased, not rotation.
			if (emptyBody.transform.localPosition != emptyBodyAttackingPosition) {
				emptyBody.transform.localPosition = Vector3.Lerp (emptyBody.transform.localPosition, emptyBodyAttackingPosition, Time.deltaTime * 2);
			}
		} else {
			if(emptyBody.transform.localPosition != emptyBodyOriginalPosition){
				emptyBody.transform.localPosition = Vector3.Lerp (emptyBody.transform.localPosition, emptyBodyOriginalPosition, Time.deltaTime * 2);
			}
		}
	}

	/// <summary>
	/// Finds each enabled support animal by tag and caches its SupportController. setSupportRun,
	/// setSupportWalk and setSupportAttackTarget use these controllers whenever the matching
	/// UserPrefs flag is on, so this lookup must have succeeded first.
	/// </summary>
	public void supportAnimalCheck() {
		if(UserPrefs.supportAnimal1){
			supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
			supportController1 = supportAnimal1.GetComponent<SupportController>();
		}

		if(UserPrefs.supportAnimal2){
			supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
			supportController2 = supportAnimal2.GetComponent<SupportController>();
		}
	}


	
	/// <summary>
	/// Refreshes only the slot given by child_ID, without checking the UserPrefs flags. Any value
	/// other than 1 or 2 changes nothing.
	/// </summary>
	public void supportMatedAnimalCheck(int child_ID) {
		if(child_ID.Equals(1)){
			supportAnimal1 = GameObject.FindWithTag("SupportPlayer1");
			supportController1 = supportAnimal1.GetComponent<SupportController>();
		}

		if(child_ID.Equals(2)){
			supportAnimal2 = GameObject.FindWithTag("SupportPlayer2");
			supportController2 = supportAnimal2.GetComponent<SupportController>();
		}
	}

	void playerHeightCheck() {
	    if(playerTransform.position.y > 1f && !isAboveGround) {
	       
	    }
	}
    
   
   
    /// <summary>
    /// Stick y chooses idle, forward or backward movement. A second chain, on stick x, turns the
    /// player, and both chains can act in the same step. The y dead zone runs from -0.1 to 0.05,
    /// and the boundary values -0.1 and 0.05 match no y branch, so the y chain does nothing at
    /// exactly those values.
    /// </summary>
    void playerMovement() {
    
       if(joyStick.position.y > -0.1f && joyStick.position.y < 0.05f) {
       // PLAYER IDLE
            if (!playerAnim.GetBool("IsIdle")) {
            idleAnimation();
            setSupportWalk();
            }
            
            HUDMenu.setPlayerRunStatus(false);
        } 
        else if (joyStick.position.y > 0.05f){
            // The first forward push logs a tutorial event once. If the tutorial is at level 0 and
            // not done, it also advances to level 1, saves that, and shows the next tutorial step.
            if (!Constants.MoveFirstTime) {
                Constants.MoveFirstTime = true;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::MoveFoxFirstTime");
                if (UserPrefs.tutorialLevel == 0 && !UserPrefs.tutorialDone)
                {
                    UserPrefs.tutorialLevel++;
                    UserPrefs.tutorialLevelCheck = UserPrefs.tutorialLevel;
                    UserPrefs.Save();
                    TutorialScript.instance.NextTut();
                }
            }
                // PLAYER RUN
            if (!playerAnim.GetBool("IsLocomotion")) {
            locomotionAnimation();
             }
             
		     // This result is only written to the animator's DirectionY parameter. The Move calls
		     // below use the raw stick y.
		     joystickForwardSpeed = UtilityFunctions.scale(0.1f, 1f, 0.6f, 1f, joyStick.position.y);
			
             // Adjusting player speed
             playerAnim.SetFloat("DirectionY", joystickForwardSpeed);
             if(isRun){ // needed so that the player direction after joystick input doesn't change when changing from walk to run
                setSupportRun();
                // Clearing changeEmptyBody while running makes Update ease EmptyBody back to its
                // original offset.
                changeEmptyBody = false;
                HUDMenu.setPlayerRunStatus(true);
                // Move takes a displacement, not a velocity: stick y times runSpeed along the
                // player's local forward. With y at 0.8 and runSpeed at 0.15, that is 0.12 units
                // this step.
                Vector3 forward = new Vector3(0f,0f,joyStick.position.y);
                forward = transform.TransformDirection(forward);   
                forward *= runSpeed;
                playerCharacterController.Move(forward);
                
                // Clamping player position to stay within the world limits   
                playerTransform.position = new Vector3(Mathf.Clamp(playerTransform.position.x, Constants.lowerLimitX, Constants.upperLimitX), playerTransform.position.y,   
                Mathf.Clamp(playerTransform.position.z, Constants.lowerLimitZ, Constants.upperLimitZ));
             }
             else {
                // The walking branch does not clear changeEmptyBody, so an offset set by
                // deliverAttack stays while walking forward.
                setSupportWalk();
                HUDMenu.setPlayerRunStatus(false);
                Vector3 forward = new Vector3(0f,0f,joyStick.position.y);
                forward = transform.TransformDirection(forward);
                forward *= walkSpeed;
                playerCharacterController.Move(forward);
              
                // Clamping player position to stay within the world limits   
                playerTransform.position = new Vector3(Mathf.Clamp(playerTransform.position.x, Constants.lowerLimitX, Constants.upperLimitX), playerTransform.position.y,   
                                                       Mathf.Clamp(playerTransform.position.z, Constants.lowerLimitZ, Constants.upperLimitZ));                                     
                 }
                
                   
           }
        else if (joyStick.position.y < -0.1f){   
             // PLAYER LOCOMOTION
            if(!playerAnim.GetBool("IsLocomotion")) {
              locomotionAnimation();
              }
             setSupportWalk();
             changeEmptyBody = false;
             
             // Moving backward never counts as running: it always uses backWalkSpeed and puts the
             // support animals into walk.
             joystickBackwardSpeed = UtilityFunctions.scale(-1f, -0.1f, 0f, 0.4f, joyStick.position.y);
             
             // Adjusting player speed
             playerAnim.SetFloat("DirectionY", joystickBackwardSpeed);
             HUDMenu.setPlayerRunStatus(false);
             // Stick y is negative here, so the local forward vector points backward. For example,
             // y at -1 with a backWalkSpeed of 0.05 moves the player 0.05 units back this step.
             Vector3 forward = new Vector3(0f,0f,joyStick.position.y);
             forward = transform.TransformDirection(forward);
             forward *= backWalkSpeed;
             playerCharacterController.Move(forward);
             // Clamping player position to stay within the world limits   
            playerTransform.position = new Vector3(Mathf.Clamp(playerTransform.position.x, Constants.lowerLimitX, Constants.upperLimitX), playerTransform.position.y,   
            Mathf.Clamp(playerTransform.position.z, Constants.lowerLimitZ, Constants.upperLimitZ));
             
             
           }
           
           // Turning is handled apart from the y chain above. The first two cases only correct the
           // animation while stick x is inside its ±0.1 dead zone. At exactly ±0.1 with y outside
           // its dead zone, no case matches.
           if(!isAttack && !isEat && !isDig){
               // EGDE CASES - PLAYER IDLE
               if(joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > -0.1f && joyStick.position.y < 0.05f) {
                if (!playerAnim.GetBool("IsIdle")) {
                    idleAnimation();
                    setSupportWalk();
                }
                
                HUDMenu.setPlayerRunStatus(false);
               }
               
               // EGDE CASES - PLAYER LOCOMOTION
               else if(joyStick.position.x > -0.1f && joyStick.position.x < 0.1f && joyStick.position.y > 0.05f){
                    if(!playerAnim.GetBool("IsLocomotion")) {
                        locomotionAnimation();
                    }
                    //Maintain the animation constant
                    playerAnim.SetFloat("DirectionX", 0.5f);
               }
               
               
               // PLAYER MOVES RIGHT
               else if(joyStick.position.x > 0.1f){
                    if(!playerAnim.GetBool("IsLocomotion")) {
                        locomotionAnimation();
                    }
                    joystickRightSpeed = UtilityFunctions.scale(0.1f, 1f, 0.5f, 1f, joyStick.position.x);
        
                if(isRun){ // needed so that the player direction after joystick input doesn't change when changing from walk to run
                    setSupportRun();
                    HUDMenu.setPlayerRunStatus(true);
                    // A positive angle turns right. Inside FixedUpdate, Unity's Time.deltaTime
                    // returns the fixed step, so both run and walk turn at their speed times stick
                    // x per step. For example, x at 0.5 with runTurnSpeed 30 and a 0.02 s step
                    // turns 0.3 degrees.
                    playerTransform.Rotate(0f, (joyStick.position.x * runTurnSpeed*Time.deltaTime), 0f);
                    
                 }
                else {
                    setSupportWalk();
                    HUDMenu.setPlayerRunStatus(false);
                    playerTransform.Rotate(0f, (joyStick.position.x * walkTurnSpeed*Time.fixedDeltaTime), 0f);
                    
                    }
               }
               
               
               // PLAYER MOVES LEFT
               else if(joyStick.position.x < -0.1f){
                    if(!playerAnim.GetBool("IsLocomotion")) {
                        locomotionAnimation();
                    }
                    
                    joystickLeftSpeed = UtilityFunctions.scale(-1f, -0.1f, 0f, 0.5f, joyStick.position.x);
                    
                    if(isRun){ // needed so that the player direction after joystick input doesn't change when changing from walk to run
                        setSupportRun();
                        HUDMenu.setPlayerRunStatus(true);
                        playerTransform.Rotate(0f, (joyStick.position.x * runTurnSpeed*Time.fixedDeltaTime), 0f);
                        
                     }
                    else {
                        setSupportWalk();
                        HUDMenu.setPlayerRunStatus(false);
                        playerTransform.Rotate(0f, (joyStick.position.x * walkTurnSpeed*Time.fixedDeltaTime), 0f);
                     }
                    }
           }
    }
    
    
    
    /// <summary>
    /// Handles power-up pickups when the player enters their triggers. Each pickup's position and
    /// rotation go to SpawnManager with an ID, 0 for the attack buff and 1 for stealth. The pickup
    /// is then destroyed, and an unlock message is shown or queued.
    /// </summary>
    void OnTriggerEnter(Collider other) {

    	if(other.CompareTag("AttackBuffItem")){
    		// With no buff active, a new buff effect is spawned. With one active, the existing
    		// AttackBuff object's timer is restarted instead, so a second pickup does not add
    		// another effect.
    		if(Variables.isAttackBuff == false){
				Instantiate(attackBuffEffect, playerTransform.position, attackBuffEffect.transform.rotation);
	    	}else{
		    	GameObject attackBuffObj = GameObject.FindWithTag("AttackBuff");
				attackBuffObj.GetComponent<AttackBuffEffectController>().resetAttackBuffTimer();
	    	}

			PowerUpBO powerUpBO = new PowerUpBO();
			powerUpBO.powerUpID = 0;
			powerUpBO.powerUpPosition = other.transform.position;
			powerUpBO.powerUpRotation = other.transform.rotation;

			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpBO);

	    	GameObject attackBuff = other.gameObject;
	    	Destroy(attackBuff);
	    	
            // Skipped if a LevelAnimalUnlock menu already exists. If the quest description is
            // open, shown by a non-zero scale, the menu is only flagged as pending on
            // InstantiatePendingMenu. Otherwise the menu is created now and its label text is set.
            if(GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock=false;
                if(GameObject.FindGameObjectWithTag("QuestDescription").transform.localScale!= Vector3.zero)
                    {
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu=true;
                    }
                else
                {
                    GameObject congratulationMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
		            GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Attack Power activated.\n Attack damage enhanced.";
                }
            }
    	}

		if(other.CompareTag("StealthModeItem"))
        {
			// The counter only rises while below 5, so it stops at 5. At that cap, the pickup is
			// still recorded, destroyed and announced.
			if(UserPrefs.stealthCounter < 5) {
				GameObject.FindWithTag("Manager").GetComponent<StealthManager>().incrementStealhCount();
				GameObject.FindWithTag("Manager").GetComponent<StealthManager>().displatytStealthLabelCount();
			}
			
			PowerUpBO powerUpBO = new PowerUpBO();
			powerUpBO.powerUpID = 1;
			powerUpBO.powerUpPosition = other.transform.position;
			powerUpBO.powerUpRotation = other.transform.rotation;

			GameObject.FindWithTag("Manager").GetComponent<SpawnManager>().savePowerUpTransform(powerUpBO);

			Instantiate(Resources.Load("Effects/StealthEffect1"), other.transform.position, Quaternion.identity);
	    	GameObject stealthMode = other.gameObject;
	    	Destroy(stealthMode);
	    	
            // Same show-or-queue logic as the attack buff above, with the stealth message.
            if(GameObject.FindWithTag("LevelAnimalUnlock") == null)
            {
                Variables.animalUnlock=false;
                if(GameObject.FindGameObjectWithTag("QuestDescription").transform.localScale!= Vector3.zero)
                    {
                        GameObject.FindGameObjectWithTag("QuestDescription").GetComponent<InstantiatePendingMenu>().Unlock_menu=true;
                    }
                else
                {
                    GameObject congratulationMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
	            GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
                }
            }
    	}

    	
    }
                

	/// <summary>
	/// Runs on every physics step while the player is inside the water trigger. A splash spawns
	/// only in locomotion and at most once per interval, so a running player gets at most 20
	/// splashes a second and a walking one at most 5. The splash sound changes state at most once
	/// every 1.2 s, and only while running.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (other.CompareTag ("WaterPlaneMesh")) {
			if (isRun && playerAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashRunInterval < Time.time ) {
				waterSplashTimeStamp = Time.time;
				Vector3 splashPos =  new Vector3(playerTransform.position.x,playerTransform.position.y+ waterSplashHeight, playerTransform.position.z);
				Instantiate(waterSplashEffect, splashPos,  Quaternion.identity);
			}else if(!isRun && playerAnim.GetBool("IsLocomotion") && waterSplashTimeStamp + waterSplashWalkInterval < Time.time) {
				waterSplashTimeStamp = Time.time;
				Vector3 splashPos =  new Vector3(playerTransform.position.x,playerTransform.position.y+ waterSplashHeight, playerTransform.position.z);
				Instantiate(waterSplashEffect, splashPos,  Quaternion.identity);
			}
			if(isRun && waterSplashSoundTimeStamp + waterSplashSoundPlayTime < Time.time){
				waterSplashSoundTimeStamp = Time.time;
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
			}
		}
	}
	
	public bool getAttackStatus() {
	    return isAttack;
	}
	
	/// <summary>
	/// The public setters let outside code set or clear the action flags that block playerMovement.
	/// </summary>
	public void setAttackStatus(bool attackStatus) {
		isAttack = attackStatus;
	}

	public bool getDigStatus() {
	    return isDig;
	}
	
	public void setDigStatus(bool digStatus) {
		isDig = digStatus;
	}
	
	
	public bool getEatStatus() {
	    return isEat;
	}
	
	public void setEatStatus(bool eatStatus) {
		isEat = eatStatus;
	}

	public void setDrinkStatus(bool drinkStatus) {
		isDrink = drinkStatus;
	}
	
	/// <summary>
	/// Only Start and setHitTime write this value in this class; it is stored for callers of
	/// getHitTime.
	/// </summary>
	public float getHitTime() {
		return hitTime;
	}
	
	public void setHitTime(float time) {
		hitTime = time;
	}
	
	/// <summary>
	/// Sends setRun(false) only on a change from run to walk, tracked by isSupportRun. The
	/// controllers must already be cached by supportAnimalCheck for each slot whose UserPrefs flag
	/// is on.
	/// </summary>
	private void setSupportWalk(){
		if(isSupportRun){
			isSupportRun = false;
			if(UserPrefs.supportAnimal1){
				supportController1.setRun(false);
			}
			if(UserPrefs.supportAnimal2){
				supportController2.setRun(false);
			}
		}
	}
	
	private void setSupportRun(){
		if(!isSupportRun){
			isSupportRun = true;
			if(UserPrefs.supportAnimal1){
				supportController1.setRun(true);
			}
			if(UserPrefs.supportAnimal2){
				supportController2.setRun(true);
			}
		}
	}

	/// <summary>
	/// Each animation helper clears the other state bools and sets one, so a single state stays
	/// active in the Animator. Only this helper and idleAnimation also start or stop the dust
	/// particles.
	/// </summary>
	void locomotionAnimation () {
	     goatDustF.Play ();
	     goatDustB.Play ();

		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsLocomotion", true);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}
	void idleAnimation () {
	     goatDustF.Stop ();
	     goatDustB.Stop ();
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsIdle", true);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}
	/// <summary>
	/// type 3 selects IsAttack3. Any other type picks IsAttack1 or IsAttack2 at random, because
	/// Random.Range with int arguments excludes its upper bound and returns 0 or 1.
	/// </summary>
	void attackAnimation (int type) {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
		//Special animation for the power attack.
		if (type==3) {
			playerAnim.SetBool ("IsAttack3", true);
			playerAnim.SetBool ("IsAttack2", false);
			playerAnim.SetBool ("IsAttack1", false);
		} else if (UnityEngine.Random.Range(0,2)==0) {
			playerAnim.SetBool ("IsAttack3", false);
			playerAnim.SetBool ("IsAttack2", false);
			playerAnim.SetBool ("IsAttack1", true);
		} else {
			playerAnim.SetBool ("IsAttack3", false);
			playerAnim.SetBool ("IsAttack1", false);
			playerAnim.SetBool ("IsAttack2", true);
		}
	}

	void hitAnimation () {
		   		    
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", true);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}


	void eatAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", true);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}
	
	void sprayAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", true);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}
	
	void digAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", true);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", false);
	}

	/// <summary>
	/// Sets exactly the same bools as yesAnimation.
	/// </summary>
	public void playerSpecificAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", true);
	}


	public void sleepAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", true);
		playerAnim.SetBool ("IsYes", false);
	}

	public void yesAnimation () {
		playerAnim.SetBool ("IsLocomotion", false);
		playerAnim.SetBool ("IsAttack1", false);
		playerAnim.SetBool ("IsAttack2", false);
		playerAnim.SetBool ("IsAttack3", false);
		playerAnim.SetBool ("IsIdle", false);
		playerAnim.SetBool ("IsHit2", false);
		playerAnim.SetBool ("IsEat", false);
		playerAnim.SetBool ("IsSpray", false);
		playerAnim.SetBool ("IsDig", false);
		playerAnim.SetBool ("IsSleep", false);
		playerAnim.SetBool ("IsYes", true);
	}

	/// <summary>
	/// The body runs once, because isdead guards it and is not reset here. It changes the sound
	/// state only if the death sound is not already current, then sets IsDeath, shows an ad, logs
	/// the death and calls ResetGame 4 s later.
	/// </summary>
	public void deathAnimation(){
		if(!isdead) {
           if(SingeltonBase<GameManager>.Instance.GetSoundState() != GameManager.SoundState.PLAYERDEATHSOUND){
				SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERDEATHSOUND);
			}
			isdead = true;
			playerAnim.SetBool ("IsLocomotion", false);
			playerAnim.SetBool ("IsAttack1", false);
			playerAnim.SetBool ("IsAttack2", false);
			playerAnim.SetBool ("IsAttack3", false);
			playerAnim.SetBool ("IsIdle", false);
			playerAnim.SetBool ("IsHit2", false);
			playerAnim.SetBool ("IsEat", false);
			playerAnim.SetBool ("IsSpray", false);
			playerAnim.SetBool ("IsDig", false);
			playerAnim.SetBool ("IsDeath", true);
			SingeltonBase<AdsManager>.Instance.DisplayAd();
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Fox::Death");
			Invoke("ResetGame", 4f);
		}
	}

	public bool getDeathStatus() {
		return isdead;
	}

	/// <summary>
	/// Application.LoadLevel replaces the scene, so this component is created again and Start runs
	/// anew. ResetGame, isAttackFalse and movePreviousState are called by name through Invoke, so
	/// renaming any of them breaks those calls.
	/// </summary>
	void ResetGame (){
		Application.LoadLevel( "Goat Sim Env_01" );
	}

	// FUNCTION TO SMOOTHEN THE PLAYER SPEED INCREASES AND DECREASES
	public void playerSpeed(float initialSpeed, float finalSpeed, float speedTransitionSpeed) {
	   // Player speed is increasing with time
	   speedAdjust = Mathf.Lerp(finalSpeed, initialSpeed, Time.deltaTime*speedTransitionSpeed);
       // Lerp starts from finalSpeed and moves a fraction t = deltaTime*speedTransitionSpeed
       // toward initialSpeed, with t clamped to 0..1. No state carries between calls. For example,
       // initial 0, final 1, deltaTime 0.02 and transition speed 5 give t 0.1 and a result of 0.9.
       playerAnim.SetFloat("Speed", speedAdjust);
       // Only values above 0.5 count as running, so exactly 0.5 is walking. playerMovement and
       // OnTriggerStay read isRun to choose between run and walk behaviour.
       if(speedAdjust > 0.5f) {  // 0.5 - Running
          isRun = true;
       }
       else {
          isRun = false;
       }
	}
	
	// Get Hit
	public void getHit() {
		// Ignored once dead. It records the interrupted state, plays the hit animation and
		// schedules movePreviousState 0.8 s later. If none of the four checked bools is set,
		// previousState keeps its last value. Each hit within those 0.8 s queues its own Invoke.
		if(!isdead) {
			if(playerAnim.GetBool("IsIdle")) {
	            previousState = 0;
	           }
	           
	        else if(playerAnim.GetBool("IsLocomotion")) {
	            previousState = 1;
	           }
	           
	        else if(playerAnim.GetBool("IsAttack1")) {
	            previousState = 2;
	           }
	           
	        else if(playerAnim.GetBool("IsAttack2")) {
	            previousState = 3;
	           }
	           
	        hitAnimation();
		    isHit = true;
		    
		    Invoke("movePreviousState", 0.8f);
	       }
	 }
	 
	/// <summary>
	/// Clears isHit. For the two attack states it also clears isAttack, which frees movement even
	/// if isAttackFalse has not yet run. It does not restore any animation.
	/// </summary>
	private void movePreviousState() {
		   
	       if(previousState == 0) {
	          isHit = false;
	        }
	       else if(previousState == 1) {
	          isHit = false;
	        }
	       else if(previousState == 2) {
	          isAttack = false;
	          isHit = false;
	        }
	       else if(previousState == 3) {
	          isAttack = false;
	          isHit = false;
	        }
	 
	       
	    }
	    
    /// <summary>
    /// Drinking reuses the dig flag and dig animation, so it blocks movement the way digging does
    /// until isDig is cleared. isDrink is not changed here.
    /// </summary>
    public void playerDrink() {
       
     if(!playerAnim.GetBool("IsEat") && !isAttack && !isEat && !isdead 
           && !isSpray && !isDig) {
           isDig = true;
           digAnimation();
            }
    }
    
     // Function to check whether player is eating a prey
    // Play a eating animation for some time
    public void playerEat() {
       
        // EAT - 1 - EAT A REGULAR ANIMAL 
        
        if(!playerAnim.GetBool("IsEat") && !isEat && !isAttack && !isdead && !isDig) {
        
          // Every collider touching a sphere of eatRadius 2.7 around the player is checked. The 7
          // and 5 limits compare transform positions, which can lie outside the sphere when a
          // collider is large. A living-animal tag also needs getDeathStatus to be true. Each
          // match sets the target and is eaten at once, so with several matches each is eaten and
          // the last stays in attackedAnimal.
          Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position, eatRadius);
          for(int i = 0; i< hitColliders.Length; i++) {
                 if(hitColliders[i].CompareTag("Type1Animal")) {
                       if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 7f && hitColliders[i].GetComponent<Type1NPCAnimalController>().getDeathStatus()) {
                       isEat = true;
                       eatAnimation();
                       attackCollide(hitColliders[i].gameObject);
                       eatAnimal();
                       }
                   }
                 else if(hitColliders[i].CompareTag("Type2Animal")) {
                       if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 7f && hitColliders[i].GetComponent<Type2NPCAnimalController>().getDeathStatus()) {
                       isEat = true;
                       eatAnimation();
                       attackCollide(hitColliders[i].gameObject);
                       eatAnimal();
                       }
                   }
                  else if(hitColliders[i].CompareTag("Type3Animal")) {
                       if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 5f && hitColliders[i].GetComponent<Type3NPCAnimalController>().getDeathStatus()) {
                       isEat = true;
                       eatAnimation();
                       attackCollide(hitColliders[i].gameObject);
                       eatAnimal();
                       }
                   }
                   else if(hitColliders[i].CompareTag("DeadAnimal")) {
                       if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position)<2.7f) {
                       isEat = true;
                       eatAnimation();
                       attackCollide(hitColliders[i].gameObject);
                       eatAnimal();
                       }
                     
                   }
                   else if(hitColliders[i].CompareTag("Eatable")) {
                   	// Eatable objects set isEat and play the eat animation but are not made the
                   	// target, so eatAnimal is not called for them.
                   	if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 2.7f) {
	                   	isEat = true;
				        eatAnimation();
	               }
                   }
               }
               
               if (this.name.Contains ("PlayerBear")) {   //this is needed because of collider issues with the ;bear; animation
					  // The Bear plays the eat animation even when nothing matched, without
					  // setting isEat. Movement is not blocked, and the next idle or locomotion
					  // change overrides the animation.
					  eatAnimation (); 
               }
        } 
        
    }

    // Play a dig animation
    public void playerDig() {
       
        // Starts digging only when no other action is active and the player is alive. isDig then
        // blocks movement until it is cleared.
        if(!playerAnim.GetBool("IsDig") && !isAttack && !isEat && !isdead && !isDig) {
         
              
                       isDig = true;
                       digAnimation();
                        
        }
	}
	
	public void dustEffectOnDig(){
		// Spawns the dig dust 0.3 units above the player's origin, using the player's local
		// rotation.
		Vector3 effectPos = new Vector3(playerTransform.position.x,playerTransform.position.y+ 0.3f, playerTransform.position.z);
		Instantiate(digEffect, effectPos, playerTransform.localRotation);
	}
    
    public void playerAttack() {
       // ATTACK 1 - ATTACK A REGULAR ANIMAL
       // use 2 different attack animations
    
       
       if(!playerAnim.GetBool("IsAttack1") && !playerAnim.GetBool("IsAttack2") && !isAttack 
           && !isEat && !isdead && !isSpray && !isDig) {
          // isAttack is set before the overlap test, so it blocks movement and repeat attacks
          // whether or not anything is hit. The isAttackFalse Invoke below clears it.
          isAttack = true;
          int type = 0;
          
      
          // transform.forward has unit length, so the sphere centre sits one unit ahead of the
          // player. With attackRadius 3, the sphere reaches about 4 units in front and 2 units
          // behind.
          Collider[] hitColliders = Physics.OverlapSphere(playerTransform.position + transform.forward, attackRadius);
          
          
          // Every matched animal becomes the support animals' attack target in turn.
          // attackedAnimal ends as the last match in collider order, and that is the target
          // deliverAttack hits. type follows the last matched animal: 1 for Type1 and Type3, 2 for
          // Type2. A Cage leaves type unchanged.
          for(int i = 0; i< hitColliders.Length; i++) {
                 if(hitColliders[i].CompareTag("Type1Animal")) {
                       type = 1;
                       attackCollide(hitColliders[i].gameObject);
                       setSupportAttackTarget(hitColliders[i].gameObject);
                   }
                 else if(hitColliders[i].CompareTag("Type2Animal")) {
                       type = 2;
                       attackCollide(hitColliders[i].gameObject);
                       setSupportAttackTarget(hitColliders[i].gameObject);
						// Double attack for Anaconda

						if (hitColliders[i].name.Contains("Anaconda")) {
							attackCollide(hitColliders[i].gameObject);
							setSupportAttackTarget(hitColliders[i].gameObject);
						}
                   }
                  else if(hitColliders[i].CompareTag("Type3Animal")) {
                       type = 1;
                       // A Type3 target is recorded only if its origin is under 5 units away,
                       // though type is set either way.
                       if(Vector3.Distance(playerTransform.position, hitColliders[i].gameObject.transform.position) < 5f) {
                        attackCollide(hitColliders[i].gameObject);
                        setSupportAttackTarget(hitColliders[i].gameObject);
                       }
                   }
                  else if(hitColliders[i].CompareTag("Cage")) {
                       attackCollide(hitColliders[i].gameObject);
                       Variables.isAttackCage = true;
                   }
        	} 
               // The attack animation plays even when nothing was hit; type 0 picks one of the two
               // regular attacks at random.
               attackAnimation(type);
               // The attack lock lasts 0.8 s when UserPrefs.playerID is 2, which is checked first.
               // Otherwise it lasts 0.7 s for type 3 and 0.6 s for anything else.
               if (UserPrefs.playerID == 2) {   // this animal needs more time
					Invoke ("isAttackFalse", 0.8f);
               } else if (type == 3) {   //power attack
					Invoke ("isAttackFalse", 0.7f);
               } else {
					Invoke ("isAttackFalse", 0.6f);
               }
        }
    }

	/// <summary>
	/// Points each enabled support animal at the same enemy, using the SupportControllers cached by
	/// supportAnimalCheck.
	/// </summary>
	private void setSupportAttackTarget(GameObject enemy) {
		if(UserPrefs.supportAnimal1){
			supportController1.setAttackTarget(enemy);
		}
		if(UserPrefs.supportAnimal2){
			supportController2.setAttackTarget(enemy);
		}
	}
    
	    private void isAttackFalse() {
		    isAttack = false;
		}
		
	    /// <summary>
	    /// isEatFalse and isDigFalse clear the eat and dig locks. Until they run, FixedUpdate skips
	    /// joystick movement.
	    /// </summary>
	    private void isEatFalse() {
	            isEat = false;
		}

		private void isDigFalse() {
	            isDig = false;
		}
		
	// Remember the animal being attacked
	private void attackCollide(GameObject animal) {
	    attackedAnimal = animal;
	}
    
    /// <summary>
    /// Calls bodyBeingEaten on the target's controller, chosen by tag. Nothing happens if the
    /// target is gone or the player is dead. Each branch expects the matching controller component
    /// to be on the object.
    /// </summary>
    public void eatAnimal() {
	       	if (attackedAnimal != null && !isdead) {
                if (attackedAnimal.CompareTag("Type1Animal")) {
                    attackedAnimal.GetComponent<Type1NPCAnimalController>().bodyBeingEaten();
                }
                if (attackedAnimal.CompareTag("Type2Animal")) {
                    attackedAnimal.GetComponent<Type2NPCAnimalController>().bodyBeingEaten();
                }
                if (attackedAnimal.CompareTag("Type3Animal")) {
                    attackedAnimal.GetComponent<Type3NPCAnimalController>().bodyBeingEaten();
                }
				if(attackedAnimal.CompareTag("DeadAnimal")) {
				  attackedAnimal.GetComponent<CarrionController>().bodyBeingEaten();
			   }
           }
    }
    
    public void digAnimal() {
    }

	//Attacked animal getting hit.
   public void deliverAttack() {
       
       // Hits attackedAnimal only if it still exists, the player is alive and the target is under
       // 12 units away, which is farther than the attack sphere reaches. It also sets
       // changeEmptyBody, so Update eases EmptyBody to the attacking offset.
       if(attackedAnimal != null && !isdead) {
           if(Vector3.Distance(playerTransform.position, attackedAnimal.transform.position) < 12f) {
              
              changeEmptyBody = true;
            
              if(attackedAnimal.CompareTag("Type1Animal")) {
		         Vector3 effectPos =  new Vector3(attackedAnimal.transform.position.x, attackedAnimal.transform.position.y+ 0.3f, attackedAnimal.transform.position.z);
		         Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
		         Instantiate(clawEffect, effectPos, Quaternion.Euler(0,90,0));
                 // A Type1-tagged object without a Type1NPCAnimalController is hit through its
                 // MeatSnatchAnimalController instead. Both receive getHit(0, 0).
                 if(attackedAnimal.GetComponent<Type1NPCAnimalController>() != null){
                 	attackedAnimal.GetComponent<Type1NPCAnimalController>().getHit(0, 0);
                 }else{
                 	attackedAnimal.GetComponent<MeatSnatchAnimalController>().getHit(0, 0);
                 }
              }
              
              if(attackedAnimal.CompareTag("Type2Animal")) {
		         Vector3 effectPos =  new Vector3(attackedAnimal.transform.position.x, attackedAnimal.transform.position.y+ 0.3f, attackedAnimal.transform.position.z);
		         Instantiate(bloodEffect, attackedAnimal.transform.position, Quaternion.identity);
		         Instantiate(clawEffect, effectPos, Quaternion.Euler(0,90,0));
                 attackedAnimal.GetComponent<Type2NPCAnimalController>().getHit(0, 0);
              }
              
              if(attackedAnimal.CompareTag("Type3Animal")) {
              	  // Type3 targets get only the claw effect, no blood. The first such hit logs a
              	  // tutorial event once, guarded by Constants.AttackFirstTime.
              	  if(!Constants.AttackFirstTime){
					 SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial::Quest1::AttackRatFirstTime");
					 Constants.AttackFirstTime = true;
					 
                  }
                  Vector3 effectPos = new Vector3(attackedAnimal.transform.position.x,attackedAnimal.transform.position.y+ 0.3f, attackedAnimal.transform.position.z);
		          Instantiate(clawEffect, effectPos, Quaternion.Euler(0,90,0));
                  
                  attackedAnimal.GetComponent<Type3NPCAnimalController>().getHit(0, 0);
              }

			 if(attackedAnimal.CompareTag("Cage")) {
			 	    attackedAnimal.GetComponent<CageController>().getHit();
              }
           }
           
       }
   } 
   
   // Blood splatter
   public void bloodSplatter() {
     
       if(attackedAnimal != null) {
       }
   }
	
	public void SleepEffect(){

		// Updates stats through EventHandler, stamps SleepController.timeStamp, and shows a
		// congratulations menu that is destroyed after 5 s. It then flips the day cycle: Day, Dawn
		// or Dusk jump to night, Night jumps to day, and any other phase is left as it is. The
		// sleep effect spawns 0.5 units above the player.
		GameObject.FindGameObjectWithTag ("Manager").GetComponent<EventHandler> ().setPlayerStatsOnSleep ();
		SleepController.timeStamp = Time.time;
		GameObject congratulationMenu = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
        Destroy(congratulationMenu, 5.0f);
		DayNightController dayNightController = GameObject.FindGameObjectWithTag("DayNightManager").GetComponent<DayNightController>();

		if(dayNightController.currentPhase.Equals(DayNightController.DayPhase.Day) || dayNightController.currentPhase.Equals(DayNightController.DayPhase.Dawn) 
			|| dayNightController.currentPhase.Equals(DayNightController.DayPhase.Dusk)){
			dayNightController.SetNight();
		}else if(dayNightController.currentPhase.Equals(DayNightController.DayPhase.Night)){
			dayNightController.SetDay();
		}

		Vector3 effectPos = new Vector3(transform.position.x,transform.position.y+ 0.5f, transform.position.z);
		Instantiate(sleepEffect, effectPos, sleepEffect.transform.rotation);
	}

	public void PlayHitSound(){
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);
	}

	/// <summary>
	/// Ends the forward drift that Update applies during a jump and lets FixedUpdate resume
	/// joystick movement.
	/// </summary>
	public void setJumpFalse(){
		isJump = false;
	}

	public void deliverAttackType2() {
    }

    public void deliverAttackType1() {
    }
    
}
